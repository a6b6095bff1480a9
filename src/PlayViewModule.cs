/*
 * Runs the in-game HUD: it builds the play overlay from a prefab, shows score, stars, diamonds and
 * fatigue, and switches between an Infinite layout with a ladder progress panel and a Level layout
 * with a height progress bar. ViewInit must run first, because it fills every widget field from a
 * name-keyed map of the prefab's children and subscribes the private handlers to EventDispatcher
 * triggers. ViewOpen then resets per-run state and picks the layout from the match type. After
 * that, triggers and ZEventManager events sent through OperateEvent drive the updates. Shared
 * state that several handlers read and replace includes the buff lists, the prop item list, the
 * pooled tip effect and the two progress latches. The cannon guide and the ladder task popup pause
 * play by setting Time.timeScale to 0, and their click or close paths set it back to 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

/// <summary>
/// ViewInit, ViewOpen and ViewClose are the view lifecycle calls, RegisterEvents and OperateEvent
/// handle ZEventManager ids, and every other handler is reached through EventDispatcher triggers
/// added in ViewInit.
/// </summary>
public class PlayViewModule : IZViewInterface, ITutorialView, ZEventExecute
{
    private GameObject m_gameobject;
    /// <summary>
    /// Every named child of the instantiated prefab, keyed by GameObject name; the lookups in
    /// ViewInit use the indexer, so a renamed or missing child throws KeyNotFoundException there.
    /// </summary>
    private Dictionary<string, GameObject> m_gameobjectDic;

    private UILabel ScoreLabel; //得分值
    private UIPanel m_waftingPanel;
    private UILabel m_starNum; //星星数量
    /// <summary>
    /// Replaced wholesale by the list each register or cancel trigger sends; e_BuffUpdate pairs it
    /// with listBuffItem by index, so DeployBuff always rebuilds the sprites from this list to keep
    /// both the same length and order.
    /// </summary>
    private List<BuffBase> listBuffBase; //玩家Buff集合
    /// <summary>
    /// Sprites taken from the effect pool; ClearBuffUIList hands each back to the pool before the
    /// list is cleared.
    /// </summary>
    private List<UISprite> listBuffItem = new List<UISprite>(); //玩家Buffitem集合
    /// <summary>
    /// Filled by InitProps; the Contains check keeps each item only once even though InitProps runs
    /// on every ViewOpen.
    /// </summary>
    private List<Play_PropItem> PropList = new List<Play_PropItem>();

    private GameObject group_doubleScore;
    private GameObject group_Main_Ladder_Current;
    private GameObject Group_LadderInfo;
    private GameObject group_Main_Ladder_Target;
    private GameObject Group_Clock;
    private UISprite pic_Main_Ladder_IconBG_Current;
    private UILabel pic_Main_Ladder_Icon_Current;
    private UISprite pic_Main_Ladder_IconBG_Target;
    private UILabel pic_Main_Ladder_Icon_Target;
    private UISlider slider_Bar_Current;
    private UISlider slider_Bar_Target;
    private UISprite pic_Icon_Current;
    private UISprite pic_Icon_Before;
    private GameObject effect_Arrive;
    private GameObject effect_jieshuan;
    private UIPanel panel_LadderInfo;
    private TweenElement te_slider_Bar_Target;
    private TweenElement te_Group_LadderInfo_Unselected;
    /// <summary>
    /// Latch that lets the reach-target tween in e_UpdateAllCount play only once per open; ViewOpen
    /// clears it.
    /// </summary>
    private bool haveShowAllCountEffect = false;
    private UILabel lbl_Icon_Current_Progress;
    private TweenPosition tweenPos_Unselt_gp0;
    private UISprite pic_rocket;
    private TweenElement te_ArriveRocket;
    private UILabel lbl_LadderTargetScore;
    private Transform pic_Icon_Current_ProgressBG;
    private GameObject effectParticle;
    private GameObject UIEffect_tongyong;
    private GameObject Group_AnchorTop;
    private GameObject Group_AnchorLeft;
    private GameObject Group_AnchorLevel;
    private GameObject Btn_InfiniteStart;
    private GameObject Group_AnchorTopLevel;
    private UISprite pic_Icon_Current_LevelInfo;
    private UILabel lbl_Icon_Current_Progress_LevelInfo;
    private UISlider LevelInfo_Bar_Current;
    private UILabel lbl_ChapterName;
    private UILabel lbl_LevelName;

    private UIButton btn_Fatigue;
    private UILabel lbl_FatigueTime;
    private UILabel lblFatiguePoint;

    private GameObject groupCannonRotateGuide;
    private UILabel lblPromptUp;
    private UILabel lblPromotDown;

    /// <summary>
    /// The highest fraction of the level height reached so far in Level mode; e_UpdateAllCount caps
    /// it at 1.
    /// </summary>
    private float levelProgress = 0;//用于记录当前的位置

    private TweenElement te_LevelTile;
    private UIGrid Buff_Grid;
    private GameObject SkillPropsObj;

    private UILabel Label_DiamondCount;

    private TweenAlpha AnchorTopRight;

    private GameObject skillIntroduce;
    private UILabel skillIntroduce_Des;
    private TweenPosition skillIntroduceTween;

    /// <summary>
    /// The tip effect currently taken from the pool; each path that makes a new one first despawns
    /// the old one, and tutorial step 1 despawns it without a replacement.
    /// </summary>
    private Transform _effect_NormalTxt;

    /// <summary>
    /// 视图对象
    /// </summary>
    public GameObject ViewRootObj
    {
        get
        {
            return m_gameobject;
        }
    }

    /// <summary>
    /// 资源销毁方法
    /// </summary>
    public void ViewDestory()
    {
    }

    /// <summary>
    /// 资源初始化方法
    /// </summary>
    /// <returns>视图对象</returns>
    public GameObject ViewInit()
    {
        // Every widget field below is set here, so no other method of this view works before
        // ViewInit has run.
        m_gameobject = UnityEngine.Object.Instantiate<GameObject>(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UIPlayUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        // ViewOpen sets this widget's alpha to 0 and e_PlayerEMISSION plays the tween forward, so
        // the top-right group fades in only once the player launches.
        AnchorTopRight = m_gameobjectDic["AnchorTopRight"].GetComponent<TweenAlpha>();

        ScoreLabel = m_gameobjectDic["ScoreLabel"].GetComponent<UILabel>();
        m_waftingPanel = m_gameobjectDic["WaftingPanel"].GetComponent<UIPanel>();
        m_starNum = m_gameobjectDic["StarNum"].GetComponent<UILabel>();

        Buff_Grid = m_gameobjectDic["Buff_Grid"].GetComponent<UIGrid>();

        group_doubleScore = m_gameobjectDic["group_doubleScore"];
        group_Main_Ladder_Current = m_gameobjectDic["group_Main_Ladder_Current"];
        pic_Main_Ladder_IconBG_Current = m_gameobjectDic["pic_Main_Ladder_IconBG_Current"].GetComponent<UISprite>();
        pic_Main_Ladder_Icon_Current = m_gameobjectDic["pic_Main_Ladder_Icon_Current"].GetComponent<UILabel>();
        pic_Main_Ladder_IconBG_Target = m_gameobjectDic["pic_Main_Ladder_IconBG_Target"].GetComponent<UISprite>();
        pic_Main_Ladder_Icon_Target = m_gameobjectDic["pic_Main_Ladder_Icon_Target"].GetComponent<UILabel>();
        Group_Clock = m_gameobjectDic["Group_Clock"];

        pic_Icon_Current = m_gameobjectDic["pic_Icon_Current"].GetComponent<UISprite>();
        pic_Icon_Before = m_gameobjectDic["pic_Icon_Before"].GetComponent<UISprite>();

        pic_Icon_Current_LevelInfo = m_gameobjectDic["pic_Icon_Current_LevelInfo"].GetComponent<UISprite>();
        lbl_Icon_Current_Progress_LevelInfo = m_gameobjectDic["lbl_Icon_Current_Progress_LevelInfo"].GetComponent<UILabel>();
        LevelInfo_Bar_Current = m_gameobjectDic["LevelInfo_Bar_Current"].GetComponent<UISlider>();

        // The Current slider tracks this run's score and the Target slider, bound to the Before
        // bar, tracks the history score; both are ratios against the current rung's instantScore.
        slider_Bar_Current = m_gameobjectDic["LadderInfo_Bar_Current"].GetComponent<UISlider>();
        slider_Bar_Target = m_gameobjectDic["LadderInfo_Bar_Before"].GetComponent<UISlider>();
        panel_LadderInfo = m_gameobjectDic["Group_LadderInfo"].GetComponent<UIPanel>();
        // Both ladder effects start visible only when the score already meets the rung target at
        // open time, and effect_jieshuan is refreshed on every count update.
        effect_Arrive = m_gameobjectDic["UIEffect_tongyong"];
        effect_jieshuan = m_gameobjectDic["UIEffect_jieshuan"];

        Group_LadderInfo = m_gameobjectDic["Group_LadderInfo"];
        group_Main_Ladder_Target = m_gameobjectDic["group_Main_Ladder_Target"];

        lbl_Icon_Current_Progress = m_gameobjectDic["lbl_Icon_Current_Progress"].GetComponent<UILabel>();
        pic_rocket = m_gameobjectDic["pic_rocket"].GetComponent<UISprite>();
        lbl_LadderTargetScore = m_gameobjectDic["lbl_LadderTargetScore"].GetComponent<UILabel>();

        lbl_ChapterName = m_gameobjectDic["lbl_ChapterName"].GetComponent<UILabel>();

        lbl_LevelName = m_gameobjectDic["lbl_LevelName"].GetComponent<UILabel>();

        btn_Fatigue = m_gameobjectDic["btn_Fatigue"].GetComponent<UIButton>();
        // Tapping the fatigue button opens the fatigue dialog of the warning view.
        btn_Fatigue.onClick.Add(new EventDelegate(OnClick_Fatigue));

        lbl_FatigueTime = m_gameobjectDic["lbl_FatigueTime"].GetComponent<UILabel>();
        lblFatiguePoint = m_gameobjectDic["FatigueNum"].GetComponent<UILabel>();

        // 技能介绍页面
        skillIntroduce = m_gameobjectDic["SkillIntroduce"];
        skillIntroduceTween = skillIntroduce.GetComponent<TweenPosition>();
        skillIntroduce_Des = m_gameobjectDic["SkillIntroduce_Des"].GetComponent<UILabel>();
        // Set once here; opening the view later only shows or tweens the panel.
        skillIntroduce_Des.text = ZLanguageManager.GetInfoByID(1243);

        pic_Icon_Current_ProgressBG = m_gameobjectDic["pic_Icon_Current_ProgressBG"].transform;

        effectParticle = m_gameobjectDic["Particle System"];

        Group_AnchorTop = m_gameobjectDic["AnchorTop"];
        Group_AnchorLeft = m_gameobjectDic["AnchorLeft"];

        Btn_InfiniteStart = m_gameobjectDic["Btn_InfiniteStart"];

        Group_AnchorLevel = m_gameobjectDic["AnchorLeft_Level"];
        Group_AnchorTopLevel = m_gameobjectDic["AnchorTop_Level"];

        SkillPropsObj = m_gameobjectDic["Skills props"];

        Label_DiamondCount = m_gameobjectDic["DiamondNum"].GetComponent<UILabel>();

        groupCannonRotateGuide = m_gameobjectDic["CannonRotateGuide"];
        lblPromotDown = m_gameobjectDic["lblPromptDown"].GetComponent<UILabel>();
        lblPromptUp = m_gameobjectDic["lblPromptUp"].GetComponent<UILabel>();
        // Kept hidden until OpenCannonRotateGuide shows it.
        groupCannonRotateGuide.SetActive(false);

        //旋转露头
        TweenPosition[] ladderTargetTweens = group_Main_Ladder_Target.GetComponents<TweenPosition>();
        // Keeps the last TweenPosition whose trigger type is _unSelect; the field stays null if
        // there is none.
        for (int i = 0; i < ladderTargetTweens.Length; i++)
        {
            if (ladderTargetTweens[i].triggerType == TweentriggerType._unSelect)
            {
                tweenPos_Unselt_gp0 = ladderTargetTweens[i];
            }
        }

        // These trigger handlers, unlike OperateEvent, do not check whether the view root is
        // active before they touch widgets.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffRegisterUI, e_BuffRegisterUI);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffCancellationUI, e_BuffCancellationUI);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffPause, e_BuffPause);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffUpdate, e_BuffUpdate);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshDoubleScore, e_RefreshDoubleScore);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_UpdateAllCount, e_UpdateAllCount);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_ArriveLadderTarget, e_ArriveLadderTarget);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_LadderTutorial_Step, e_LadderTutorial_Step);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OnOpenRespawnView, e_OnOpenRespawnView);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRespawn, OnRespawn);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_PlayerEMISSION, e_PlayerEMISSION);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RefreshFatigueCoolDown, RefreshFatigueCoolDown);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_fatiguePoint, OnRefresh_fatiguePoint);


        // Both prop events go to OnPropEvents, which tells them apart by payload type: a bool for
        // the cannon flag, a KeyValuePair for a prop being used.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_PropState, OnPropEvents); //更改状态（使用状态或取消状态）
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RefreshRoleInCannon, OnPropEvents); //更改状态（大炮内的人物数量）
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_GuideProps, OnPropsGuide); //引导道具
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnPlayerDeath, OnPlayerDeath); //死亡时

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_Refresh_ToolsNum, OnRefreshCount);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RefreshPropsIcon, OnRefreshStartIcon);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_Refresh_SpeedSlow, On_Refresh_SpeedSlow);

        return m_gameobject;
    }

    public GameDataModule GetGameDataModule
    {
        get
        {
            // Looked up again on each read; nothing is cached.
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        }
    }
    /// <summary>
    /// 当视图打开时
    /// </summary>
    public void ViewOpen()
    {
        AnchorTopRight.GetComponent<UIWidget>().alpha = 0;

        levelProgress = 0;

        effectParticle.SetActive(false);

        //有过闯关过程
        ExtendTools.TweenClose(pic_Icon_Current_ProgressBG);
        ExtendTools.TweenClose(lbl_LadderTargetScore.transform);
        // The ladder panel starts hidden and is only shown later, one frame on, when the Infinite
        // ladder branch below allows it.
        Group_LadderInfo.SetActive(false);
        // Re-arms the once-per-open reach-target tween.
        haveShowAllCountEffect = false;
        // Restores the history bar and icon, which e_UpdateAllCount hides once this run's score
        // passes the history score.
        ViewTools.setGameObjectActive(slider_Bar_Target.gameObject, true);
        ViewTools.setGameObjectActive(pic_Icon_Before.gameObject, true);

        //默认数据
        ScoreLabel.text = (int)GetGameDataModule.AllCount + string.Empty;
        lbl_LadderTargetScore.text = ZModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore.ToString();
        SetStarNumber(GetGameDataModule.StarCount);
        SetDiamondCount(GetGameDataModule.GetDiamond());

        // Removes floating score tips left from the last run at once, with a delay of 0.
        DestroyWafting();
        // Old buff sprites return to the pool; new ones appear only when the next register trigger
        // arrives.
        ClearBuffUIList();

        // When the start effect plays, the panel skips the first tween-delay helper and uses the
        // second one.
        bool isShowLadderStartEffect = false;

        // The ladder branch needs all three: Infinite mode, the ladder unlocked, and the game
        // data's canOpenLadderUp flag.
        if (ZModuleManager.GetGameController.m_mathchType == MatchType.Infinite
            && GameDataModule.IsUnlockGameLadder()
            && ZModuleManager.GetGameDataModule().canOpenLadderUp)
        {//天梯模式
            //过滤教学阶段
            if (!ZModuleManager.GetGameDataModule().isRespawn
                 && !ZModuleManager.GetLadderDataModule().LadderElement.IsShowStartUpEffect)
            {
                // Any earlier tip is returned to the pool before a new one takes its place, so
                // only one is live at a time.
                if (_effect_NormalTxt != null)
                {
                    PoolManager.instance.poolEffect.DoDeSpawn(_effect_NormalTxt);
                }
                _effect_NormalTxt = null;
                // The localized text's XXXX placeholder is replaced with the current rung's
                // instantScore.
                _effect_NormalTxt = ViewTools.Tips_NormalTxt(ZLanguageManager.GetInfoByID(1159).Replace("XXXX", ZModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore.ToString()), false);
                // Children of the new tip act as anchor points for the flying ladder icons.
                Transform group_Current = _effect_NormalTxt.Find("group_Current");
                Transform group_Next = _effect_NormalTxt.Find("group_Next");
                // First flight goes from the start view's ladder group to the tip's group_Current;
                // the second goes from there to the HUD's current ladder icon.
                ViewTools.Tips_StarLadder(ZModuleManager.GetLadderDataModule().LadderElement.LadderData, ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetLadderGroupPosition(), group_Current.transform.position);
                ViewTools.Tips_StarLadder2(ZModuleManager.GetLadderDataModule().LadderElement.LadderData, group_Current.transform.position, group_Main_Ladder_Current.transform.position);
                KEngine.KAsync.Start()
                .WaitForSeconds(0.5f)
                .Then(() =>
                {
                    // Half a second later the next rung (ID + 1) flies from the tip's group_Next
                    // to the HUD's target icon.
                    ViewTools.Tips_StarLadder2(ZModuleManager.GetLadderDataModule().GetLadderDataAsID(ZModuleManager.GetLadderDataModule().LadderElement.LadderData.ID + 1), group_Next.transform.position, group_Main_Ladder_Target.transform.position);
                });

                isShowLadderStartEffect = true;
            }

            //判断天梯是否展示
            var activeLadder = (!ZModuleManager.GetLadderDataModule().LadderElement.IsHightLadder() && !ZModuleManager.GetGameController.isArriveLadder);
            if (activeLadder && !isShowLadderStartEffect)
            {
                // One of two delay helpers is applied to the panel's tweens, depending on whether
                // it is shown with no start effect.
                ExtendTools.TweenDelayPlus(this.Group_LadderInfo.transform, -2f);
            }
            else
            {
                ExtendTools.TweenRecoveryDelay(this.Group_LadderInfo.transform);
            }
            // Activation waits one frame; the lambda captures activeLadder, so the value worked
            // out now is the one applied.
            KEngine.KAsync.Start()
                        .WaitForFrames(1)
                        .Then(() =>
                        {
                            Group_LadderInfo.SetActive(activeLadder);
                        });
        }
        else
        {
            Group_LadderInfo.SetActive(false);
        }

        //初始化 天梯上升
        if (!ZModuleManager.GetLadderDataModule().LadderElement.IsHightLadder())
        {
            // Example: a history score of 300 against a rung score of 1000 gives 0.3.
            slider_Bar_Target.value = (float)ZModuleManager.GetGameDataModule().HistoryScore() / ZModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore;
            slider_Bar_Current.value = ZModuleManager.GetGameDataModule().AllCount / (float)ZModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore;

            pic_Main_Ladder_IconBG_Current.spriteName = ZModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;//奖杯
            pic_Main_Ladder_Icon_Current.text = ZModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;//数字Lv
            // The next rung is read only in this branch, which is skipped on the top rung.
            var ladderTarget = ZModuleManager.GetLadderDataModule().GetLadderDataAsID(ZModuleManager.GetLadderDataModule().LadderElement.LadderData.ID + 1);
            pic_Main_Ladder_IconBG_Target.spriteName = ladderTarget.icon;
            pic_Main_Ladder_Icon_Target.text = ladderTarget.icon_lv;

        }


        pic_Icon_Current.spriteName = ZModuleManager.GetRoleDataModule().GetCurrRole().roleData.icon;
        // The before icon uses the role's icon name with a _3 suffix, e.g. an icon named role
        // would use role_3.
        pic_Icon_Before.spriteName = string.Format("{0}_3", ZModuleManager.GetRoleDataModule().GetCurrRole().roleData.icon);
        // With no history score there is nothing to mark, so the before icon is hidden.
        pic_Icon_Before.gameObject.SetActive(ZModuleManager.GetGameDataModule().HistoryScore() > 0);

        effect_Arrive.SetActive((ZModuleManager.GetGameDataModule().AllCount >= ZModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore));
        effect_jieshuan.SetActive((ZModuleManager.GetGameDataModule().AllCount >= ZModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore));

        // Each anchor group and the start button is tied to one match type, so exactly one layout
        // shows for Infinite or Level.
        Group_AnchorTop.SetActive(ZModuleManager.GetGameController.m_mathchType == MatchType.Infinite);
        Group_AnchorLeft.SetActive(ZModuleManager.GetGameController.m_mathchType == MatchType.Infinite);

        Group_AnchorLevel.SetActive(ZModuleManager.GetGameController.m_mathchType == MatchType.Level);
        Group_AnchorTopLevel.SetActive(ZModuleManager.GetGameController.m_mathchType == MatchType.Level);
        Btn_InfiniteStart.gameObject.SetActive(ZModuleManager.GetGameController.m_mathchType == MatchType.Level);
        // Level names are filled whatever the match type; they only show when the Level groups are
        // active.
        lbl_ChapterName.text = ZLanguageManager.GetInfoByID(ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().GetLevelName());
        lbl_LevelName.text = ZLanguageManager.GetInfoByID(1123).Replace("XXXX", ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.index.ToString());
        pic_Icon_Current_LevelInfo.spriteName = ZModuleManager.GetRoleDataModule().GetCurrRole().roleData.icon;
        // The level bar and its label start at zero on every open, matching the reset of
        // levelProgress above.
        LevelInfo_Bar_Current.value = 0;
        lbl_Icon_Current_Progress_LevelInfo.text = "0%";
        // A respawn reopens this view: the crowns go on as they stood.
        if (!ZModuleManager.GetGameDataModule().isRespawn)
        {
            m_gameobjectDic["CrownView"].GetComponent<CrownView>().InitView(m_gameobjectDic, ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().data);
        }

        // With the debug cannon flag set, the run starts on its own through the StartGame
        // coroutine.
        if (ZGameLauncher.instance.isDebugCannon)
        {
            ZCoroutineController.CoroutineInit(ZCoroutineType.Box, StartGame());
        }

        InitProps();

        // The banner shows only after the board count reaches GameDefine.ShowBanner_BoardCount and
        // IsShowRemoveAD is true.
        if (ZModuleManager.GetGameDataModule().BoardCount >= GameDefine.ShowBanner_BoardCount && GameDataModule.IsShowRemoveAD())
        {
            IronSourceEvents.Instance.DisPlayBanner();
        }

        // The clock stays hidden until On_Refresh_SpeedSlow shows it.
        Group_Clock.SetActive(false);

        // The skill introduction slides in only on level ID 3 while that level is still locked and
        // the saved Watch_Video_Try_Role flag is true.
        if (ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.ID == 3 &&
            !ZModuleManager.GetLevelDataModule().IsUnLockLevel(3) && ModulePrefs.GetBool("Watch_Video_Try_Role", default(bool)))
        {
            skillIntroduce.SetActive(true);
            skillIntroduceTween.PlayForward();
        }
    }

    /// <summary>
    /// After a 0.01 second wait it sends UPDATE_PLAYERTYPE with EMISSION, the same state change
    /// that e_PlayerEMISSION reacts to.
    /// </summary>
    private IEnumerator StartGame()
    {
        yield return new WaitForSeconds(0.01f);
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.UPDATE_PLAYERTYPE, PlayerType.EMISSION));
    }

    /// <summary>
    /// 当视图关闭时
    /// </summary>
    public void ViewClose()
    {
        // The run's end after a respawn stops them in DoOver, which clears isRespawn first.
        if (!ZModuleManager.GetGameDataModule().isRespawn)
        {
            m_gameobjectDic["CrownView"].GetComponent<CrownView>().GameOver();
        }
    }

    /// <summary>
    /// 获取自身系统名称
    /// </summary>
    /// <returns>系统名称</returns>
    public string GetName()
    {
        return ViewNames.PLAY_VIEW;
    }

    /// <summary>
    /// 注册自身系统所需要关系的事件，这个方法由系统调用
    /// </summary>
    /// <param name="eventSystem">系统事件管理</param>
    public void RegisterEvents(ZEventManager eventSystem)
    {
        // The four ids registered here are the four cases OperateEvent switches on.
        eventSystem.EventRegister((int)EventID.UPDATE_LABLESCORE, this);
        eventSystem.EventRegister((int)EventID.WAFTING_SCORE_ADD, this);
        eventSystem.EventRegister((int)EventID.GAME_STAR_COUNT, this);
        // Event id 31's payload is cast to int and shown as the diamond count.
        eventSystem.EventRegister(31, this);
    }

    /// <summary>
    /// 从事件系统调用该系统时
    /// </summary>
    /// <param name="eventObject">系统抛出的事件对象</param>
    public void OperateEvent(ZEventData eventObject)
    {
        // Events that arrive while the view is closed are dropped; ViewOpen re-reads score, stars
        // and diamonds, so nothing stays stale.
        if (m_gameobject == null || !m_gameobject.activeSelf)
        {
            return;
        }

        switch (eventObject.m_eventId)
        {
            case (int)EventID.GAME_STAR_COUNT:
                // Each payload is unboxed to the type its case expects; any other type throws
                // InvalidCastException.
                int starNum = (int)eventObject.m_eventObject;
                SetStarNumber(starNum);
                break;
            case (int)EventID.WAFTING_SCORE_ADD:
                WaftingScoreData data = (WaftingScoreData)eventObject.m_eventObject;
                CreateWafting(data);
                break;
            case 31:
                int diamondsNum = (int)eventObject.m_eventObject;
                SetDiamondCount(diamondsNum);
                break;
            case (int)EventID.UPDATE_LABLESCORE:
                if (ScoreLabel != null)
                {
                    ScoreLabel.text = (int)GetGameDataModule.AllCount + string.Empty;
                }
                break;
        }
    }

    private void RefreshFatigueCoolDown(object mObject)
    {
        // The payload is the number of seconds left.
        var leftSeconds = (int)mObject;

        // Formats as mm:ss with hours dropped: 3725 seconds gives 3725 % 3600 = 125, 125 / 60 = 2,
        // and 3725 % 60 = 5, so "02:05".
        var timeText = $"{(leftSeconds % (60 * 60)) / 60:d2}:{leftSeconds % 60:d2}";
        // The timer shows only while fatigue is below the maximum; at full fatigue the label is
        // empty.
        lbl_FatigueTime.text = ZModuleManager.GetGameDataModule().FatiguePoint < GameDefine.MaxFatiguePoint ? timeText : string.Empty;
    }

    private void OnRefresh_fatiguePoint(object mData)
    {
        int point = (int)mData;
        // NGUI color tags: the count is white above zero and red at zero, and the tag is reset to
        // white before the slash and the maximum.
        string colorStr = point > 0 ? "[ffffff]" : "[ff0000]";
        lblFatiguePoint.text = $"{colorStr}{point}[ffffff]/{GameDefine.MaxFatiguePoint}";
    }

    private void OnClick_Fatigue()
    {
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<WarningViewModule>("WarningViewModule").DoOpenFatigue();
    }

    /// <summary>
    /// 刷新Buff
    /// </summary>
    /// <param name="mValue"></param>
    private void e_BuffUpdate(object mValue)
    {
        // Fills each buff icon as remaining time over maximum time, pairing the sprite and the
        // buff at the same index.
        for (int i = 0; i < listBuffItem.Count; i++)
        {
            listBuffItem[i].fillAmount = listBuffBase[i].buffTime / listBuffBase[i].max_BuffTime;
        }
    }

    /// <summary>
    /// Buff登记
    /// </summary>
    /// <param name="mValue"></param>
    private void e_BuffRegisterUI(object mValue)
    {
        // The payload is read with as, so any other type leaves listBuffBase null.
        listBuffBase = mValue as List<BuffBase>;
        DeployBuff();
    }

    /// <summary>
    /// 清空Buff显示
    /// </summary>
    private void ClearBuffUIList()
    {
        for (int i = 0; i < listBuffItem.Count; i++)
        {
            PoolManager.instance.poolEffect.DoDeSpawn(listBuffItem[i].transform);
        }
        listBuffItem.Clear();
    }

    /// <summary>
    /// 绘制Buff显示
    /// </summary>
    private void SpawnBuffUIList()
    {
        for (int i = 0; i < listBuffBase.Count; i++)
        {
            // Each buff gets a pooled sprite parented to the grid, with its icon and the
            // background child's sprite taken from the buff.
            UISprite buff = PoolManager.instance.poolEffect.DoSpawn("UIEffect_Buffer", Buff_Grid.transform).GetComponent<UISprite>();
            buff.spriteName = listBuffBase[i].buffIcon;

            UISprite buff_bg = buff.transform.Find("UIEffect_Buff_BG").GetComponent<UISprite>();
            buff_bg.spriteName = listBuffBase[i].buffIcon_bg;

            listBuffItem.Add(buff);

            // In Level mode the sprite is still spawned and listed but hidden, so the indexes used
            // by e_BuffUpdate still line up.
            if (ZModuleManager.GetGameController.m_mathchType == MatchType.Level)
            {
                buff.gameObject.SetActive(false);
            }
        }

        // Tells the grid to lay out the new children again.
        Buff_Grid.repositionNow = true;
    }

    /// <summary>
    /// Buff取消登记
    /// </summary>
    /// <param name="mValue"></param>
    private void e_BuffCancellationUI(object mValue)
    {
        listBuffBase = mValue as List<BuffBase>;
        DeployBuff();
    }

    /// <summary>
    /// 重绘Buff
    /// </summary>
    private void DeployBuff()
    {
        // Clearing first stops sprites from piling up when register and cancel triggers arrive one
        // after another.
        ClearBuffUIList();
        SpawnBuffUIList();
    }

    /// <summary>
    /// 开始、暂停Buff
    /// </summary>
    /// <param name="mValue"></param>
    private void e_BuffPause(object mValue)
    {
    }

    /// <summary>
    /// 积分提示框
    /// </summary>
    private void DestroyWafting()
    {
        // Every floating score script under the panel is removed with no delay.
        WaftingScoreScript[] scripts = m_waftingPanel.GetComponentsInChildren<WaftingScoreScript>();
        for (int i = 0; i < scripts.Length; i++)
        {
            scripts[i].DestroyLocal(0f);
        }
    }

    /// <summary>
    /// 创造一个飘星
    /// </summary>
    /// <param name="data"></param>
    private void CreateWafting(WaftingScoreData data)
    {
        WaftingScoreScript.Builder(m_waftingPanel.transform, data);
    }

    /// <summary>
    /// 设置初始值：star
    /// </summary>
    private void SetStarNumber(int number)
    {
        m_starNum.text = number + string.Empty;
    }

    /// <summary>
    /// 设置钻石数量
    /// </summary>
    private void SetDiamondCount(int count)
    {
        Label_DiamondCount.text = count + string.Empty;
    }

    #region   UI事件
    private void e_LadderTutorial_Step(object mValue)
    {
        // Only step 1 acts: it removes the ladder tip without making a new one.
        int index = (int)mValue;
        switch (index)
        {
            case 1:
                if (_effect_NormalTxt != null)
                { PoolManager.instance.poolEffect.DoDeSpawn(_effect_NormalTxt); }
                _effect_NormalTxt = null;
                break;
            default:
                break;
        }

    }

    private void e_OnOpenRespawnView(object mValue)
    {
        effectParticle.SetActive(true);
        // PlayTweenElement takes the last element and returns the one to keep, so the field is
        // always written back; the same pattern is used for every TweenElement field here.
        te_Group_LadderInfo_Respawn = ViewTools.PlayTweenElement(te_Group_LadderInfo_Respawn, Group_LadderInfo.transform, TweentriggerType._onRefresh, 0);
    }
    TweenElement te_Group_LadderInfo_Respawn;

    private void e_UpdateAllCount(object mValue)
    {
        // In Infinite mode the ladder widgets follow the score; in Level mode the height bar
        // follows the player.
        if (ZModuleManager.GetGameController.m_mathchType == MatchType.Infinite)
        {
            if (!ZModuleManager.GetLadderDataModule().LadderElement.IsHightLadder())
            {
                //判定当前是否大于slider_Bar_Target
                if (!haveShowAllCountEffect)
                {
                    // Fires once when the score first reaches the rung's instantScore.
                    if (ZModuleManager.GetGameDataModule().AllCount >= ZModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore)
                    {
                        haveShowAllCountEffect = true;
                        te_slider_Bar_Target = ViewTools.PlayTweenElement(te_slider_Bar_Target, group_Main_Ladder_Target.transform, TweentriggerType._onRefresh, 1);
                    }
                }

                slider_Bar_Current.value = ZModuleManager.GetGameDataModule().AllCount / (float)ZModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore;
                effect_jieshuan.SetActive((ZModuleManager.GetGameDataModule().AllCount >= ZModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore));

                // The current icon hides once the target is reached, while effect_jieshuan turns
                // on under the same test.
                pic_Icon_Current.gameObject.SetActive((ZModuleManager.GetGameDataModule().AllCount < ZModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore));

                // Passing the history score hides its bar and icon, and they stay hidden until the
                // next ViewOpen.
                if (ZModuleManager.GetGameDataModule().AllCount >= ZModuleManager.GetGameDataModule().HistoryScore())
                {
                    ViewTools.setGameObjectActive(slider_Bar_Target.gameObject, false);
                    ViewTools.setGameObjectActive(pic_Icon_Before.gameObject, false);
                }

                // Example: 456 of 1000 gives 0.456, which rounds to 0.46 and shows "46%"; 1234 of
                // 1000 is capped at 1 and shows "100%".
                float progress = ZModuleManager.GetGameDataModule().AllCount / (float)ZModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore;
                if (progress > 1f)
                {
                    progress = 1f;
                }
                lbl_Icon_Current_Progress.text = string.Format("{0}%", (float)(System.Math.Round(progress, 2) * 100));
            }
        }
        else if (ZModuleManager.GetGameController.m_mathchType == MatchType.Level)
        {
            if (ZPlayerController.instance != null)
            {
                // Progress is the player's height over the level's length in meters.
                float progress = ZPlayerController.instance.transform.position.y / ZSceneController.instance.levelMeters;

                // levelProgress only ever grows, so falling back down never shrinks the bar.
                // ViewOpen resets it to 0 for each run.
                if (progress >= levelProgress)
                {
                    levelProgress = progress;
                }

                // The slider is set before the cap below, so only the label and the stored value
                // are limited to 1.
                LevelInfo_Bar_Current.value = levelProgress;

                if (levelProgress > 1f)
                {
                    levelProgress = 1f;
                }
                // Example: 0.374 rounds to 0.37 and shows "37%".
                lbl_Icon_Current_Progress_LevelInfo.text = string.Format("{0}%", (float)(System.Math.Round(levelProgress, 2) * 100));
            }
            else
            {
                // With no player controller the bar and label fall back to zero.
                LevelInfo_Bar_Current.value = 0;
                lbl_Icon_Current_Progress_LevelInfo.text = "0%";
            }
        }
    }

    private void e_RefreshDoubleScore(object mValue)
    {
        bool isShow = (bool)mValue;
        this.group_doubleScore.SetActive(isShow);
    }

    private void OnRespawn(object mValue)
    {
        // On respawn the particles and the progress background close, and each prop item is set up
        // again with Init(true).
        effectParticle.SetActive(false);
        ExtendTools.TweenClose(pic_Icon_Current_ProgressBG);

        foreach (var propItem in PropList)
        {
            propItem.Init(true);
        }
    }

    private void e_ArriveLadderTarget(object mValue)
    {
        if (_effect_NormalTxt != null)
        {
            PoolManager.instance.poolEffect.DoDeSpawn(_effect_NormalTxt);
        }
        _effect_NormalTxt = null;
        // The new tip uses the same rung-score text as the start tip but a different effect.
        _effect_NormalTxt = ViewTools.Tips_NormalTxt_Effect1(ZLanguageManager.GetInfoByID(1159).Replace("XXXX", ZModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore.ToString()));

        // Task 3's state decides whether the continue-ladder popup is shown.
        bool isTask3Done = ZModuleManager.GetLadderDataModule().GetLadderTask_isDone(3);


        if (!isTask3Done)
        {
            // After 1.5 seconds the popup opens and the game is paused; LadderStart_ClickStep_3
            // marks the task done and resumes time when the popup returns.
            KEngine.KAsync.Start()
           .WaitForSeconds(1.5f)
           .Then(() =>
           {
               ViewTools.Ladder_TaskStep(ZLanguageManager.GetInfoByID(1177).Replace("\\n", "\n"), 1, 0f, (mBool) =>
               {
                   LadderStart_ClickStep_3(mBool);
               });
               Time.timeScale = 0;
           });
        }


        // Runs at once, without waiting for the popup; it needs the tip set just above, because it
        // looks up the tip's group_Center.
        LadderResult_Step();
    }

    private void LadderResult_Step()
    {
        Transform group_Center = _effect_NormalTxt.Find("group_Center");
        // The next rung's icon flies from the HUD target icon into the centre of the new tip.
        ViewTools.Tips_StarLadder_Effect(ZModuleManager.GetLadderDataModule().GetLadderDataAsID(ZModuleManager.GetLadderDataModule().LadderElement.LadderData.ID + 1), group_Main_Ladder_Target.transform.position, group_Center.position, "UIEffect_StartGameLadder3");
        te_Group_LadderInfo_Unselected = ViewTools.PlayTweenElement(te_Group_LadderInfo_Unselected, Group_LadderInfo.transform, TweentriggerType._unSelect, 0);

        //主角火箭动画
        KEngine.KAsync.Start()
        .WaitForSeconds(0.5f)
        .Then(() =>
        {
            // Spawned with no parent, then placed where pic_rocket appears on screen: its world
            // position is taken to screen space with the UI camera and back to world space with
            // the main camera.
            Transform rocket = PoolManager.instance.poolEffect.DoSpawn("Effect_Ladder_ArriveRocket", null);
            rocket.position = Camera.main.ScreenToWorldPoint(ZGameLauncher.instance.uiCamera.WorldToScreenPoint(pic_rocket.transform.position));

            TweenPosition rocketMove = rocket.GetComponent<TweenPosition>();
            rocketMove.from = rocket.position;
            // The rocket heads for wherever the player is when this delayed callback runs, half a
            // second after arrival.
            rocketMove.to = ZPlayerController.instance.transform.position;
            te_ArriveRocket = ViewTools.PlayTweenElement(te_ArriveRocket, rocket, TweentriggerType._onRefresh, 0);
        });
    }

    /////点击继续闯关天梯图 
    private void LadderStart_ClickStep_3(bool mValue)
    {
        // Closes the popup opened by e_ArriveLadderTarget: task 3 is saved as done so it won't
        // show again, and the time scale goes back to 1.
        ZModuleManager.GetLadderDataModule().SetLadderTask_isDone(3, true);
        Time.timeScale = 1;
    }
    #endregion

    #region 取消EMISSION
    private void e_PlayerEMISSION(object mValue)
    {

        // The start button is active only in Level mode and is switched off just below, so this
        // block runs at most once per open.
        if (Btn_InfiniteStart.activeSelf)
        {
            // Sends a start-level analytics event named "level" plus the level index.
            Umeng.GA.StartLevel("level" + ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.index);
            te_LevelTile = ViewTools.PlayTweenElement_Once(te_LevelTile, Group_AnchorTopLevel.transform, TweentriggerType._selected, 0);
            if (!ZModuleManager.GetGameDataModule().isRespawn)
            {
                // The crown timer starts only on a fresh run, not after a respawn.
                m_gameobjectDic["CrownView"].GetComponent<CrownView>().StartTimer();
            }
        }

        ViewTools.setGameObjectActive(Btn_InfiniteStart, false);

        AnchorTopRight.PlayForward();

        // Slides the skill introduction back out once the player launches.
        skillIntroduceTween.PlayReverse();
    }
    #endregion

    #region 天梯信息层级
    /// <summary>
    /// The prop item found by SetTutorialItemData for the current tutorial step.
    /// </summary>
    private Play_PropItem pointToItem;

    public void SetLadderInfoDepth(int mDepth)
    {
        // Sets the ladder panel's draw order against other panels.
        panel_LadderInfo.depth = mDepth;

    }

    #endregion

    #region 道具展示

    public void SetTutorialItemData()
    {
        for (int j = 0; j < PropList.Count; j++)
        {
            // Finds the prop whose parent object has the name given by the first tutorial step.
            if (PropList[j].transform.parent.name == ZTutorialManager.instance.GetTutorialItem.stepList[0].PointToObjName)
            {
                pointToItem = PropList[j];
                // If the player holds fewer than the tutorial needs, the difference is passed on:
                // holding 1 with 3 needed passes 2.
                int heldCount = ZModuleManager.GetPropsDataModule().GetPropCount(pointToItem.PType);
                if (heldCount < ZTutorialManager.instance.GetTutorialItem.itemCount)
                {
                    ZModuleManager.GetPropsDataModule().SetPropCount(pointToItem.PType, ZTutorialManager.instance.GetTutorialItem.itemCount - heldCount);
                }
                // Updates the count labels of every prop.
                OnRefreshCount(null);

                ZTutorialManager.instance.getTutorialView().showMask();
                // Shows the mask, then raises On_GuideProps, which OnPropsGuide uses to unlock
                // this prop type.
                EventDispatcher.Instance.InvokeTrigger(EventNameList.On_GuideProps, pointToItem.PType);
                // Only the first matching prop is used.
                break;
            }
        }
    }

    /// <summary>
    /// 初始化道具
    /// </summary>
    private void InitProps()
    {
        // With this launcher flag off, the props bar stays hidden and PropList is not filled.
        if (ZGameLauncher.instance.isOpenCustomspass)
        {
            if (ZModuleManager.GetGameController.m_mathchType == MatchType.Infinite) { SkillPropsObj.SetActive(false); }
            else { SkillPropsObj.SetActive(true); }

            // Every named object is scanned for a Play_PropItem; each one found is reset with
            // Init(false) on every open.
            foreach (var go in m_gameobjectDic.Values)
            {
                Play_PropItem propItem = go.GetComponent<Play_PropItem>();
                if (propItem != null)
                {
                    propItem.Init(false);
                    if (!PropList.Contains(propItem))
                        PropList.Add(propItem);
                }
            }
        }
        else
        {
            SkillPropsObj.SetActive(false);
        }
    }

    /// <summary>
    /// 道具事件
    /// </summary>
    /// <param name="mData"></param>
    private void OnPropEvents(object mData)
    {
        // A bool payload is the cannon flag and goes to every prop item.
        if (mData is bool)
        {//大炮标记
            foreach (Play_PropItem propItem in PropList)
            {
                propItem.OnPropEvent((bool)mData);
            }
        }

        if (mData is KeyValuePair<BuffBase, bool>)
        {//点击道具
            var buffKV = (KeyValuePair<BuffBase, bool>)mData;
            // The buff's type is mapped to a prop type, and only prop items of that type get the
            // used or cancelled state.
            PropsDataModule.PropType ptype = PropsDataModule.GetInstance.SwitchProp(buffKV.Key.buffType);
            foreach (Play_PropItem propItem in PropList)
            {
                if (propItem.PType == ptype)
                {
                    propItem.OnUsingEvent(buffKV.Value);
                }
            }
        }
    }

    /// <summary>
    /// 引导道具
    /// </summary>
    /// <param name="mData"></param>
    private void OnPropsGuide(object mData)
    {
        // Only a PropType payload is handled; the matching items are unlocked, and any other
        // payload type is ignored.
        if (mData is PropsDataModule.PropType)
        {//点击道具
                var ptype = (PropsDataModule.PropType)mData;
            foreach (Play_PropItem propItem in PropList)
            {
                if (propItem.PType == ptype)
                {
                    propItem.OnLockedEvent(false);
                }
            }
        }
    }

    /// <summary>
    /// 玩家死亡
    /// </summary>
    /// <param name="mData"></param>
    private void OnPlayerDeath(object mData)
    {
        // Death locks every prop item; OnPropsGuide unlocks them again one prop type at a time.
        foreach (Play_PropItem propItem in PropList)
        {
            propItem.OnLockedEvent(true);
        }
    }

    /// <summary>
    /// 更新道具数量
    /// </summary>
    /// <param name="mData"></param>
    private void OnRefreshCount(object mData)
    {
        foreach (Play_PropItem propItem in PropList)
        {
            propItem.OnRefreshCount();
        }
    }

    /// <summary>
    /// 刷新开始按钮状态
    /// </summary>
    /// <param name="mData"></param>
    private void OnRefreshStartIcon(object mData)
    {
        foreach (Play_PropItem propItem in PropList)
        {
            // The payload is unboxed to bool for each item.
            propItem.OnRefreshStartIcon((bool)mData);
        }
    }
    #endregion

    /// <summary>
    /// Index 0 shows the down prompt and any other index shows the up prompt; the game is paused
    /// until CloseCannonRotateGuide sets the time scale back to 1.
    /// </summary>
    public void OpenCannonRotateGuide(ZSBoomAbstract cannon, int index)
    {
        if (index == 0)
        {
            lblPromotDown.gameObject.SetActive(true);
            lblPromptUp.gameObject.SetActive(false);
        }
        else
        {
            lblPromotDown.gameObject.SetActive(false);
            lblPromptUp.gameObject.SetActive(true);
        }
        groupCannonRotateGuide.SetActive(true);
        Time.timeScale = 0.0f;
        Debug.Log("BBBBBBB" + index);
    }

    public void CloseCannonRotateGuide()
    {
        Time.timeScale = 1.0f;
        groupCannonRotateGuide.SetActive(false);
    }

    /// <summary>
    /// 显示加速星球
    /// </summary>
    /// <param name="mData"></param>
    private void On_Refresh_SpeedSlow(object mData)
    {
        // The payload is a bool that shows or hides the clock group.
        var show = (bool)mData;
        ViewTools.setGameObjectActive(Group_Clock, show);
    }
}
