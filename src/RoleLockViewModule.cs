/*
 * Shows a role-lock window with a rotating role and either an unlock button or a countdown.
 * ViewInit builds the prefab and caches its widgets, so it runs before ViewOpen. ViewOpen checks
 * GameDataModule.IsNextDay: when true it shows the unlock button, otherwise it shows the return
 * button and starts the Wait coroutine, which redraws the countdown every half second and calls
 * ViewOpen again once the remaining time reaches zero. ViewClose stops that coroutine by its
 * registered type, and language-change events refresh two labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoleLockViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    public GameObject m_gameObject;
    private GameObject m_roleView;
    private GameObject m_role;

    private GameObject m_roleLockLabel;
    private GameObject m_roleUnLockButton;
    public GameObject m_returnButton;

    private UILabel m_roleLockButtonLabel;
    private UILabel m_waitGiftLabel;

    private GameObject m_wordback;

    public RoleLockViewModule()
    {
    }

    /// <summary>
    /// 游戏数据访问接口
    /// </summary>
    private GameDataModule GetGameDataModule
    {
        // Looked up again on every access instead of being cached.
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        }
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_gameObject = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UIRoleLockUIView"));
        Dictionary<string, GameObject> dic_Name_Obj = ViewTools.collectAllGameObjects(m_gameObject);
        m_roleView = dic_Name_Obj["RoleView"];
        m_role = dic_Name_Obj["target"];
        m_roleLockLabel = dic_Name_Obj["RoleLockLabel"];
        m_roleUnLockButton = dic_Name_Obj["RoleLockButton"];
        m_roleLockButtonLabel = dic_Name_Obj["RoleLockButtonLabel"].GetComponent<UILabel>();


        m_wordback = dic_Name_Obj["wordback"];
        m_returnButton = dic_Name_Obj["ReturnButton"];

        m_waitGiftLabel = dic_Name_Obj["RoleLockLabel1"].GetComponent<UILabel>();

        return m_gameObject;

    }

    public void ViewOpen()
    {
        ActiveRole(true);


        UILabel roleLockLabel = m_roleLockLabel.GetComponent<UILabel>();

        if (GetGameDataModule.IsNextDay())
        {
            m_roleUnLockButton.SetActive(true);
            m_returnButton.SetActive(false);
            // Assigning onClick replaces any earlier handler, so reopening the view does not stack
            // clicks.
            UIEventListener.Get(m_roleUnLockButton).onClick = OnClickUnlockButton;
            m_wordback.SetActive(false);
        }
        else
        {
            m_roleUnLockButton.SetActive(false);
            m_returnButton.SetActive(true);
            UIEventListener.Get(m_returnButton).onClick = OnClickReturnButton;
            m_wordback.SetActive(true);
            // Draws the countdown at once so the label is filled before the first half-second
            // tick.
            RestText();
            // Registered under ROLELOCKVIEWMODULE, the same key ViewClose removes.
            ZCoroutineController.CoroutineInit(ZCoroutineType.ROLELOCKVIEWMODULE, Wait());
        }
        this.OnLanguageChange(ZEntity<ZDataSystemController>.GetEntity()
                                   .GetDataModule<LanguageDataModule>(DataNames.LANGUAGE)
                                   .CurrentLanguage);
    }

    public void ViewClose()
    {
        ZCoroutineController.RemoveCoroutine(ZCoroutineType.ROLELOCKVIEWMODULE);
    }

    public string GetName()
    {
        return ViewNames.ROLELOCK;
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        eventSystem.EventRegister(ZEventTypeList.ZET_OnLanguageChange, this);
    }

    public void OperateEvent(ZEventData eventObject)
    {
        // Events that arrive before ViewInit has built the view are ignored.
        if (m_gameObject == null)
        {
            return;
        }
        switch (eventObject.m_eventId)
        {
            case ZEventTypeList.ZET_OnLanguageChange:
                // The payload must be a LanguageType, or the cast throws.
                LanguageType languageType = (LanguageType)eventObject.m_eventObject;
                OnLanguageChange(languageType);
                break;
        }
    }

    private void ActiveRole(bool active)
    {
        if (active)
        {
            // The rotation tween plays forward only when activating; deactivating just hides the
            // view.
            TweenRotation tweener = m_role.GetComponent<TweenRotation>();
            tweener.PlayForward();
        }
        m_roleView.SetActive(active);
    }

    /// <summary>
    /// 倒计时文本状态
    /// </summary>
    /// <returns></returns>
    private IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);

        TimeSpan _timespan = RestText();
        // At zero ViewOpen runs again and re-checks IsNextDay; otherwise the coroutine schedules
        // another copy of itself.
        if (_timespan <= TimeSpan.Zero)
        {
            _timespan = TimeSpan.Zero;
            ViewOpen();
        }
        else
        {
            ZCoroutineController.CoroutineInit(ZCoroutineType.ROLELOCKVIEWMODULE, Wait());
        }
    }

    private TimeSpan RestText()
    {
        TimeSpan _timespan = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).GetNextDayTimeSpan();
        // Only hours, minutes and seconds are shown: a span of 1 day 2 hours 3 minutes 4 seconds
        // reads "02:03:04".
        m_roleLockLabel.GetComponent<UILabel>().text = _timespan.Hours.ToString("00") + ":" + _timespan.Minutes.ToString("00") + ":" + _timespan.Seconds.ToString("00");
        return _timespan;
    }

    public void OnClickReturnButton(GameObject obj)
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.ROLELOCK);
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
    }

    public void OnClickUnlockButton(GameObject obj)
    {
        // The window closes first; the flag is then set and ZET_GetMyNextDayGift is broadcast with
        // a null payload.
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.ROLELOCK);

        GetGameDataModule.PullNextDay = true;
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData(ZEventTypeList.ZET_GetMyNextDayGift, null));
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
        UmengUtils.m_builder.SendMessageByID(GAEventType.Get_NextDay_Gift);
    }

    private void SetWaitGiftLabel()
    {
        // The null check covers calls made before ViewInit has cached the label.
        if (m_waitGiftLabel != null)
        {
            m_waitGiftLabel.text = ZLanguageManager.GetInfoByID(3);
        }
    }

    private void SetRoleLockButtonLabel()
    {
        if (m_roleLockButtonLabel != null)
        {
            m_roleLockButtonLabel.text = ZLanguageManager.GetInfoByID(4);
        }
    }

    #region ILanguage inplements

    /// <summary>
    /// Both labels are re-read through ZLanguageManager by their fixed text IDs.
    /// </summary>
    public void OnLanguageChange(LanguageType languageType)
    {
        SetWaitGiftLabel();
        SetRoleLockButtonLabel();
    }

    #endregion
}
