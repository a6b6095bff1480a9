using System;
using System.Collections.Generic;

/// <summary>
/// The map themes: which are unlocked, their trial plays, and the theme in use.
/// Got through GameDataModule.ThemeDM.
/// </summary>
public class ThemeDataModule
{
    /// <summary>
    /// What is saved about one theme.
    /// </summary>
    public class ThemeDataInfo
    {
        public ThemeType type;

        /// <summary>
        /// Trial plays left.
        /// </summary>
        public int tryTimes;

        /// <summary>
        /// 1 once the theme is unlocked.
        /// </summary>
        public int unlockState;
    }

    public Dictionary<ThemeType, ThemeDataInfo> themeDataDic;

    /// <summary>
    /// The theme of the next run.
    /// </summary>
    public ThemeType curThemeType;

    public ThemeDataInfo GetCurThemeData()
    {
        throw new NotImplementedException("issue 7");
    }

    public void SaveCurThemeData()
    {
        throw new NotImplementedException("issue 7");
    }

    public void SaveThemeData(ThemeDataInfo info)
    {
        throw new NotImplementedException("issue 7");
    }

    public bool IsUnlockTheme(ThemeType type)
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// Whether the current theme may be played (unlocked or on trial).
    /// </summary>
    public bool IsCanCurPlayTheme()
    {
        throw new NotImplementedException("issue 7");
    }
}
