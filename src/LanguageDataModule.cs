/*
 * Keeps the chosen language and a first-login flag in PlayerPrefs. Once it is registered with the
 * event manager, each LanguageChange event stores the LanguageType carried in its payload.
 */
using LocalModels.Bean;
using LocalModels;
using UnityEngine;
public class LanguageDataModule : IZDataInterface, ZEventExecute
{
    #region IZDataInterface 实现
    public bool IsFirstLogin
    {
        get
        {
            // Defaults to 1, so the flag reads true until something sets it to false.
            int value = PlayerPrefs.GetInt("IsFirstLogin", 1);
            return value == 1 ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt("IsFirstLogin", value ? 1 : 0);
        }
    }

    public string GetName()
    {
        return DataNames.LANGUAGE;
    }

    /// <summary>
    /// event管理
    /// </summary>
    /// <param name="eventSystem"></param>
    public void RegisterEvents(ZEventManager eventSystem)
    {
        eventSystem.EventRegister((int)EventNumList.LanguageChange, this);
    }

    /// <summary>
    /// 处理事件
    /// </summary>
    /// <param name="eventObject"></param>
    public void OperateEvent(ZEventData eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case (int)EventNumList.LanguageChange:
                LanguageType type = (LanguageType)eventObject.m_eventObject;
                // Written straight through CurrentLanguage, so the choice persists across
                // restarts.
                CurrentLanguage = type;
                break;
        }
    }
    #endregion

    /// <summary>
    /// 当前语言
    /// </summary>
    public LanguageType CurrentLanguage
    {
        set
        {
            PlayerPrefs.SetInt("CurrentLanguage", ((int)value));
        }
        get
        {
            // Stored as the enum's int value. With nothing saved, the enum member equal to 0 is
            // returned.
            return (LanguageType)PlayerPrefs.GetInt("CurrentLanguage", 0);
        }
    }
}
