/*
 * Shows a popup that offers a role for watching a rewarded video, with a countdown read from the
 * homepage gift data module. ViewInit builds the widgets, fills the countdown once and listens for
 * timer ticks until ViewDestory. ViewOpen sets the localized texts and listens for video results
 * until ViewClose. A Reward result passes role 8 to DoConsumption and selects it, fills the
 * turntable tips view's static reward fields, opens that view and closes this one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LocalModels.Bean;

public class RoleGiftViewModule : IZViewInterface, ZEventExecute
{
    #region 游戏物件
    /// <summary>
    /// 游戏物体
    /// </summary>
    private GameObject m_gameobject;

    /// <summary>
    /// 倒计时界面
    /// </summary>
    private UILabel countDownTime;

    /// <summary>
    /// 放弃按钮
    /// </summary>
    private UIButton btnLater;
    /// <summary>
    /// 显示放弃文本
    /// </summary>
    private UILabel lblLater;

    /// <summary>
    /// 看广告按钮
    /// </summary>
    private UIButton btnWatchAD;
    /// <summary>
    /// 显示看广告文本
    /// </summary>
    private UILabel lblWatchAD;

    /// <summary>
    /// 解锁道具标题文本
    /// </summary>
    private UILabel skillTitle;

    /// <summary>
    /// 解锁道具描述文本
    /// </summary>
    private UILabel skillDes;
    /// <summary>
    /// 游戏控件字典
    /// </summary>
    private Dictionary<string, GameObject> m_gameobjectDic;
    #endregion

    /// <summary>
    /// 获取日常礼物数据模型
    /// </summary>
    public HomepageGiftDataModule HomePageDM
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift);
        }
    }

    #region 视图生命周期
    public GameObject ViewInit()
    {
        m_gameobject = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UIRolegiftUIView"));

        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        countDownTime = m_gameobjectDic["Rolegift_CountDown_Time"].GetComponent<UILabel>();
        btnLater = m_gameobjectDic["btn_Rolegift_Later"].GetComponent<UIButton>();
        btnLater.onClick.Add(new EventDelegate(OnClickLater));
        lblLater = m_gameobjectDic["lbl_Rolegift_Later"].GetComponent<UILabel>();
        btnWatchAD = m_gameobjectDic["btn_Rolegift_AD"].GetComponent<UIButton>();
        btnWatchAD.onClick.Add(new EventDelegate(OnClickWatchAD));
        lblWatchAD = m_gameobjectDic["lbl_Rolegift_AD"].GetComponent<UILabel>();
        skillTitle = m_gameobjectDic["Rolegift_Item_Title"].GetComponent<UILabel>();
        skillDes = m_gameobjectDic["Rolegift_Item_Des"].GetComponent<UILabel>();

        // Fills the countdown before subscribing, so the label is set even before the first tick
        // event.
        On_RoleGiftTimer(HomePageDM.GetRoleGiftTime());
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RoleGiftTime, On_RoleGiftTimer);

        return m_gameobject;
    }

    public void ViewOpen()
    {
        lblLater.text = ZLanguageManager.GetInfoByID(1244);
        lblWatchAD.text = ZLanguageManager.GetInfoByID(31);
        skillTitle.text = ZLanguageManager.GetInfoByID(40);
        skillDes.text = ZLanguageManager.GetInfoByID(42);

        // Added on every open and removed in ViewClose, so video results reach this view only
        // while it is open.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
    }

    #endregion

    #region 自身方法
    private void OnClickLater()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
    }

    /// <summary>
    /// Without a ready ad a prompt text is shown and the popup stays open.
    /// </summary>
    private void OnClickWatchAD()
    {        
        if (IronSourceEvents.Instance.isReadyVideoAd())
        {
            IronSourceEvents.Instance.showVideoAD();
        }else
        {
            ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(1002));
        }
    }

    /// <summary>
    /// Only a non-null Reward result pays out, and other results are ignored.
    /// </summary>
    private void OnViewVideo(object mValue)
    {
        if (mValue == null) return;
        VideoCallBack videoResult = (VideoCallBack)mValue;
        if (videoResult == VideoCallBack.Reward)
        {
            DoVideoReward();

            UmengUtils.m_builder.SendMessageByID(GAEventType.video_GetRole);
        }
    }

    private void DoVideoReward()
    {
        // Passes -1 of the Role currency for id 8, then selects that same id so the reward role
        // becomes the active one.
        ViewTools.DoConsumption(-1, CurrencyType.Role, null, 8);
        ZModuleManager.GetRoleDataModule().SetRoleSelectedID(8);
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_Battle);

        Z_Turntable_table _reward = ZModuleManager.GetTurntableDataModule().GetReward(1);

        TurnReward _TurnReward = new TurnReward();
        _TurnReward.num = 1;
        _TurnReward.spriteName = "roleUI_touxiang3";
        _TurnReward.type = 12;

        // The tips view reads its reward through these static fields, so they are set before it is
        // opened.
        TurntableTipsViewModule._reward = _reward;
        TurntableTipsViewModule.Reward = _TurnReward;

        TurntableTipsViewModule.listReward.Add(_TurnReward);
        TurntableTipsViewModule.IsInGame = true;
        if (TurntableTipsViewModule.listReward.Count > 0)
        {
            ZEntity<ZViewSystemManager>.GetEntity().OpenView("TurntableTipsViewModule");
        }
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/legendary_available_02_sound");
        // Closing after the tips view opens also drops this view's video listener through
        // ViewClose.
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
    }

    private void On_RoleGiftTimer(object obj)
    {
        // The payload is whole seconds: 3725 formats as 01:02:05, and 90000 as 1.01:00:00 because
        // TimeSpan adds a day part.
        int time = (int)obj;
        countDownTime.text = new TimeSpan(0, 0, time).ToString();
    }
    #endregion

    #region 事件处理
    /// <summary>
    /// 获取视图名称
    /// </summary>
    public string GetName()
    {
        return ViewNames.RoleGiftViewModule;
    }

    public void OperateEvent(ZEventData eventObject)
    {

    }

    public void RegisterEvents(ZEventManager eventObj)
    {

    }
    #endregion

    #region 视图销毁
    public void ViewClose()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
    }

    public void ViewDestory()
    {
        // The timer subscription lasts from ViewInit to destruction, unlike the video one, which
        // is tied to open and close.
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_RoleGiftTime, On_RoleGiftTimer);
    }

    #endregion
}
