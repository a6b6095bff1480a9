/// <summary>
/// Shortcuts to the data modules and the game controller.
/// </summary>
public class ZModuleManager
{
    /// <summary>
    /// Each getter fetches anew from the ZDataSystemController entity by a DataNames key and casts
    /// to the asked type, so the key and type must name the same module; nothing is cached here.
    /// </summary>
    public static GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    public static LevelDataModule GetLevelDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LevelDataModule>(DataNames.LEVEL);
    }

    public static RoleDataModule GetRoleDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<RoleDataModule>(DataNames.RoleDataModule);
    }

    public static LadderDataModule GetLadderDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LadderDataModule>(DataNames.LadderDataModule);
    }

    public static TurntableDataModule GetTurntableDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<TurntableDataModule>(DataNames.TurntableDataModule);
    }

    public static PropsDataModule GetPropsDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<PropsDataModule>(DataNames.Props);
    }

    /// <summary>
    /// The reader of the Excel tables is kept under DataNames.ExcelDataModule, not under a name
    /// ending in Excel.
    /// </summary>
    public static ReadExcelDataModule GetExcelDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<ReadExcelDataModule>(DataNames.ExcelDataModule);
    }

    public static ShopDataModule GetShopDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<ShopDataModule>(DataNames.ShopDataModule);
    }

    /// <summary>
    /// A property, not a method: it goes through the GAME state that ZGameLauncher.Start adds to
    /// GameApp before the main menu opens, and asks that state for its controller on every read.
    /// </summary>
    public static ZGameController GetGameController
    {
        get
        {
            return ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController;
        }
    }
}
