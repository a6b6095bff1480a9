/// <summary>
/// The object pools of the game: effects, menu items, role skins and map sections, each loading
/// its prefabs from one folder of Resources.
/// </summary>
public class PoolManager
{
    public static PoolManager instance = new PoolManager();

    public SpawnPool poolEffect = new SpawnPool("Prefabs/GameEffect/");
    public SpawnPool poolUI = new SpawnPool("Prefabs/UIPool/");
    public SpawnPool poolSkin = new SpawnPool("Prefabs/GamePre/GameRole/");
    public SpawnPool poolMap = new SpawnPool("Prefabs/GameMap/");
}
