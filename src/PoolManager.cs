/// <summary>
/// The object pools of the game: effects, menu items, role skins and map sections.
/// </summary>
public class PoolManager
{
    public static PoolManager instance;

    public SpawnPool poolEffect;
    public SpawnPool poolUI;
    public SpawnPool poolSkin;
    public SpawnPool poolMap;
}
