/*
 * Four role-unlock popups, each filled by SetData with a role record. Each SetData sends two
 * tracking messages, fills labels from language ids, and replaces any earlier role preview with a
 * fresh clone scaled into roleContainer. The limit popup runs a once-per-second countdown to an
 * end time kept in prefs and waits for a recharge event. The star popup trades stars for the role,
 * the video popup waits for a rewarded-video callback, and the plain popup only informs. The limit
 * and star popups put their reward into TurntableTipsViewModule's static fields, open that view,
 * and then close themselves by their ViewNames key.
 */
using System;
using Facebook.Unity;
using LitJson;
using UnityEngine;

/// <summary>
/// Time-limited offer popup. OnBuyRole buys shop config 63, and a RechargeSucess event carrying 63
/// grants role 8.
/// </summary>
public class UIRoleUnlockLimitView : MonoBehaviour
{
    public UILabel lblCountDown;
    public UILabel lblCountDownDesc;
    public UILabel lblDesc;
    public GameObject roleContainer;
    public UILabel lblName;
    public UILabel lblBuy;
    public UILabel lblGet;
    /// <summary>
    /// Preview instance owned by this popup; SetData destroys the previous one before cloning, so
    /// repeated calls keep a single preview under roleContainer.
    /// </summary>
    private LevelRoleModule roleObj;
    /// <summary>
    /// Kept so the granted reward view can be given the same role record.
    /// </summary>
    private RoleDataElement role;

    public void SetData(RoleDataElement role)
    {
        this.role = role;
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_dakaiciri_cishu, role.roleData.ID.ToString());
        UmengUtils.m_builder.SendFirstMessageByID(GAEventType.UI_dakaiciri_renshu, role.roleData.ID.ToString());
        lblDesc.text = ZLanguageManager.GetInfoByID(1257);
        lblName.text = ZLanguageManager.GetInfoByID(role.roleData.roleName);
        lblCountDownDesc.text = ZLanguageManager.GetInfoByID(1264);

        if (roleObj != null)
        {
            Destroy(roleObj.gameObject);
        }
        // Instantiate clones the prefab returned by GetUIRole; the clone, not the prefab, is
        // parented and scaled below.
        roleObj = MonoBehaviour.Instantiate(role.GetUIRole());

        // Parent is set first so the following local position and scale are relative to
        // roleContainer.
        roleObj.transform.parent = roleContainer.transform;
        roleObj.transform.localPosition = Vector3.zero;
        roleObj.transform.localScale = Vector3.one * 250;
        // In this popup the inner role model sits one unit along z; the other popups use 0.
        roleObj.role.transform.localPosition = new Vector3(0, 0, 1);
        roleObj.HideUI();
        var curShopC = GetCurShop;
        Debug.LogWarning("curShopC:" + (curShopC == null));
        // Shop config 63's pointID leads to a shop point whose price becomes localized price text,
        // shown above text 1258 on the buy label.
        var point=ShopDataModule.GetShopPointByID(curShopC.pointID);
        var priceText=ShopDataModule.GetPriceLanguage(point.price);
       
