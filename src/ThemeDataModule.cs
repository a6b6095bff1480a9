using System;
using System.Collections.Generic;
using LocalModels;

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

    const string KEY_CUR = "Theme_Cur";
    const string KEY_UNLOCK = "Theme_Unlock_";
    const string KEY_TRY = "Theme_TryTimes_";

    public Dictionary<ThemeType, ThemeDataInfo> themeDataDic = new Dictionary<ThemeType, ThemeDataInfo>();

    private ThemeType m_curThemeType;

    /// <summary>
    /// Every theme of the theme table (ID = ThemeType); a theme that costs nothing starts unlocked.
    /// </summary>
    public ThemeDataModule()
    {
        foreach (ThemeType type in Enum.GetValues(typeof(ThemeType)))
        {
            var theme = ZEntity<LocalModelManager>.GetEntity().GetZ_Theme_sheetModelInstance().GetElementById((int)type);
            if (theme == null)
            {
                continue;
            }
            ThemeDataInfo info = new ThemeDataInfo();
            info.type = type;
            info.unlockState = ModulePrefs.GetInt(KEY_UNLOCK + (int)type, theme.unlockCost == 0 ? 1 : 0);
            info.tryTimes = ModulePrefs.GetInt(KEY_TRY + (int)type, 0);
            themeDataDic[type] = info;
        }
        m_curThemeType = (ThemeType)ModulePrefs.GetInt(KEY_CUR, (int)ThemeType.Point);
    }

    /// <summary>
    /// The theme of the next run; kept across starts.
    /// </summary>
    public ThemeType curThemeType
    {
        get { return m_curThemeType; }
        set
        {
            m_curThemeType = value;
            ModulePrefs.SetInt(KEY_CUR, (int)value);
        }
    }

    public ThemeDataInfo GetCurThemeData()
    {
        return themeDataDic[curThemeType];
    }

    public void SaveCurThemeData()
    {
        SaveThemeData(GetCurThemeData());
    }

    public void SaveThemeData(ThemeDataInfo info)
    {
        ModulePrefs.SetInt(KEY_UNLOCK + (int)info.type, info.unlockState);
        ModulePrefs.SetInt(KEY_TRY + (int)info.type, info.tryTimes);
    }

    public bool IsUnlockTheme(ThemeType type)
    {
        return themeDataDic[type].unlockState == 1;
    }

    /// <summary>
    /// Whether the current theme may be played (unlocked or on trial).
    /// </summary>
    public bool IsCanCurPlayTheme()
    {
        return IsUnlockTheme(curThemeType) || GetCurThemeData().tryTimes > 0;
    }
}
