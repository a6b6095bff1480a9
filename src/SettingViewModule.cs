/*
 * Shows and toggles the sound and language settings. Sound is flipped straight on ZAudioManager
 * and the labels are redrawn. Language is not set here: it is sent as a LanguageChange event, and
 * this view redraws when that event comes back through OperateEvent. Refresh builds both labels
 * from the current sound flag and LanguageDataModule.CurrentLanguage.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Settings: sound on/off (ZAudioManager) and the language (LanguageDataModule, through the
/// LanguageChange event that the views' OnLanguageChange follow).
/// </summary>
public class SettingViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    private GameObject m_gameObject;
    private UILabel lbl_Sound;
    private UILabel lbl_Language;

    public string GetName()
    {
        return ViewNames.SETTING;
    }

    public GameObject ViewInit()
    {
        m_gameObject = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UISettingUIView"));
        Dictionary<string, GameObject> dic = ViewTools.collectAllGameObjects(m_gameObject);
        lbl_Sound = dic["lbl_Sound"].GetComponent<UILabel>();
        lbl_Language = dic["lbl_Language"].GetComponent<UILabel>();
        UIEventListener.Get(dic["btn_Sound"]).onClick = OnClickSound;
        UIEventListener.Get(dic["btn_Language"]).onClick = OnClickLanguage;
        UIEventListener.Get(dic["btn_Close"]).onClick = go => ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
        return m_gameObject;
    }

    public void ViewOpen()
    {
        Refresh();
    }

    public void ViewClose()
    {
    }

    public void ViewDestory()
    {
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        eventSystem.EventRegister(ZEventTypeList.LanguageChange, this);
    }

    public void OperateEvent(ZEventData eventObject)
    {
        // Ignores the event until ViewInit has created the view, since the labels Refresh writes
        // are null before that.
        if (m_gameObject != null && eventObject.m_eventId == ZEventTypeList.LanguageChange)
        {
            OnLanguageChange((LanguageType)eventObject.m_eventObject);
        }
    }

    public void OnLanguageChange(LanguageType languageType)
    {
        Refresh();
    }

    private void Refresh()
    {
        // Fixed strings, not language table entries, so this label reads the same in every
        // language.
        lbl_Sound.text = ZAudioManager.Instantiate().SoundOn ? "ON" : "OFF";
        // Shows the enum name of the current language, e.g. "English".
        lbl_Language.text = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage.ToString();
    }

    private void OnClickSound(GameObject go)
    {
        ZAudioManager.Instantiate().SoundOn = !ZAudioManager.Instantiate().SoundOn;
        Refresh();
    }

    private void OnClickLanguage(GameObject go)
    {
        LanguageType current = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage;
        // A two-way toggle: English goes to Chinese, and any other language goes to English.
        LanguageType next = current == LanguageType.English ? LanguageType.Chinese : LanguageType.English;
        // Only announces the new language; the labels change when LanguageChange reaches
        // OperateEvent.
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData(ZEventTypeList.LanguageChange, next));
    }
}