        lblBuy.text = priceText+"\n "+ZLanguageManager.GetInfoByID(1258);
        lblGet.text = ZLanguageManager.GetInfoByID(1259);
        // The direct call fills the countdown label at once, and CancelInvoke drops any schedule
        // left by an earlier SetData so repeats do not stack before the one-second repeat starts.
        On_RoleGiftTimer();
        CancelInvoke("On_RoleGiftTimer");
        InvokeRepeating("On_RoleGiftTimer", 0, 1f);
        // Stays registered until OnDestroy removes it.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RechargeSucess, OnRechargeSucess);
    }

    private void OnRechargeSucess(object mValue)
    {
        // The payload must be a boxed int or the cast throws. Any id other than 63 is ignored.
        int shopId = (int) mValue;
         if (shopId == 63)
        {
            DoVideoReward();
        }
    }
    
    private void DoVideoReward()
    {
        // Passes -1 and id 8 to DoConsumption under CurrencyType.Role, then makes 8 the selected
        // role.
        ViewTools.DoConsumption(-1, CurrencyType.Role, null, 8);
        ZModuleManager.GetRoleDataModule().SetRoleSelectedID(8);

        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_Battle);
        // Turntable reward 1 and a count-1, type-12 role reward go into TurntableTipsViewModule's
        // static fields and its shared listReward before the tips view is opened and given this
        // role.
        LocalModels.Bean.Z_Turntable_table reward = ZModuleManager.GetTurntableDataModule().GetReward(1);
        TurnReward roleReward = new TurnReward();
        roleReward.num = 1;
        roleReward.spriteName = "roleUI_touxiang3";
        roleReward.type = 12;

        TurntableTipsViewModule._reward = reward;
        TurntableTipsViewModule.Reward = roleReward;
        TurntableTipsViewModule.listReward.Add(roleReward);
        TurntableTipsViewModule.IsInGame = true;
        if (TurntableTipsViewModule.listReward.Count > 0)
        {
            ZEntity<ZViewSystemManager>.GetEntity().OpenView("TurntableTipsViewModule");
            ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<TurntableTipsViewModule>("TurntableTipsViewModule").SetData(role);
        }
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/legendary_available_02_sound", 1);
        // Uses the same key that UIRoleUnlockViewLimitModule.GetName returns.
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.UIRoleUnlockViewLimitModule);
    }

    /// <summary>
    /// Re-read from ShopDM on every access rather than cached.
    /// </summary>
    private LocalModels.Bean.Z_Shop_Config GetCurShop
    {
        get { return ShopDM.GetShopConfigByID(63); }
    }

    private void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.RechargeSucess, OnRechargeSucess);
    }

    /// <summary>
    /// Nothing is granted here: when ShowConnectTips returns true the method stops, otherwise it
    /// calls BuyItem(63), and the grant only comes from OnRechargeSucess.
    /// </summary>
    public void OnBuyRole()
    {
        if (ViewTools.ShowConnectTips())
        {
            return;
        }
        ShopDM.BuyItem(63);
    }

    /// <summary>
    /// Seconds left until the stored end time, truncated by the int cast. The pref holds a
    /// file-time number; when it reads 0, which is also the default, today's 23:59:59 local time is
    /// stored, so the first opening fixes the deadline and later openings reuse it. Example: a
    /// first call at 23:00:00 stores 23:59:59 and returns 3599. After that moment passes the result
    /// stays negative, because nothing in this class resets the pref.
    /// </summary>
    private int Left
    {
        get
        {
            var endFileTime = Convert.ToInt64(ModulePrefs.GetString("role_end_time", "0"));
            if (endFileTime == 0)
            {
                var now = DateTime.Now;
                endFileTime = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59).ToFileTime();
                ModulePrefs.SetString("role_end_time", endFileTime + "");
            }

            DateTime endTime = DateTime.FromFileTime(endFileTime);
            return (int) (endTime - DateTime.Now).TotalSeconds;
        }
    }

    /// <summary>
    /// At 3599 the label reads 00:59:59; at 0 or below the popup closes itself, which already
    /// happens on the first SetData call if the deadline has passed.
    /// </summary>
    private void On_RoleGiftTimer()
    {
        var timer = Left;
        if (timer > 0)
        {
            lblCountDown.text = new System.TimeSpan(0, 0, timer).ToString();
        }
        else
        {


            ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.UIRoleUnlockViewLimitModule);
        }
    }
    /// <summary>
    /// Closes without buying; role_end_time is kept, so reopening resumes the same countdown.
    /// </summary>
    public void OnGetLater()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.UIRoleUnlockViewLimitModule);
    }

    public ShopDataModule ShopDM
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity()
                .GetDataModule<ShopDataModule>(DataNames.ShopDataModule);
        }
    }

    public HomepageGiftDataModule HomePageDM
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity()
                .GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift);
        }
    }

    /// <summary>
    /// Does nothing until SetData has created a preview.
    /// </summary>
    public void OnAnimator()
    {
        if (roleObj != null)
        {
            roleObj.OnUnlock();
        }
    }
}

/// <summary>
/// Popup that unlocks the given role in exchange for its needStar stars.
/// </summary>
public class UIRoleUnlockStarView : MonoBehaviour
{
    public UILabel lblDesc;
    public GameObject roleContainer;
    public UILabel lblName;
    public UILabel lblBtn;
    public UILabel lblEnterGame;
    public UIButton btnStar;
    public UIButton enterGame;
    private LevelRoleModule roleObj;
    private RoleDataElement role;

