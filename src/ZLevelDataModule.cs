// ZLevelDataModule is the level data module (LevelDataModule) under another name.
global using ZLevelDataModule = LevelDataModule;
