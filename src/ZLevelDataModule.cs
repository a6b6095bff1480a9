/// <summary>
/// The level data module the run's obstacles cast ZModuleManager.GetLevelDataModule() to.
/// </summary>
public class ZLevelDataModule : LevelDataModule
{
}
