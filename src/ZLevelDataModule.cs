global using ZLevelDataModule = LevelDataModule;