    public void SetData(RoleDataElement role)
    {
        this.role = role;

        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_xinjiaouiling_cishu, role.roleData.ID.ToString());
        UmengUtils.m_builder.SendFirstMessageByID(GAEventType.UI_xinjiaouiling_renshu, role.roleData.ID.ToString());
        lblDesc.text = ZLanguageManager.GetInfoByID(1251);
        lblEnterGame.text = ZLanguageManager.GetInfoByID(1256);
        lblName.text = ZLanguageManager.GetInfoByID(role.roleData.roleName);

        if (roleObj != null)
        {
            Destroy(roleObj.gameObject);
        }
        roleObj = MonoBehaviour.Instantiate(role.GetUIRole());

        roleObj.transform.parent = roleContainer.transform;
        roleObj.transform.localPosition = Vector3.zero;
        roleObj.transform.localScale = Vector3.one * 250;
        roleObj.role.transform.localPosition = new Vector3(0, 0, 0);
        roleObj.HideUI();
        // Shows the star cost, e.g. needStar 30 gives "X30"; the buy button is shown and the
        // enter-game button hidden.
        lblBtn.text = "X" + role.roleData.needStar;
        btnStar.gameObject.SetActive(true);
        enterGame.gameObject.SetActive(false);
    }

    public void OnClickClose()
    {
        // With needStar 30 and 45 stars, the balance becomes 15 and the role is granted; with 29
        // stars nothing is deducted and prompt text 1253 is shown.
        var starCount = GetGameDataModule().StarCount;
        if (role.roleData.needStar <= starCount)
        {
            GetGameDataModule().SetStarCount(starCount - (role.roleData.needStar));
            DoVideoReward();
        }
        else
        {
            for (int i = 0; i < 12; i++)
            {
                ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(1253));
            }
        }
    }

    private void DoVideoReward()
    {
        // The id that is granted and selected and the reward sprite all come from the role given
        // to SetData; for example, id 5 gives sprite roleUI_touxiang5.
        ViewTools.DoConsumption(-1, CurrencyType.Role, null, role.roleData.ID);
        ZModuleManager.GetRoleDataModule().SetRoleSelectedID(role.roleData.ID);

        LocalModels.Bean.Z_Turntable_table reward = ZModuleManager.GetTurntableDataModule().GetReward(1);
        TurnReward roleReward = new TurnReward();
        roleReward.num = 1;
        roleReward.spriteName = "roleUI_touxiang" + role.roleData.ID;
        roleReward.type = 12;

        TurntableTipsViewModule._reward = reward;
        TurntableTipsViewModule.Reward = roleReward;
        TurntableTipsViewModule.listReward.Add(roleReward);
        TurntableTipsViewModule.IsInGame = true;
        if (TurntableTipsViewModule.listReward.Count > 0)
        {
            ZEntity<ZViewSystemManager>.GetEntity().OpenView("TurntableTipsViewModule");
            ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<TurntableTipsViewModule>("TurntableTipsViewModule").SetData(role);
        }
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/legendary_available_02_sound", 1);
        OnClose();
    }

    public void OnEnterGame()
    {
        // Closes first, then fires On_EnterChapterLvl with "1|" plus the next level id; next level
        // 12 gives "1|12".
        OnClose();
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl,"1|"+ ZModuleManager.GetLevelDataModule().GetNextLevelID());
    }

    public void OnClose()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.UIRoleUnlockViewStarModule);
    }

    public GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    public void OnAnimator()
    {
        if (roleObj != null)
        {
            roleObj.OnUnlock();
        }
    }
}

/// <summary>
/// Trial popup: a rewarded video sets Watch_Video_Try_Role to true and dismisses the popup, while
/// declining sets it to false.
/// </summary>
public class UIRoleUnlockVideoView : MonoBehaviour
{
    public GameObject roleContainer;
    public UILabel lblName;
    public UILabel lblLater;
    public UILabel lblVideo;

    private LevelRoleModule roleObj;
    private RoleDataElement role;

    public void SetData(RoleDataElement role)
    {
        this.role = role;
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_shiyongjiaose_cishu, role.roleData.ID.ToString());
        UmengUtils.m_builder.SendFirstMessageByID(GAEventType.UI_shiyongjiaose_renshu, role.roleData.ID.ToString());
        if (roleObj != null)
        {
            Destroy(roleObj.gameObject);
        }
        roleObj = MonoBehaviour.Instantiate(role.GetUIRole());

