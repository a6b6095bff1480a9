/// <summary>
/// Keys of the data modules in ZDataSystemController; each module's GetName() returns its key.
/// </summary>
public class DataNames
{
    public static string GAME = "GAME";
    public static string LEVEL = "LEVEL";
    public static string LANGUAGE = "LANGUAGE";
    public static string HomepageGift = "HomepageGift";
    public static string LevelBox = "LevelBox";
    public static string Props = "Props";
    public static string BoxDataModule = "BoxDataModule";
    public static string ShopDataModule = "ShopDataModule";
    public static string TurntableDataModule = "TurntableDataModule";
    public static string ExcelDataModule = "ExcelDataModule";
    public static string RoleDataModule = "RoleDataModule";
    public static string LadderDataModule = "LadderDataModule";
}