        roleObj.transform.parent = roleContainer.transform;
        roleObj.transform.localPosition = Vector3.zero;
        roleObj.transform.localScale = Vector3.one * 250;
        roleObj.role.transform.localPosition = new Vector3(0, 0, 0);
        roleObj.HideUI();

        lblName.text = ZLanguageManager.GetInfoByID(role.roleData.roleName);
        lblLater.text = ZLanguageManager.GetInfoByID(1244);
        lblVideo.text = ZLanguageManager.GetInfoByID(1260);

        // Added on every SetData and removed in OnDisable, so a disabled popup no longer reacts to
        // video callbacks.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
    }

    private void OnDisable()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
    }

    public void OnClickLater()
    { 
        ModulePrefs.SetBool("Watch_Video_Try_Role", false);
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.UIRoleUnlockViewVideoModule);
    }

    public void OnClickWatchAD()
    {
        // The video is shown only when the ad source reports ready; otherwise prompt text 1002
        // appears.
        if (IronSourceEvents.Instance.isReadyVideoAd())
        {
            IronSourceEvents.Instance.showVideoAD();
        }
        else
        {
            for (int i = 0; i < 12; i++)
            {
                ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(1002));
            }
        }
    }

    private void OnViewVideo(object mValue)
    {
        // A null payload is ignored; a non-null one must be a VideoCallBack value or the cast
        // throws, and only Reward grants the trial.
        if (mValue == null)
        {
            return;
        }
        var value = (VideoCallBack)mValue;
        if (value == VideoCallBack.Reward)
        {
            DoVideoReward();
        }
    }

    private void DoVideoReward()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_shiyongok_cishu, role.roleData.ID.ToString());
        UmengUtils.m_builder.SendFirstMessageByID(GAEventType.UI_shiyongok_renshu, role.roleData.ID.ToString());
        ModulePrefs.SetBool("Watch_Video_Try_Role", true);

        // If the report view is open, it is advanced through onClickNext(null) before this popup
        // closes.
        if (ZEntity<ZViewSystemManager>.GetEntity().IsOpened(ViewNames.REPORT_VIEW))
        {
            ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<ReportViewModule>(ViewNames.REPORT_VIEW)
                .onClickNext(null);
        }

        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.UIRoleUnlockViewVideoModule);
    }

    public void OnAnimator()
    {
        if (roleObj != null)
        {
            roleObj.OnUnlock();
        }
    }
}

/// <summary>
/// Informational popup that shows the level which unlocks the role; it grants nothing.
/// </summary>
public class UIRoleUnlockView : MonoBehaviour
{
    public UILabel lblDesc;
    public GameObject roleContainer;
    public UILabel lblName;
    public UILabel lblBtn;
    private LevelRoleModule roleObj;
    
    public void SetData(RoleDataElement role)
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_xinjiaoui_cishu, role.roleData.ID.ToString());
        UmengUtils.m_builder.SendFirstMessageByID(GAEventType.UI_xinjiaoui_renshu, role.roleData.ID.ToString());
        // Text 1255 is a format string, and unlock_level fills its {0}.
        lblDesc.text = string.Format(ZLanguageManager.GetInfoByID(1255),role.roleData.unlock_level);
        lblName.text = ZLanguageManager.GetInfoByID(role.roleData.roleName);

        if (roleObj != null)
        {
            Destroy(roleObj.gameObject);
        }
        roleObj = MonoBehaviour.Instantiate(role.GetUIRole());

        roleObj.transform.parent = roleContainer.transform;
        roleObj.transform.localPosition = Vector3.zero;
        roleObj.transform.localScale = Vector3.one * 250;
        roleObj.role.transform.localPosition = new Vector3(0, 0, 0);
        roleObj.HideUI();
        // Fixed literal rather than a language id, so it does not follow ZLanguageManager.
        lblBtn.text = "知道了";
    }



    public void OnClickClose()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.UIRoleUnlockViewModule);   
    }

    public void OnAnimator()
    {
        if (roleObj != null)
        {
            roleObj.OnUnlock();
        }
    }
}
