/*
 * Runs the game's start menu: it finds its widgets by name, keeps the menu's panels up to date
 * from data modules and events, and starts a run when the player taps the main view. ViewInit must
 * run first, because it fills every widget field, wires every click handler and adds the event
 * listeners. ViewOpen and ViewClose then run each time the menu is shown or hidden. The tab
 * buttons, the drag handlers and the center-on-child grid all share viewState, the sub-view that
 * is centred now. A run starts through one path: the view closes, input listening is switched off,
 * and the delay coroutine opens the play view, runs the ladder tutorial steps if needed and ends
 * in LadderStartStep, which switches input back on. The chest column, the ladder, turntable, sale
 * and role-gift widgets, and the next-day button each refresh from their own dispatcher events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using KEngine;
using LocalModels.Bean;
using UnityEngine;

/// <summary>
/// The view system calls ViewInit, ViewOpen and ViewClose. The language system calls
/// OnLanguageChange. The event manager calls OperateEvent for the ids added in RegisterEvents.
/// </summary>
public class GameStartViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    private GameObject m_gameobject;
    /// <summary>
    /// Maps each GameObject name under the main UI root to its object. ViewInit fills it. Every
    /// indexer lookup by name throws KeyNotFoundException if the prefab lacks that name.
    /// </summary>
    private Dictionary<string, GameObject> m_gameobjectDic;
    /// <summary>
    /// The toggle, position-tween and scale-tween maps below are keyed by ViewState.ToString(), for
    /// example "StoreView", so they line up with the sub-view names that Enum.Parse reads back.
    /// </summary>
    private Dictionary<string, UIToggle> m_togDic = new Dictionary<string, UIToggle>();
    private Dictionary<string, TweenScale> m_tweenSDic = new Dictionary<string, TweenScale>();
    private Dictionary<string, TweenPosition> m_TweenPDic = new Dictionary<string, TweenPosition>();
    /// <summary>
    /// The grid children that were active when ViewInit ran, in hierarchy order. CenterOnHorizontal
    /// steps through this list by index to find the left or right neighbour of the current view.
    /// </summary>
    private List<Transform> m_enabledViewList = new List<Transform>();
    private Dictionary<ViewState, MainBtnStateInfo> mainBtnStateDic = new Dictionary<ViewState, MainBtnStateInfo>();
    /// <summary>
    /// The sub-view that is centred now. It is set by tab clicks, by OnCenterView and by
    /// On_SelectMainSubView, and it is read by the drag and centering code.
    /// </summary>
    private ViewState viewState;

    private LocalModels.LocalModelManager localModelM
    {
        get
        {
            return ZEntity<LocalModels.LocalModelManager>.GetEntity();
        }
    }

    /// <summary>
    /// Each of these accessors looks the module up again through the data system controller on
    /// every call, so nothing is cached here.
    /// </summary>
    public TurntableDataModule TurnDM
    {
        get
        {

            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<TurntableDataModule>(DataNames.TurntableDataModule);
        }
    }

    public HomepageGiftDataModule HomePageDM
    {
        get
        {

            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift);
        }
    }
    public GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    private BoxDataModule BoxDM
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule);
        }
    }

    //显示开始界面
    public static Transform m_MainScrollView;

    /// <summary>
    /// Each member name except Null must match the name of a sub-view GameObject in the grid.
    /// OnCenterView and CenterOnHorizontal turn object names back into values with Enum.Parse,
    /// which throws on any other name.
    /// </summary>
    public enum ViewState
    {
        Null = -1,
        MainView = 0,
        StoreView = 1,
        RoleView = 2,
        ThemeView = 3,
        OptionsView = 4,
    }

    private GameObject m_logo;
    private UISprite MainUISprite;
    /// <summary>
    /// Gates MainUISpriteClick. ViewOpen clears it, and EnableOpenAfterDelay sets it again one
    /// second later, so a run cannot start in the first second after the menu opens.
    /// ResActive_InitStar and RespawnGame set it directly.
    /// </summary>
    private bool m_isCanOpen;
    private NextDayButton m_nextDayButton;
    private UIButton UnlockButton;
    private UILabel CostNum;
    private GameObject HAND;
    private BoxCollider bgBoxCollider;

    /// <summary>
    /// Handler for the unlock button. When the role can be unlocked, it sends ChangeRole with the
    /// gift ID and then ChangeRoleCallback with the gift. OperateEvent handles the callback and
    /// hides the unlock button. When the role is locked, it shows prompt text 22 and replays its
    /// fade from the start. Both paths read gift, which the last RoleCoin or RoleLock event set.
    /// </summary>
    public void UnLockHandler()
    {
        if (m_roleLockType == RoleLockType.Role_CanUnlock)
        {
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData(ZEventTypeList.ChangeRole, gift.ID));
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData(ZEventTypeList.ChangeRoleCallback, gift));
        }
        if (m_roleLockType == RoleLockType.Role_Lock)
        {
            PomptLabel.text = ZLanguageManager.GetInfoByID(22);
            PomptLabel.gameObject.SetActive(true);
            PomptLabel.GetComponent<TweenAlpha>().ResetToBeginning();
            PomptLabel.GetComponent<TweenAlpha>().PlayForward();
        }
    }


    /// <summary>
    /// Run as a coroutine by ViewOpen. It re-arms m_isCanOpen after one second.
    /// </summary>
    private IEnumerator EnableOpenAfterDelay()
    {
        yield return new WaitForSeconds(1f);
        m_isCanOpen = true;
    }

    /// <summary>
    /// The gift row from the last role event in OperateEvent. UnLockHandler uses it for the role ID
    /// it sends.
    /// </summary>
    private LocalModels.Bean.Z_gift_Sheet1 gift;
    private UILabel starNum;
    private UILabel DiamondNum;
    private GameObject diamondIcon;
    private GameObject diamondAdd;
    private GameObject starObj;

    private GameObject unlockedBg;
    private GameObject lockedBg;

    private UISprite Role_RadPoint;
    private UILabel lbl_Main_Ladder_Rank_Text;

    private GameObject RATE;
    private GameObject Opition;
    private UILabel PomptLabel;
    /// <summary>
    /// Set only in OperateEvent. RoleCoin sets Role_Lock, RoleLock sets Role_CanUnlock, and
    /// ChangeRoleCallback sets Role_Unlocked. UnLockHandler acts only on the first two.
    /// </summary>
    private RoleLockType m_roleLockType;
    private UIButton VideoButton;
    private UILabel AddStarLabel;
    private UILabel m_unlockLebal;
    private UILabel m_HANDLabel;

    private UICenterOnChild centerOn_View;
    private UIScrollView scroll_main;

    public UIScrollView.Movement movement;
    /// <summary>
    /// Makes sure ViewOpen adds the two OnViewVideo listeners once, even though the view opens many
    /// times.
    /// </summary>
    private bool isAddViewVideo;
    private bool isInitAudio;

    /// <summary>
    /// Starts a run after the menu closes. It opens the play view first. For a Normal match with
    /// the ladder unlocked, no respawn, no start effect shown yet and the ladder allowed to open,
    /// it shows tutorial step 1 if that step is not done and waits the start-effect time. If step 1
    /// was pending, the coroutine stops there and the tutorial callbacks call LadderStartStep
    /// later. In every other case LadderStartStep runs here.
    /// </summary>
    public IEnumerator delay()
    {
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.PLAY_VIEW);

        float _startWait = GameDefine.Ladder_StartEffect_Time;
        //每日挑战开始新手引导
        if (ZModuleManager.GetGameController.m_mathchType == MatchType.Normal
            && GameDataModule.IsUnlockGameLadder()
            && ZModuleManager.GetGameDataModule().isRespawn == false
            && !ZModuleManager.GetLadderDataModule().LadderElement.IsShowStartUpEffect
            && ZModuleManager.GetGameDataModule().canOpenLadderUp)
        {


            bool isStep1Done = ZModuleManager.GetLadderDataModule().GetLadderTask_isDone(1);

            if (isStep1Done == false)
            {
                ViewTools.Ladder_TaskStep(ZLanguageManager.GetInfoByID(1175).Replace("\\n", "\n"), 1, 1f, (bool mValue) =>
                {
                    LadderStart_ClickStep_1(mValue);
                });

                // Freezes game time one second after the step-1 prompt appears.
                // LadderStart_ClickStep_1 sets it back to 1. Unity's WaitForSeconds uses scaled
                // time, so if the start-effect wait below has not finished by then, it only
                // continues after that callback.
                KEngine.KAsync.Start().WaitForSeconds(1f).Then(()=> { Time.timeScale = 0f; });
            }

            yield return new WaitForSeconds(_startWait);

            // Marks the start-up effect as shown before the branch. A later run then skips this
            // tutorial block even if the coroutine stopped after step 1.
            ZModuleManager.GetLadderDataModule().LadderElement.SetIsShowStartUpEffect();
            if (isStep1Done == false)
                yield break;
            else
                LadderStartStep();
        }
        else
        {
            LadderStartStep();
        }
    }

    /// <summary>
    /// Callback for the step-1 prompt. It saves step 1 as done, unfreezes time and sends the
    /// tutorial-step trigger. Then, after two seconds, it shows step 2 if that step is still
    /// pending. Otherwise it goes straight to LadderStartStep, so either branch ends there once.
    /// </summary>
    void LadderStart_ClickStep_1(bool mValue)
    {
        ZModuleManager.GetLadderDataModule().SetLadderTask_isDone(1, true);
        Time.timeScale = 1f;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_LadderTutorial_Step, 1);

        bool isStep2Done = ZModuleManager.GetLadderDataModule().GetLadderTask_isDone(2);
        if (isStep2Done == false)
        {
            KEngine.KAsync.Start().WaitForSeconds(2f).Then(() =>
            {
                ViewTools.Ladder_TaskStep(ZLanguageManager.GetInfoByID(1176).Replace("\\n", "\n"), 2, 0f, (bool mBool) =>
                {
                    LadderStart_ClickStep_2(mBool);
                });
            });
        }
        else
        {
            LadderStartStep();
        }
    }

    /// <summary>
    /// Callback for step 2. It unfreezes time, saves the step and finally starts the run through
    /// LadderStartStep.
    /// </summary>
    void LadderStart_ClickStep_2(bool mValue)
    {
        Time.timeScale = 1f;
        ZModuleManager.GetLadderDataModule().SetLadderTask_isDone(2, true);
        LadderStartStep();
    }

    /// <summary>
    /// Sends the STARUP buff event. After a very short KAsync wait, it turns player input listening
    /// back on; every start path turned it off before closing the menu. A Normal match then starts
    /// the emission state and sprint. Any other match type uses the props the player checked.
    /// </summary>
    void LadderStartStep()
    {
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData(ZEventTypeList.UserBuff, GameType.STARUP));
        KEngine.KAsync.Start().WaitForSeconds(0.001f).Then(() =>
        {

            ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetOpController.m_opListen.IsListen = true;
            //普通游戏暴发
            if (ZModuleManager.GetGameController.m_mathchType == MatchType.Normal)
            {
                ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData(ZEventTypeList.playerState, PlayerType.EMISSION));
                ZPlayerController.instance.PlayerSkillSprint();
            }
            else
            {
                CheckProps();
            }
        });
    }


    /// <summary>
    /// Walks every PropType value. A prop with a count of zero or less is unchecked first, so it
    /// cannot be used. Each prop that is still checked is used once, and the buff it maps to is
    /// registered.
    /// </summary>
    void CheckProps()
    {
        foreach (PropsDataModule.PropType _propType in Enum.GetValues(typeof(PropsDataModule.PropType)))
        {
            if (PropsDataModule.GetInstance.GetPropCount(_propType) <= 0)
            {
                PropsDataModule.GetInstance.CheckProp(_propType, false);
            }

            if (PropsDataModule.GetInstance.IsCheckProp(_propType))
            {
                PropsDataModule.GetInstance.UseProp(_propType);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, PropsDataModule.GetInstance.SwitchBuff(_propType));
            }
        }
    }


    /// <summary>
    /// Needs ViewInit to have run, because the static scroll view transform is null before then.
    /// The same holds for the getters below, which index m_gameobjectDic.
    /// </summary>
    public int GetPanelDepath_m_MainScrollView()
    {
        return m_MainScrollView.GetComponent<UIPanel>().depth;
    }

    public UIDragScrollView GetMainDragScollview()
    {
        return MainUISprite.GetComponent<UIDragScrollView>();
    }


    public GameObject GetChapterView()
    {
        return m_gameobjectDic["Panel_Chapter"];
    }

    public GameObject GetRoleView()
    {
        return m_gameobjectDic["RoleView"];
    }

    public GameObject GetThemeView()
    {
        return m_gameobjectDic["ThemeView"];
    }

    public GameObject GetShopView()
    {
        return m_gameobjectDic["StoreView"];
    }

    /// <summary>
    /// Returns the object named OptionsView, the sub-view that OnClick_Options pairs with the
    /// ranking view.
    /// </summary>
    public GameObject GetRankingView()
    {
        return m_gameobjectDic["OptionsView"];
    }
	//获取名字
    public string GetName()
    {
        return ViewNames.GAME_START_VIEW;
    }
	//界面删除
    public void ViewDestory()
    {

    }

    private UILabel lbl_Main_Ladder_Name;
    private UILabel lbl_Main_Ladder_Rank;
    private UILabel lbl_Main_Ladder_Time;

    private GameObject group_Main_Ladder_Normal;
    private GameObject group_Main_Ladder_NoWifi;
    private GameObject group_Main_Ladder_Result;
    private GameObject group_Main_Ladder_RedPoint;

    private UILabel pic_Main_Ladder_Icon;
    private UISprite pic_Main_Ladder_IconBG;
    private UISprite pic_Main_Ladder_Type;


    private UIButton Btn_InfiniteStart;

    private UIButton btn_Fatigue;
    private UILabel lbl_FatigueTime;
    private UILabel lblFatiguePoint;

	
    #region Init gui

    private Transform FunBtns;

    /// <summary>
    /// Builds the whole menu from ZGameLauncher.instance.mainUI. It resolves every named widget,
    /// fills the per-tab maps, wires click and toggle handlers, adds dispatcher listeners and seeds
    /// several panels by calling their handlers once with the current module data. Each name it
    /// looks up must exist in the collected dictionary, or this throws.
    /// </summary>
    public GameObject ViewInit()
    {
        m_gameobject = ZGameLauncher.instance.mainUI;
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        bgBoxCollider = m_gameobjectDic["WindowBackground"].GetComponent<BoxCollider>();
        MainUISprite = m_gameobjectDic["MainView"].GetComponent<UISprite>();
        VideoButton = m_gameobjectDic["VideoButton"].GetComponent<UIButton>();
        AddStarLabel = m_gameobjectDic["AddStarLabel"].GetComponent<UILabel>();
        unlockedBg = m_gameobjectDic["unlockedBg"];
        lockedBg = m_gameobjectDic["lockedBg"];
        m_logo = m_gameobjectDic["TITLE"];
        HAND = m_gameobjectDic["HAND"];
        RATE = m_gameobjectDic["RATE"];
        Opition = m_gameobjectDic["Opition"];
        PomptLabel = m_gameobjectDic["PomptLabel"].GetComponent<UILabel>();
        starNum = m_gameobjectDic["starNum"].GetComponent<UILabel>();
        starObj = m_gameobjectDic["star"];
        DiamondNum = m_gameobjectDic["DiamondNum"].GetComponent<UILabel>();
        diamondIcon = m_gameobjectDic["Diamond"];
        diamondAdd = m_gameobjectDic["DiamondAdd"];
        // Tapping the diamond icon or its plus sign turns on the store tab toggle (see
        // DiamondOnClick).
        UIEventListener.Get(diamondIcon).onClick = DiamondOnClick;
        UIEventListener.Get(diamondAdd).onClick = DiamondOnClick;

        Role_RadPoint = m_gameobjectDic["Role_RadPoint"].GetComponent<UISprite>();
        pic_Main_Ladder_Icon = m_gameobjectDic["pic_Main_Ladder_Icon"].GetComponent<UILabel>();
        pic_Main_Ladder_IconBG = m_gameobjectDic["pic_Main_Ladder_IconBG"].GetComponent<UISprite>();
        pic_Main_Ladder_Type = m_gameobjectDic["pic_Main_Ladder_Type"].GetComponent<UISprite>();
        lbl_Main_Ladder_Rank_Text = m_gameobjectDic["lbl_Main_Ladder_Rank_Text"].GetComponent<UILabel>();
        lbl_Main_Ladder_Name = m_gameobjectDic["lbl_Main_Ladder_Name"].GetComponent<UILabel>();
        lbl_Main_Ladder_Rank = m_gameobjectDic["lbl_Main_Ladder_Rank"].GetComponent<UILabel>();
        lbl_Main_Ladder_Time = m_gameobjectDic["lbl_Main_Ladder_Time"].GetComponent<UILabel>();

        group_Main_Ladder_Normal = m_gameobjectDic["group_Main_Ladder_Normal"];
        group_Main_Ladder_NoWifi = m_gameobjectDic["group_Main_Ladder_NoWifi"];
        group_Main_Ladder_Result = m_gameobjectDic["group_Main_Ladder_Result"];
        group_Main_Ladder_RedPoint = m_gameobjectDic["group_Main_Ladder_RedPoint"];

        btn_Fatigue = m_gameobjectDic["btn_Fatigue"].GetComponent<UIButton>();
        btn_Fatigue.onClick.Add(new EventDelegate(OnClick_Fatigue));

        m_MainScrollView = m_gameobjectDic["MainScrollView"].transform;


        //主界面Btn
        m_togDic[ViewState.MainView.ToString()] = m_gameobjectDic["btn_Main"].GetComponent<UIToggle>();
        m_togDic[ViewState.StoreView.ToString()] = m_gameobjectDic["btn_Store"].GetComponent<UIToggle>();
        m_togDic[ViewState.RoleView.ToString()] = m_gameobjectDic["btn_Role"].GetComponent<UIToggle>();
        m_togDic[ViewState.ThemeView.ToString()] = m_gameobjectDic["btn_Theme"].GetComponent<UIToggle>();
        m_togDic[ViewState.OptionsView.ToString()] = m_gameobjectDic["btn_Options"].GetComponent<UIToggle>();

        m_TweenPDic[ViewState.MainView.ToString()] = m_gameobjectDic["btn_Main"].GetComponent<TweenPosition>();
        m_TweenPDic[ViewState.StoreView.ToString()] = m_gameobjectDic["btn_Store"].GetComponent<TweenPosition>();
        m_TweenPDic[ViewState.RoleView.ToString()] = m_gameobjectDic["btn_Role"].GetComponent<TweenPosition>();
        m_TweenPDic[ViewState.ThemeView.ToString()] = m_gameobjectDic["btn_Theme"].GetComponent<TweenPosition>();
        m_TweenPDic[ViewState.OptionsView.ToString()] = m_gameobjectDic["btn_Options"].GetComponent<TweenPosition>();

        m_tweenSDic[ViewState.MainView.ToString()] = m_gameobjectDic["btn_Main"].GetComponent<TweenScale>();
        m_tweenSDic[ViewState.StoreView.ToString()] = m_gameobjectDic["btn_Store"].GetComponent<TweenScale>();
        m_tweenSDic[ViewState.RoleView.ToString()] = m_gameobjectDic["btn_Role"].GetComponent<TweenScale>();
        m_tweenSDic[ViewState.ThemeView.ToString()] = m_gameobjectDic["btn_Theme"].GetComponent<TweenScale>();
        m_tweenSDic[ViewState.OptionsView.ToString()] = m_gameobjectDic["btn_Options"].GetComponent<TweenScale>();
        m_gameobjectDic["btn_Main"].GetComponent<UIToggle>().onChange.Add(new EventDelegate(OnClick_Main));
        m_gameobjectDic["btn_Store"].GetComponent<UIToggle>().onChange.Add(new EventDelegate(OnClick_Store));
        m_gameobjectDic["btn_Role"].GetComponent<UIToggle>().onChange.Add(new EventDelegate(OnClick_Role));
        m_gameobjectDic["btn_Theme"].GetComponent<UIToggle>().onChange.Add(new EventDelegate(OnClick_Theme));
        m_gameobjectDic["btn_Options"].GetComponent<UIToggle>().onChange.Add(new EventDelegate(OnClick_Options));

        m_gameobjectDic["btn_Main"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Main_C));
        m_gameobjectDic["btn_Store"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Store_C));
        m_gameobjectDic["btn_Role"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Role_C));
        m_gameobjectDic["btn_Theme"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Theme_C));
        m_gameobjectDic["btn_Options"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Options_C));

        centerOn_View = m_gameobjectDic["MainGrid"].GetComponent<UICenterOnChild>();
        // OnCenterView runs whenever the center-on-child component settles on a child. This is how
        // a drag or a recenter keeps viewState and the tab toggles in step.
        centerOn_View.onCenter += OnCenterView;
        // Only children active at this moment are recorded. Views turned on later are not
        // reachable by horizontal swipes.
        for (int i = 0; i < centerOn_View.transform.childCount; i++)
        {
            var view = centerOn_View.transform.GetChild(i);
            if (view.gameObject.active)
            {
                m_enabledViewList.Add(view);
            }
        }
        scroll_main = m_gameobjectDic["MainScrollView"].GetComponent<UIScrollView>();
        UIEventListener.Get(MainUISprite.gameObject).onClick = MainUISpriteClick;
        UIEventListener.Get(HAND.gameObject).onClick = MainUISpriteClick;
        UIEventListener.Get(RATE.gameObject).onClick = RATESpriteClick;
        UIEventListener.Get(Opition.gameObject).onClick = OpitionSpriteClick;
        // The main sprite and the HAND pointer both start a run through MainUISpriteClick.
        ViewTools.subscribeButtonEvent(VideoButton.gameObject, new EventDelegate(VideoSpriteClick));

        m_nextDayButton = new NextDayButton()
        {
            m_button = m_gameobjectDic["NextDayButton"],
            m_roleIcon = m_gameobjectDic["NextDayIcon"],
            m_lockSprite = m_gameobjectDic["NextDaySprite"],
            m_text = m_gameobjectDic["NextDayLabel"],
        };

        CostNum = m_gameobjectDic["CostNum"].GetComponent<UILabel>();
        UnlockButton = m_gameobjectDic["UnlockButton"].GetComponent<UIButton>();
        ViewTools.subscribeButtonEvent(UnlockButton.gameObject, new EventDelegate(UnLockHandler));
        m_unlockLebal = m_gameobjectDic["UnlockLebal"].GetComponent<UILabel>();
        m_HANDLabel = m_gameobjectDic["HANDLabel"].GetComponent<UILabel>();
        PomptLabel.gameObject.SetActive(false);
        Panel_Box = m_gameobjectDic["Panel_Box"];
        //CreateBoxs
        boxColumnItems = new BoxColumnItem[boxCoulumnNums];
        // The columns are found by the names BoxItem1 to BoxItemN, where N is boxCoulumnNums (4).
        // That field is set by its initializer before ViewInit runs.
        for (int i = 0; i < boxCoulumnNums; i++)
        {
            boxColumnItems[i] = m_gameobjectDic["BoxItem" + (i + 1)].GetComponent<BoxColumnItem>();
            UIEventListener.Get(boxColumnItems[i].btn.gameObject).onClick = OnClickBoxColumn;
        }

        boxColumnDetail = m_gameobjectDic["BoxDetail"].GetComponent<BoxColumnDetail>();

        lbl_FatigueTime = m_gameobjectDic["lbl_FatigueTime"].GetComponent<UILabel>();
        lblFatiguePoint = m_gameobjectDic["FatigueNum"].GetComponent<UILabel>();

        // The close button and the background of the detail popup both just hide it.
        UIEventListener.Get(boxColumnDetail.CloseBoxDetailButton.gameObject).onClick = OnClickSprite_BoxDetailBGBtn;
        UIEventListener.Get(boxColumnDetail.Sprite_BoxDetailBGBtn.gameObject).onClick = OnClickSprite_BoxDetailBGBtn;
        UIEventListener.Get(boxColumnDetail.openRightNowBtn_will.gameObject).onClick = OnClickUnlockBox;
        UIEventListener.Get(boxColumnDetail.openRightNowBtn_self.gameObject).onClick = OnClickUnlockBoxRightNow;
        UIEventListener.Get(boxColumnDetail.videoBtn.gameObject).onClick = OnClickViewVideoHurryUpUnlockBox;
        // The two "open right now" buttons share one handler. It charges a prorated price for a
        // box that is unlocking and the full price otherwise.
        UIEventListener.Get(boxColumnDetail.openRightNowBtn_other.gameObject).onClick = OnClickUnlockBoxRightNow;


        UIEventListener.Get(m_gameobjectDic["group_Main_Ladder"]).onClick = OnClickSprite_Ladder;

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_Ladder_PerSecond, e_Ladder_PerSecond);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshLadderRanking, e_RefreshLadderRanking);
        // Each refresh handler is called once right after it is subscribed, so the labels show the
        // current ladder data before any event arrives.
        e_RefreshLadderRanking(ZModuleManager.GetLadderDataModule().listPlayer);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshLadderID, e_RefreshLadderID);
        e_RefreshLadderID(ZModuleManager.GetLadderDataModule().LadderElement);


        //BoxDataMdoule event
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.box_refreshTime, OnBoxRefreshTime);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.box_endTimer, OnBoxEndTimer);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_diamond, OnRefreshDiamond);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_SelectMainSubView, On_SelectMainSubView);

        //ScrollView 控制
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OP_Drag_Horizontal, e_OP_Drag_Horizontal);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OP_Drag_Start, e_OP_Drag_Start);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OP_Drag_End, e_OP_Drag_End);

        //Turntable Event
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Turntable_Miss_Left_Time, OnTurntable_Miss_Left_Time);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Turntable_Get_One, OnTurntable_Get_One);


        //Box 位置初始化
        box_Pos_Arr = new Transform[boxCoulumnNums];
        // One anchor transform per column. RefreshDetail moves the detail popup to the anchor of
        // the chosen column.
        for (int i = 0; i < boxCoulumnNums; i++)
        {
            box_Pos_Arr[i] = m_gameobjectDic["Box_Pos_" + (i + 1)].transform;
        }

        // Each MainBtnStateInfo holds the animator of a tab group. On_ShowView plays "on" or "off"
        // on it and tracks which one is selected.
        MainBtnStateInfo _MainView = new MainBtnStateInfo();
        _MainView.animator = m_gameobjectDic["Group_btn_Main"].GetComponent<Animator>();
        MainBtnStateInfo _RoleView = new MainBtnStateInfo();
        _RoleView.animator = m_gameobjectDic["Group_btn_Role"].GetComponent<Animator>();
        MainBtnStateInfo _StoreView = new MainBtnStateInfo();
        _StoreView.animator = m_gameobjectDic["Group_btn_Store"].GetComponent<Animator>();
        MainBtnStateInfo _OptionsView = new MainBtnStateInfo();
        _OptionsView.animator = m_gameobjectDic["Group_btn_Options"].GetComponent<Animator>();
        MainBtnStateInfo _ThemeView = new MainBtnStateInfo();
        _ThemeView.animator = m_gameobjectDic["Group_btn_Theme"].GetComponent<Animator>();

        mainBtnStateDic[ViewState.MainView] = _MainView;
        mainBtnStateDic[ViewState.RoleView] = _RoleView;
        mainBtnStateDic[ViewState.StoreView] = _StoreView;
        mainBtnStateDic[ViewState.OptionsView] = _OptionsView;
        mainBtnStateDic[ViewState.ThemeView] = _ThemeView;
        btn_Main = m_gameobjectDic["btn_Main"].transform;
        // SwitchSubView sends OnCenter_ViewState after a tab is centred. On_ShowView then plays
        // the tab animations and saves curViewState.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnCenter_ViewState, On_ShowView);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_diamond, RefreshDiamon);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshRolePiece, e_RefreshRolePiece);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleUnlock, e_RefreshRolePiece);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_LevelEnding, e_RefreshRolePiece);
        // Called with null because e_RefreshRolePiece ignores its argument and reads the role
        // module directly. The same handler serves three events.
        e_RefreshRolePiece(null);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshTime, OnRefreshTime);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_Refresh_LadderShowRewardI, e_Refresh_LadderShowRewardI);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_Refresh_LadderMainRedPoint, e_Refresh_LadderMainRedPoint);
        e_Refresh_LadderMainRedPoint(ZModuleManager.GetLadderDataModule().IsMainRedPoint);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnCloseBoxWindow, OnCloseBoxWindow);

        // btnFunDic covers only the four lockable tabs, not MainView. Code that checks
        // btnFunDic.ContainsKey treats the main view as always unlocked.
        MainBtnItem _RoleView_btn = m_gameobjectDic["_role"].GetComponent<MainBtnItem>();
        MainBtnItem _StoreView_btn = m_gameobjectDic["_store"].GetComponent<MainBtnItem>();
        MainBtnItem _ThemeView_btn = m_gameobjectDic["_theme"].GetComponent<MainBtnItem>();
        MainBtnItem _OptionsView_btn = m_gameobjectDic["_option"].GetComponent<MainBtnItem>();
        _roleBF = _RoleView_btn;
        _storeBF = _StoreView_btn;
        _themeBF = _ThemeView_btn;
        _optionBF = _OptionsView_btn;
        btnFunDic[ViewState.RoleView] = _RoleView_btn;
        btnFunDic[ViewState.StoreView] = _StoreView_btn;
        btnFunDic[ViewState.ThemeView] = _ThemeView_btn;
        btnFunDic[ViewState.OptionsView] = _OptionsView_btn;

        Group_Btn = m_gameobjectDic["BtnGroup"];
        AnchorTopRight = m_gameobjectDic["AnchorTopRight"];
        AnchorTopLeft = m_gameobjectDic["AnchorTopLeft"];
        group_Main_Ladder = m_gameobjectDic["group_Main_Ladder"];
        other_ladder = m_gameobjectDic["other_ladder"];
        FunBtns = m_gameobjectDic["FunBtns"].transform;

        //turntable group
        group_Main_Turntable = m_gameobjectDic["group_Main_Turntable"];
        group_Main_Turntable_Time_Countdown = m_gameobjectDic["group_Main_Turntable_Time_Countdown"].GetComponent<UILabel>();
        group_Main_Turntable_Remain = m_gameobjectDic["group_Main_Turntable_Remain"].GetComponent<UILabel>();
        UIEventListener.Get(group_Main_Turntable).onClick = OnClickTurntable;

        //Sale Group
        group_Main_Sale = m_gameobjectDic["group_Main_Sale"];
        group_Main_Sale_Time_Countdown = m_gameobjectDic["group_Main_Sale_Time_Countdown"].GetComponent<UILabel>();
        UIEventListener.Get(group_Main_Sale).onClick = OnClickgroup_Main_Sale;
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_HomepageGiftLimitTImer, On_HomepageGiftLimitTImer);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_ShopGiftLimitTImer, On_ShopGiftLimitTImer);

        //Role Group
        group_Main_Rolegift = m_gameobjectDic["group_Main_Rolegift"];
        group_Main_Rolegift.SetActive(true);
        group_Main_Rolegift_Timne_Countdown = m_gameobjectDic["group_Main_Rolegift_Time_Countdown"].GetComponent<UILabel>();
        UIEventListener.Get(group_Main_Rolegift).onClick = OnClickgroup_Main_Rolegift;
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RoleGiftTime, On_RoleGiftTimer);

        //关卡章节
        panel_chapter = m_gameobjectDic["Panel_Chapter"];
        chapter_leftBtn = m_gameobjectDic["Chapter_Button_Left"].GetComponent<UIButton>();
        chapter_rightBtn = m_gameobjectDic["Chapter_Button_Right"].GetComponent<UIButton>();

        Btn_InfiniteStart = m_gameobjectDic["Btn_InfiniteStart"].GetComponent<UIButton>();
        Btn_InfiniteStart.onClick.Add(new EventDelegate(OnClickInfiniteStart));

        UIEventListener.Get(chapter_leftBtn.gameObject).onClick = OnClickChapterLeftBtn;
        UIEventListener.Get(chapter_rightBtn.gameObject).onClick = OnClickChapterRightBtn;
        chapter_Desc = m_gameobjectDic["Chapter_Desc"].GetComponent<UILabel>();

        // The four chapter markers are named Chapter_Sign_P_1 to Chapter_Sign_P_4, and each has a
        // highlight child named with the suffix _1. On_ChangeChapter_ing shows and highlights
        // them.
        int signCount = 4;
        chapter_sign_ps = new GameObject[signCount];
        chapter_sign_ps_ch = new GameObject[signCount];

        for (int i = 0; i < signCount; i++)
        {
            chapter_sign_ps[i] = m_gameobjectDic["Chapter_Sign_P_" + (i + 1)];
            chapter_sign_ps_ch[i] = m_gameobjectDic["Chapter_Sign_P_" + (i + 1) + "_1"];
        }
        Sign_Points = m_gameobjectDic["Sign_Points"].GetComponent<UIGrid>();

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_EnterChapterLvl, OnEnterChapterLVL);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_ChangeChapterComplete, On_ChangeChapter_ing);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RefreshFatigueCoolDown, RefreshFatigueCoolDown);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_fatiguePoint, OnRefresh_fatiguePoint);
        // Seeds the fatigue label with the current points. Later updates come through
        // Refresh_fatiguePoint.
        OnRefresh_fatiguePoint(ZModuleManager.GetGameDataModule().FatiguePoint);

        return m_gameobject;
    }
    #endregion

    private GameObject AnchorTopRight;
    private GameObject AnchorTopLeft;

    /// <summary>
    /// Runs each time the menu is shown. It opens the level UI, marks the main UI state as 1, arms
    /// the one-second open delay and sets the next-day button. It refreshes stars, language labels,
    /// a pending role unlock, chest data, diamonds, the ladder group, the tab buttons and the menu
    /// panels. It then either enters chapter 1-1 directly or may jump to the ladder reward screen.
    /// </summary>
    public void ViewOpen()
    {
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.LvlUI);
        GetGameDataModule().MainUIState = 1;

        isViewBoxVideo = false;
        if (!isAddViewVideo)
        {
            isAddViewVideo = true;
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo_Box);
        }
        CheckViewVideo();

        // The coroutine starts before m_isCanOpen is cleared on the next line. If its first step
        // ran at once, it still only sets the flag after its one-second wait, so the later clear
        // does not undo it.
        ZCoroutineController.CoroutineInit(ZCoroutineType.GAMESTARTVIEWMODULE, EnableOpenAfterDelay());
        m_isCanOpen = false;
        // If the next-day reward has already been pulled, the button is hidden (NULL). Otherwise
        // it shows as unlocked if a new day has begun, or as locked with a countdown.
        if (!GetGameDataModule().PullNextDay)
        {
            GetGameDataModule().GetFirstLoginTime();
            if (GetGameDataModule().IsNextDay())
            {
                SwitchLockState(LockState.UNLOCK);
            }
            else
            {
                SwitchLockState(LockState.LOCK);
            }
        }
        else
        {
            SwitchLockState(LockState.NULL);
        }
        starNum.text = GetGameDataModule().StarCount.ToString();
        OnLanguageChange(ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage);

        // A value of -1 means no role is waiting. A pending role is unlocked only when this view
        // is open and the game controller has its select script, and only then is the ID reset to
        // -1. Otherwise it stays pending for a later open.
        int _readyUnlockId = GetGameDataModule().RoleReadyToUnlockID;
        if (_readyUnlockId != -1)
        {
            ZGameController _gameController = ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController;
            if (ZEntity<ZViewSystemManager>.GetEntity().IsOpened(ViewNames.GAME_START_VIEW)
                && _gameController != null
                && _gameController.selectScript != null)
            {
                _gameController.selectScript.SelectAndUnlcokRole(_readyUnlockId);
                GetGameDataModule().SetRoleReadyToUnlockID(-1);
            }
        }
        //初始化箱子数据
        GetGameDataModule().BoxDM.InitBoxData();

        BoxManager.Instance.Init();
		// The chest columns are built three frames later, after BoxManager.Init and the data
		// above.
		KEngine.KAsync.Start().WaitForFrames(3).Then(InitBoxCloumnState);
        // One frame after opening, every tab button's sprite width is set back to 110.
        KEngine.KAsync.Start().WaitForFrames(1).Then(() => 
            {
                m_gameobjectDic["btn_Main"].GetComponent<UISprite>().width = 110;
                m_gameobjectDic["btn_Store"].GetComponent<UISprite>().width = 110;
                m_gameobjectDic["btn_Role"].GetComponent<UISprite>().width = 110;
                m_gameobjectDic["btn_Theme"].GetComponent<UISprite>().width = 110;
                m_gameobjectDic["btn_Options"].GetComponent<UISprite>().width = 110;
            });

        RefreshDiamon(null);
        SwitchLadderGroup();
        RefreshBtnFuns();
        TurnDM.InitTurnMissLeftTime();
        InitMyMenu();
        HomePageDM.CheckHomepageGameTimes();

        // Banners are turned off while the menu is open. The hide is repeated five frames later in
        // case something else hid or showed it meanwhile. ViewClose sets isCanShowBanner back to
        // true.
        GameDataModule.isCanShowBanner = false;
        if (GameDataModule.IsShowRemoveAD())
        {
            IronSource.Agent.hideBanner();
        }
        KEngine.KAsync.Start().WaitForFrames(5).Then(() =>
        {
            if (!GameDataModule.isCanShowBanner)
            {
                if (GameDataModule.IsShowRemoveAD())
                {
                    IronSource.Agent.hideBanner();
                }
            }
        });

        //刷新章节
        if (!ZModuleManager.GetLevelDataModule().IsClearFirstLevel() && !ZEntity<ZViewSystemManager>.GetEntity().IsOpened(ViewNames.RESPAWN))
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, "1|1");
        }
        else
        {
            if (LocalTime.HaveLocal && GameDataModule.IsUnlockMainBtn(ViewState.ThemeView))
            {
                // After 0.1 s, a pending ladder reward (ShowRewardID not -1) replaces this menu
                // with the ladder UI, but only while this view is still open and neither the sale
                // view nor the ladder UI is open.
                KEngine.KAsync.Start().WaitForSeconds(.1f).Then(() =>
                {
                    if (ZModuleManager.GetLadderDataModule().ShowRewardID != -1
					    && ZEntity<ZViewSystemManager>.GetEntity().IsOpened(ViewNames.GAME_START_VIEW)           
                        && !ZEntity<ZViewSystemManager>.GetEntity().IsOpened(ViewNames.SaleViewModule)
                        && !ZEntity<ZViewSystemManager>.GetEntity().IsOpened(ViewNames.LadderUI)
                        )
                    {
                        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);
                        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.LadderUI);
                    }
                });
            }
        }
    }
    



    public void CanNextChapter()
    {
        if (
        (ZModuleManager.GetGameController.m_mathchType == MatchType.Level
        && ZModuleManager.GetLevelDataModule().IsUnLockLastLvl_CurChapter()
        && !ZModuleManager.GetLevelDataModule().IsHasNextLvl())
        )
        {
        }
    }

    bool isFirst = true;
    /// <summary>
    /// Sets up the menu panels for the current unlock state. The chest panel shows only when the
    /// box column is unlocked and a box can be got. The ladder group starts hidden. The turntable
    /// shows remaining spins out of 20, for example "15/20" after 5 spins. Sale and role-gift
    /// buttons follow the homepage gift module. The chapter panel and its arrows are refreshed, and
    /// the HAND pointer is hidden.
    /// </summary>
    void InitMyMenu()
    {
        bool showGroup = true;
        Group_Btn.SetActive(showGroup);
        Panel_Box.SetActive(GameDataModule.IsUnlockBoxColumn());
        AnchorTopRight.SetActive(showGroup);
        AnchorTopLeft.SetActive(showGroup);
        group_Main_Ladder.SetActive(false);

        bool show_turn = ZModuleManager.GetTurntableDataModule().IsAlreadyShowTurnTable();
        group_Main_Turntable.SetActive(show_turn);
        group_Main_Turntable_Remain.text = string.Format("{0}/{1}", (20 - TurnDM.TurnTimes), 20);


        group_Main_Sale.SetActive(HomePageDM.IsCanShowBtn());
        group_Main_Rolegift.SetActive(HomePageDM.IsCanShowRoleGift());


        if (!BoxDM.IsCanGetBox)
        {
            //箱子UI不显示
            Panel_Box.gameObject.SetActive(false);
        }
        panel_chapter.SetActive(true);
        chapter_Desc.text = ZLanguageManager.GetInfoByID(GetGameDataModule().LevelDM.GetChapterDataElement(GetGameDataModule().LevelDM.curChapter).data.name);
        On_ChangeChapter_ing(null);
        
        SetHandState(false);
    }

    /// <summary>
    /// Besides fading the HAND sprite, it turns the main sprite's collider on or off, so tapping
    /// the main view to start only works while the pointer is visible.
    /// </summary>
    private void SetHandState(bool visible)
    {
        if (visible)
        {
            HAND.GetComponent<UISprite>().alpha = 1;
        }
        else
        {

            HAND.GetComponent<UISprite>().alpha = 0;
        }
        MainUISprite.GetComponent<BoxCollider>().enabled = (visible);
    }

    /// <summary>
    /// Applies each lockable tab's unlock state. It then sets the drag limits for the main scroll:
    /// the maximum grows in three steps as Role and then Store unlock, and the minimum in three
    /// steps as Theme and then Options unlock. e_OP_Drag_Horizontal reads these limits.
    /// </summary>
    void RefreshBtnFuns()
    {
        foreach (KeyValuePair<ViewState, MainBtnItem> _item in btnFunDic)
        {
            bool _unlock = GameDataModule.IsUnlockMainBtn(_item.Key);
            _item.Value.SetUnlockState(_unlock);
        }

        //滑动边界
        if (!GameDataModule.IsUnlockMainBtn(ViewState.RoleView))
        {
            GameDefine.UI_mainScrollPositionX_Max = GameDefine.UI_mainScrollPositionX_Max_1;
        }
        else if (!GameDataModule.IsUnlockMainBtn(ViewState.StoreView))
        {
            GameDefine.UI_mainScrollPositionX_Max = GameDefine.UI_mainScrollPositionX_Max_2;
        }
        else
        {
            GameDefine.UI_mainScrollPositionX_Max = GameDefine.UI_mainScrollPositionX_Max_3;
        }

        
        if (!GameDataModule.IsUnlockMainBtn(ViewState.ThemeView))
        {
            GameDefine.UI_mainScrollPositionX_Min = GameDefine.UI_mainScrollPositionX_Min_1;
        }
        else if (!GameDataModule.IsUnlockMainBtn(ViewState.OptionsView))
        {
            GameDefine.UI_mainScrollPositionX_Min = GameDefine.UI_mainScrollPositionX_Min_2;
        }
        else
        {
            GameDefine.UI_mainScrollPositionX_Min = GameDefine.UI_mainScrollPositionX_Min_3;
        }

        // Centres the main view and plays its "on" animation directly. FunBtns stays hidden until
        // at least one tab is unlocked.
        On_SelectMainSubView(ViewState.MainView);
        mainBtnStateDic[ViewState.MainView].animator.Play("on");

        if (!GameDataModule.IsUnlockMainBtn_One())
        {
            FunBtns.gameObject.SetActive(false);
        }
        else
        {
            FunBtns.gameObject.SetActive(true);
        }
    }

    private GameObject panel_chapter;
    private UIButton chapter_leftBtn;
    private UIButton chapter_rightBtn;
    private GameObject[] chapter_sign_ps;
    private GameObject[] chapter_sign_ps_ch;
    private UIGrid Sign_Points;
    private UILabel chapter_Desc;
    /// <summary>
    /// Called when a chapter change completes and from InitMyMenu. The left and right arrows are
    /// enabled only when chapter curChapter-1 or curChapter+1 exists. Chapter numbers are 1-based:
    /// with 3 chapters and curChapter 2, markers 1 to 3 show and only marker 2's highlight is on.
    /// Sign_Points.Reposition closes the gaps left by hidden markers.
    /// </summary>
    private void On_ChangeChapter_ing(object obj)
    {
        RefreshChapter_Desc();
        int _preChapter = GetGameDataModule().LevelDM.curChapter - 1;
        int _nextChapter = GetGameDataModule().LevelDM.curChapter + 1;
        bool _hasPreChapter = GetGameDataModule().LevelDM.GetChapterDataElement(_preChapter) == null ? false : true;
        bool _hasNextChapter = GetGameDataModule().LevelDM.GetChapterDataElement(_nextChapter) == null ? false : true;
        chapter_leftBtn.isEnabled = _hasPreChapter;
        chapter_rightBtn.isEnabled = _hasNextChapter;

        int chapterNums = GetGameDataModule().LevelDM.chapterDic.Count;
        for (int i = 0; i < chapter_sign_ps.Length; i++)
        {
            chapter_sign_ps[i].SetActive(i < chapterNums);
            chapter_sign_ps_ch[i].SetActive(GetGameDataModule().LevelDM.curChapter == i + 1);
        }
        Sign_Points.Reposition();
    }

    private void RefreshChapter_Desc()
    {
        if (chapter_Desc != null)
        {
            chapter_Desc.text = ZLanguageManager.GetInfoByID(
            GetGameDataModule().LevelDM.GetChapterDataElement(GetGameDataModule().LevelDM.curChapter).data.name);
        }
    }

    /// <summary>
    /// Starts a level run. It shows the HAND pointer, hides the chapter panel and logs level-entry
    /// analytics. It asks for the level map to be built, closes the menu, starts the delay
    /// coroutine and allows fatigue to be spent.
    /// </summary>
    private void OnEnterChapterLVL(object obj)
    {
        SetHandState(true);
        panel_chapter.SetActive(false);
        UmengUtils.m_builder.SendMessageByID(GAEventType.Chapter_XXX_Play.Replace("XXX", ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.ID.ToString()));
        UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_jinru_cishu, ZModuleManager.GetLevelDataModule().CurrChapter_LevelID);
        UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_jinru_renshu, ZModuleManager.GetLevelDataModule().CurrChapter_LevelID);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_CreateLevelMap, null);
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);
        ZCoroutineController.CoroutineInit(ZCoroutineType.GAMESTARTVIEWMODULE, delay());
        ZModuleManager.GetGameController.GetOpController.canCostFatigue = true;
    }

    //每日挑战倒计时 文本  HH:MM:SS  或者  红点
    void OnRefreshTime(object mValue)
    {
        SwitchLadderGroup();
    }

    /// <summary>
    /// Hides the ladder red point whatever value the event carries. SwitchLadderGroup shows it
    /// again when a reward is pending.
    /// </summary>
    void e_Refresh_LadderMainRedPoint(object mValue)
    {
        group_Main_Ladder_RedPoint.SetActive(false);
    }

    void e_Refresh_LadderShowRewardI(object mValue)
    {
        SwitchLadderGroup();
    }

    /// <summary>
    /// Exactly one of the three ladder groups is visible. Without local time it is the offline
    /// group. With a pending reward (ShowRewardID not -1) it is the result group, plus the red
    /// point. Otherwise it is the countdown group.
    /// </summary>
    void SwitchLadderGroup()
    {
        if (!LocalTime.HaveLocal) //按钮组
        {
            group_Main_Ladder_Normal.SetActive(false);
            group_Main_Ladder_NoWifi.SetActive(true);
            group_Main_Ladder_Result.SetActive(false);
        }
        else if (ZModuleManager.GetLadderDataModule().ShowRewardID != -1) //显示结果组
        {
            group_Main_Ladder_Normal.SetActive(false);
            group_Main_Ladder_NoWifi.SetActive(false);
            group_Main_Ladder_Result.SetActive(true);
            group_Main_Ladder_RedPoint.SetActive(true);
        }
        else  //显示倒计时 组
        {
            group_Main_Ladder_Normal.SetActive(true);
            group_Main_Ladder_NoWifi.SetActive(false);
            group_Main_Ladder_Result.SetActive(false);
        }

    }


    void e_RefreshRolePiece(object mValue)
    {
        Role_RadPoint.gameObject.SetActive(ZModuleManager.GetRoleDataModule().HaveCanUnlock());
    }

    /// <summary>
    /// Only acts while a respawn is pending. It sets m_isCanOpen, so the one-second open delay does
    /// not block the restart, and reuses MainUISpriteClick, whose Level-mode guard lets a respawn
    /// through.
    /// </summary>
    public void RespawnGame()
    {
        if (GetGameDataModule().isRespawn == true)
        {
            m_isCanOpen = true;
            MainUISpriteClick(null);
            SetHandState(true);
            panel_chapter.SetActive(false);
            ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);
            ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetOpController.m_opListen.IsListen = false;
        }
    }

	//操作箱子
    #region 操作箱子loop
    bool isInitBoxComlun;
    /// <summary>
    /// Rebuilds every chest column from the box module's column data. It assumes that array has no
    /// more entries than boxColumnItems (4). Render textures are created once per column index and
    /// reused after that. The arrow prompt on existing boxes shows only when no box is unlocking or
    /// unlocked, though an unlocked box turns its own arrow back on.
    /// </summary>
    void InitBoxCloumnState()
    {
        isInitBoxComlun = true;
        boxDIs = GetGameDataModule().BoxDM.boxColumnDatas;
        SetBoxColumnDetailState(false);
        bool isUnlocking = !(BoxDM.GetUnlockingBoxDataInfo() == null);
        bool hasUnlockedBox = !(BoxDM.GetUnlocedBoxDataInfo() == null);
        for (int i = 0; i < boxDIs.Length; i++)
        {
            boxColumnItems[i].boxID = boxDIs[i].boxID;
            boxColumnItems[i].info.SetActive(boxDIs[i].isExist);
            boxColumnItems[i].btn.gameObject.SetActive(boxDIs[i].isExist);
            if (boxDIs[i].isExist)
            {
                boxColumnItems[i].arrowPrompt.SetActive(!isUnlocking && !hasUnlockedBox);

                Z_Box_Sheet1 element = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Box_Sheet1ModelInstance().GetElementById(boxDIs[i].boxID);

                if (!box_renderTexDic.ContainsKey(i))
                {
                    box_renderTexDic[i] = Camera_RenderTex.LoadRenderTex(boxColumnItems[i].info.transform);
                }
                box_renderTexDic[i].LoadBox(Camera_RenderTex.boxPath, element.icon);
                boxColumnItems[i].boxState.SetActive(true);
                boxColumnItems[i].iconTex.mainTexture = box_renderTexDic[i].RenderTex;

                if (boxDIs[i].unlockState == BoxDataInfo.BoxStateType.UnLocked)
                {
                    SetBoxColumnState(boxColumnItems[i], true, false, false);
                    box_renderTexDic[i].PlayAnim(BoxAnimType.Open3.ToString(), 1f);
                    boxColumnItems[i].arrowPrompt.SetActive(true);

                    SetBoxArrowState(boxColumnItems[i], false, true);
                }
                else if (boxDIs[i].unlockState == BoxDataInfo.BoxStateType.Unlocking)
                {
                    SetBoxColumnState(boxColumnItems[i], false, false, true);
                    boxColumnItems[i].CDLabel.text = string.Format("{0} {1}", element.time, ZLanguageManager.GetInfoByID(1006));
                    boxColumnItems[i].costLabel.text = element.openCost.ToString();
                    // rebuildWhenDone is false here. A box at 0 seconds that is still marked as
                    // unlocking would otherwise call RefreshBoxColumn, and so this method, again
                    // and again.
                    RefreshTime(boxDIs[i].leftTime,false);
                    box_renderTexDic[i].PlayAnim(BoxAnimType.Opening.ToString(), 1);

                    boxColumnItems[i].EffOpening.SetActive(true);
                }
                else
                {
                    // A box that just flew in from a result screen plays its Bron1 animation over
                    // flyBoxTime. PlayBornBox then clears isFlyBox and rebuilds, so that rebuild
                    // takes the idle branch.
                    if (isFlyBox)
                    {
                        if(curFlyBoxColumn!=null
                            && curFlyBoxColumn == boxColumnItems[i])
                        {
                            box_renderTexDic[i].PlayAnim(BoxAnimType.Bron1.ToString(),flyBoxTime);
                            ZCoroutineController.CoroutineInit(ZCoroutineType.Box_Flying, PlayBornBox(box_renderTexDic[i]));
                            boxColumnItems[i].arrowPrompt.SetActive(false);
                            SetBoxColumnState(boxColumnItems[i], false,false,false);
                        }
                        else
                        {
                            box_renderTexDic[i].PlayAnim(BoxAnimType.Ilde.ToString(), 1f);
                            SetBoxColumnState(boxColumnItems[i], false, true, false);
                        }
                    }
                    else
                    {
                        box_renderTexDic[i].PlayAnim(BoxAnimType.Ilde.ToString(), 1f);
                        SetBoxColumnState(boxColumnItems[i], false, true, false);
                    }
                    boxColumnItems[i].lockTimeLabel.text = string.Format("{0} {1}", element.time, ZLanguageManager.GetInfoByID(1006));
                    SetBoxArrowState(boxColumnItems[i], true, false);
                }
            }
            else
            {
                boxColumnItems[i].arrowPrompt.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Waits 1.3 s, which covers the 0.75 s flight. isFlyBox must be cleared before
    /// InitBoxCloumnState, or the rebuild would start the born animation and this coroutine again.
    /// </summary>
    IEnumerator PlayBornBox(Camera_RenderTex renderTex)
    {
        yield return new WaitForSeconds(1.3f);
        isFlyBox = false;
        renderTex.PlayAnim(BoxAnimType.Ilde.ToString(), 1f);
        InitBoxCloumnState();
    }
    void SetBoxArrowState(BoxColumnItem item, bool showLocked, bool showUnlocked)
    {
        item.arrowLabelLocked.SetActive(showLocked);
        item.arrowLabelUnlocked.SetActive(showUnlocked);
    }
    /// <summary>
    /// Shows one of the open, locked and timing sub-objects of a column. Callers pass at most one
    /// true; passing all false, as the born animation does, hides all three.
    /// </summary>
    void SetBoxColumnState(BoxColumnItem item, bool openState, bool lockState, bool timingState)
    {
        item.openObj.SetActive(openState);
        item.lockObj.SetActive(lockState);
        item.timingObj.SetActive(timingState);
    }
    #endregion
    /// <summary>
    /// Undoes ViewOpen. It closes the level UI, sets the main UI state to 0 and stops the
    /// coroutines started under GAMESTARTVIEWMODULE, which include the open delay and the next-day
    /// countdown. It resets the main tab's scale and its parent's position, allows banners again
    /// and puts every tab animator in "New State".
    /// </summary>
    public void ViewClose()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LvlUI);
        GetGameDataModule().MainUIState = 0;
        ZCoroutineController.RemoveCoroutine(ZCoroutineType.GAMESTARTVIEWMODULE);
        btn_Main.localScale = Vector3.one;
        btn_Main.transform.parent.localPosition = new Vector3(0,88.98438f,0);

        GameDataModule.isCanShowBanner = true;
        foreach (var item in mainBtnStateDic)
        {
            item.Value.animator.Play("New State");
        }
    }

    /// <summary>
    /// The free-stars button shows only when a rewarded ad is ready. A ready ad also clears
    /// alreadyViewVideo, so the button works again after each reward.
    /// </summary>
    void CheckViewVideo()
    {
        bool _isReady = IronSourceEvents.Instance.isReadyVideoAd();

        VideoButton.gameObject.SetActive(_isReady);
        AddStarLabel.text = "+" + 100;
        if (_isReady)
        {
            alreadyViewVideo = false;
        }
    }

    bool isViewBoxVideo;
    /// <summary>
    /// Handles OnViewVideo only for the chest speed-up video that Show_Box_Video started. On Reward
    /// it clears the flag, cuts the unlocking box's time by 3600 seconds and shows text 1126 if
    /// that finished the box, or 1125 if not.
    /// </summary>
    void OnViewVideo_Box(object mValue)
    {
        if (!isViewBoxVideo) { return; }
        if (mValue == null)
        {
            return;
        }
        VideoCallBack _type = (VideoCallBack)mValue;
        if (_type == VideoCallBack.Reward)
        {
            isViewBoxVideo = false;
            bool _Finished = BoxManager.Instance.CutTime(3600);
            UmengUtils.m_builder.SendMessageByID(GAEventType.VIDEO_BoxTime_complete);
            ViewTools.OpenBoxWindUI(ZLanguageManager.GetInfoByID(_Finished ? 1126 : 1125));
        }
    }

    bool alreadyViewVideo;
    void OnViewVideo(object mValue)
    {
        // Only the star video this menu started (VideoSpriteClick) pays the +100.
        if (isViewBoxVideo || !alreadyViewVideo) { return; }
        if (mValue == null)
        {
            return;
        }
        VideoCallBack _type = (VideoCallBack)mValue;
        if (_type == VideoCallBack.Reward)
        {
            DoVideoReward();
        }
    }

    /// <summary>
    /// Logs the watch and gives the star reward one second later through YieldDoVideoReward.
    /// </summary>
    void DoVideoReward()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.WATCHSETTLEVIDEO);
        KEngine.KAsync.Start().Coroutine(YieldDoVideoReward());
    }

    /// <summary>
    /// Re-checks ad readiness and then sends the current star count plus 100 as
    /// playGameUi_ChangeStarCount. OperateEvent turns that into StarPlayTween, and the label
    /// updates when the tween ends.
    /// </summary>
    IEnumerator YieldDoVideoReward()
    {
        yield return new WaitForSeconds(1f);
        CheckViewVideo();
        int _starCount = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).StarCount + 100;
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData(ZEventTypeList.playGameUi_ChangeStarCount, _starCount));
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        eventSystem.EventRegister(ZEventTypeList.ADSUCCESS, this);
        eventSystem.EventRegister(ZEventTypeList.ChangeRoleCallback, this);
        eventSystem.EventRegister(ZEventTypeList.RoleCoin, this);
        eventSystem.EventRegister(ZEventTypeList.RoleLock, this);
        eventSystem.EventRegister(ZEventTypeList.playGameUi_RefreshStarCount, this);
        eventSystem.EventRegister(ZEventTypeList.ResActive_InitStar, this);
        eventSystem.EventRegister(ZEventTypeList.LanguageChange, this);
        eventSystem.EventRegister(ZEventTypeList.playGameUi_ChangeStarCount, this);
    }

    private Transform btn_Main;
    /// <summary>
    /// Ignores every event until ViewInit has set m_gameobject. Role events cast their payload with
    /// "as", so a payload that is not a Z_gift_Sheet1 leaves gift null, and RoleCoin and RoleLock
    /// then throw when they read NeedStar.
    /// </summary>
    public void OperateEvent(ZEventData eventObject)
    {
        if (m_gameobject == null)
        {
            return;
        }

        switch (eventObject.m_eventId)
        {
            // The role change is confirmed. The role is now owned, so the background collider and
            // HAND come back and the unlock button is hidden, with its wobble stopped and its
            // rotation reset.
            case ZEventTypeList.ChangeRoleCallback:
                m_roleLockType = RoleLockType.Role_Unlocked;
                bgBoxCollider.enabled = true;
                HAND.SetActive(true);
                PomptLabel.gameObject.SetActive(false);
                UnlockButton.gameObject.SetActive(false);
                UnlockButton.GetComponent<TweenRotation>().enabled = false;
                UnlockButton.transform.localRotation = Quaternion.identity;
                gift = eventObject.m_eventObject as LocalModels.Bean.Z_gift_Sheet1;
                break;
            // RoleCoin means the role needs more stars. The unlock button shows the star cost on
            // the locked background, and UnLockHandler will only show a prompt.
            case ZEventTypeList.RoleCoin:
                m_roleLockType = RoleLockType.Role_Lock;
                UnlockButton.gameObject.SetActive(true);
                bgBoxCollider.enabled = false;
                HAND.SetActive(false);
                PomptLabel.gameObject.SetActive(false);
                gift = eventObject.m_eventObject as LocalModels.Bean.Z_gift_Sheet1;
                CostNum.text = gift.NeedStar.ToString();
                unlockedBg.SetActive(false);
                lockedBg.SetActive(true);
                break;
            // RoleLock means the role can be bought now. The unlock button shows the cost on the
            // unlocked background, and UnLockHandler will send ChangeRole.
            case ZEventTypeList.RoleLock:
                m_roleLockType = RoleLockType.Role_CanUnlock;
                UnlockButton.gameObject.SetActive(true);
                bgBoxCollider.enabled = false;
                HAND.SetActive(false);
                PomptLabel.gameObject.SetActive(false);
                gift = eventObject.m_eventObject as LocalModels.Bean.Z_gift_Sheet1;
                CostNum.text = gift.NeedStar.ToString();
                unlockedBg.SetActive(true);
                lockedBg.SetActive(false);
                break;
            case ZEventTypeList.ADSUCCESS:

                // After a successful ad, the next-day button is hidden, but only while the menu
                // object is active.
                if (m_gameobject.activeSelf)
                {
                    SwitchLockState(LockState.NULL);
                }
                break;
            case ZEventTypeList.playGameUi_RefreshStarCount:
                int _starCount = (int)eventObject.m_eventObject;
                if (starNum != null)
                {
                    starNum.text = _starCount.ToString();
                }
                break;
			
            // Starts a run through the main-sprite path and skips the one-second open delay.
            case ZEventTypeList.ResActive_InitStar:
                m_isCanOpen = true;
                MainUISpriteClick(null);
                break;
            case ZEventTypeList.LanguageChange:
                LanguageType _languageType = (LanguageType)eventObject.m_eventObject;
                OnLanguageChange(_languageType);
                break;
           
            case ZEventTypeList.playGameUi_ChangeStarCount:
                if (m_gameobject == null)
                {
                    return;
                }
                StarPlayTween((int)eventObject.m_eventObject);
                break;
            default:
                break;
        }
    }

    int starCount;
    /// <summary>
    /// Keeps the new count and replays the star's scale tween from the start. When the tween
    /// finishes, starTweenFinished sends RefreshStarCount with that count, which sets the label in
    /// OperateEvent.
    /// </summary>
    void StarPlayTween(int _starcount)
    {
        starCount = _starcount;
        TweenScale _tweenSclae = starObj.GetComponent<TweenScale>();
        _tweenSclae.ResetToBeginning();
        _tweenSclae.Play();
        _tweenSclae.AddOnFinished(starTweenFinished);
    }
    void starTweenFinished()
    {
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData(ZEventTypeList.playGameUi_RefreshStarCount, starCount));
    }
    void RefreshDiamon(object data)
    {
        DiamondNum.text = GetGameDataModule().GetDiamond().ToString();
    }

    #region 操作主按键 控制 Down
    /// <summary>
    /// Moves the main scroll view by hand from drag samples while the gate holds, in the way
    /// UIScrollView drags. Once the scroll passes the Min or Max limit set in RefreshBtnFuns,
    /// notDrag is set and the grid recenters. Further samples in that drag are then ignored until
    /// the next drag start.
    /// </summary>
    private void e_OP_Drag_Horizontal(object mObject)
    {
        if (cantDrag() == false && notDrag == false)
        {
            if (scroll_main.transform.localPosition.x < GameDefine.UI_mainScrollPositionX_Min)
            {
                notDrag = true;
                centerOn_View.Recenter();
                return;
            }
            if (scroll_main.transform.localPosition.x > GameDefine.UI_mainScrollPositionX_Max)
            {
                notDrag = true;
                centerOn_View.Recenter();
                return;
            }

            // Positions are scaled by 1/640. A sample at x 704 after a first sample at 640 gives
            // 1.1 - 1.0 = 0.1 since the origin, so with mLastPos at 0 the offset is 0.1 and
            // mLastPos becomes 0.1.
            var _dragPos = (Vector3)mObject;
            _dragPos /= 640f;

            // The first sample of a drag becomes the origin. _offset is the change since the previous
            // sample, measured from that origin.
            if (mDifference == Vector3.zero)
            {
                mDifference = _dragPos;
            }

            Vector3 _offset = (_dragPos - mDifference) - mLastPos;
            mLastPos = _dragPos - mDifference;

            if (_offset.x != 0 ||
            _offset.y != 0 ||
            _offset.z != 0 )
            {
                // The offset is projected onto the scroll view's local x axis, so only horizontal
                // motion is applied.
                _offset = scroll_main.transform.InverseTransformDirection(_offset);
                _offset.y = 0;
                _offset.z = 0;
                _offset = scroll_main.transform.TransformDirection(_offset);
            }

            if (scroll_main.dragEffect == UIScrollView.DragEffect.None)
            {
                mMomentum = Vector3.zero;
            }
            else
            {
                // Momentum moves two thirds of the way toward its old value plus the scaled
                // offset, which smooths sudden jumps.
                mMomentum = Vector3.Lerp(mMomentum, mMomentum + _offset * (0.01f * scroll_main.momentumAmount), 0.67f);
            }
            if (!scroll_main.iOSDragEmulation || scroll_main.dragEffect != UIScrollView.DragEffect.MomentumAndSpring)
            {
                scroll_main.MoveAbsolute(_offset);
            }
            else
            {
                // With iOS drag emulation and momentum-and-spring, a drag past the panel bounds by
                // more than one unit moves at half speed and halves momentum, which gives the
                // rubber-band feel.
                Vector3 _constraint = scroll_main.panel.CalculateConstrainOffset(scroll_main.bounds.min, scroll_main.bounds.max);
                if (_constraint.magnitude > 1f)
                {
                    scroll_main.MoveAbsolute(_offset * 0.5f);
                    mMomentum *= 0.5f;
                }
                else
                {
                    scroll_main.MoveAbsolute(_offset);
                }
            }
        }
    }

    /// <summary>
    /// Finds viewState's object in m_enabledViewList and centres its left neighbour (index - 1) or
    /// right neighbour (index + 1). At either end of the list it recenters instead. If the
    /// neighbour is a lockable tab that is still locked, it re-centres the current view, so a
    /// locked view cannot be swiped into.
    /// </summary>
    void CenterOnHorizontal(bool isLeft)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/caidan_swipe_09", 1.0f);
        for (int i = 0; i < m_enabledViewList.Count; i++)
        {
            var item = m_enabledViewList[i];
            if (item == m_gameobjectDic[viewState.ToString()].transform)
            {
                int desiredIndex = isLeft ? i - 1 : i + 1;
                if (desiredIndex >= 0 && desiredIndex < m_enabledViewList.Count)
                {
                    var name = m_enabledViewList[desiredIndex].name;
                    ViewState _state = (ViewState)Enum.Parse(typeof(ViewState), name);
                    if (btnFunDic.ContainsKey(_state) && !GameDataModule.IsUnlockMainBtn(_state))
                    {
                        centerOn_View.CenterOn(m_enabledViewList[i]);
                        return;
                    }
                    centerOn_View.CenterOn(m_enabledViewList[desiredIndex]);
                }
                else
                {
                    centerOn_View.Recenter();
                }

                return;
            }
        }
    }

    bool notDrag;
    /// <summary>
    /// Resets notDrag at every drag start, so a recenter at the edge only blocks the rest of that
    /// one drag. When dragging is allowed, it presses the scroll view and clears the origin, so the
    /// next sample becomes the new origin.
    /// </summary>
    void e_OP_Drag_Start(object mObject)
    {
        notDrag = false;
        if (cantDrag() == false)
        {
            scroll_main.Press(true);
            mDifference = Vector3.zero;
        }
    }

    /// <summary>
    /// A left swipe goes to the next view in the list and a right swipe to the previous one. No
    /// direction just recenters. The origin and last position are cleared either way.
    /// </summary>
    void e_OP_Drag_End(object mObject)
    {
        notDrag = false;
        if (cantDrag())
        {
            return;
        }
        if (viewState == ViewState.MainView)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Slide_Main);
        }
        else if (viewState == ViewState.RoleView)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Slide_Role);
        }
        DragDirection _direction = (DragDirection)mObject;

        if (_direction == DragDirection.Left)
        {
            CenterOnHorizontal(false);
        }
        else if (_direction == DragDirection.Right)
        {
            CenterOnHorizontal(true);
        }
        else if (_direction == DragDirection.None)
        {
            centerOn_View.Recenter();
        }

        mDifference = Vector3.zero;
        mLastPos = Vector3.zero;
    }

    /// <summary>
    /// Every drag handler checks this first. When it returns true, the drag handlers do nothing to
    /// the scroll view.
    /// </summary>
    bool cantDrag()
    {
        return true;
    }

    /// <summary>
    /// mDifference is the drag origin (zero means not set yet), mLastPos is the last position
    /// relative to it, and mMomentum is the smoothed motion.
    /// </summary>
    protected Vector3 mLastPos;
    Vector3 mDifference;
    protected Vector3 mMomentum = Vector3.zero;
    #endregion


    #region 操作主按键界面子集
    /// <summary>
    /// Called from RefreshBtnFuns and through On_SelectMainSubView. The payload must be a ViewState
    /// whose name is a key in m_gameobjectDic.
    /// </summary>
    void On_SelectMainSubView(object mObject)
    {
        viewState = (ViewState)mObject;
        centerOn_View.CenterOn(m_gameobjectDic[viewState.ToString()].transform);
    }

    void OnClick_Main_C()
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_button_2", 1.0f);
    }
    void OnClick_Store_C()
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_button_2", 1.0f);
    }
    void OnClick_Role_C()
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_button_2", 1.0f);
    }
    void OnClick_Theme_C()
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_button_2", 1.0f);
    }

    void OnClick_Options_C()
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_button_2", 1.0f);
    }

    /// <summary>
    /// Opens the fatigue dialog through the warning view module.
    /// </summary>
    void OnClick_Fatigue()
    {
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<WarningViewModule>("WarningViewModule").DoOpenFatigue();
    }

    /// <summary>
    /// onChange runs when the toggle turns off as well as on. The early return means only the
    /// toggle being turned on switches to the main view. The other tab handlers follow the same
    /// rule, and play "off" on their tab animator when turned off.
    /// </summary>
    void OnClick_Main()
    {
        if (!m_togDic[ViewState.MainView.ToString()].value)
        {
            return;
        }

        ZGameLauncher.instance.sunEffect.SetActive(true);
        viewState = ViewState.MainView;
        isFirst = true;
        SwitchSubView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Home);
    }

    void OnClick_Store()
    {
        //没有解锁
        if (!m_togDic[ViewState.StoreView.ToString()].value)
        {
            mainBtnStateDic[ViewState.StoreView].animator.Play("off");
            return;
        }

        ZGameLauncher.instance.sunEffect.SetActive(false);
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.ShopUI);
        viewState = ViewState.StoreView;
        SwitchSubView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Mall);
    }

    void OnClick_Role()
    {
        //没有解锁
        if (!m_togDic[ViewState.RoleView.ToString()].value)
        {
            mainBtnStateDic[ViewState.RoleView].animator.Play("off");
            return;
        }

        ZGameLauncher.instance.sunEffect.SetActive(false);
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.Role);
        // Raises the role panel depth before its items are laid out and the current role is
        // selected.
        ZGameLauncher.instance.rolePanelUI.depth = 5000;
        viewState = ViewState.RoleView;
        SwitchSubView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role);
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<RoleViewModule>(ViewNames.Role).DeployItemInfo();
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<RoleViewModule>(ViewNames.Role).OnSelectRole();
    }

    void OnClick_Theme()
    {
        //没有解锁
        if (!m_togDic[ViewState.ThemeView.ToString()].value)
        {
            mainBtnStateDic[ViewState.ThemeView].animator.Play("off");
            return;

        }
        ZGameLauncher.instance.sunEffect.SetActive(false);
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.ThemeUI);
        viewState = ViewState.ThemeView;
        SwitchSubView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Theme);
    }

    void OnClick_Options()
    {
        //没有解锁
        if (!m_togDic[ViewState.OptionsView.ToString()].value)
        {
            mainBtnStateDic[ViewState.OptionsView].animator.Play("off");
            return;

        }
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.m_RankingViewModule);
        viewState = ViewState.OptionsView;
        SwitchSubView();

        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Ranking);
    }

    /// <summary>
    /// The center-on-child callback. The centred object's name becomes viewState, and its tab
    /// toggle is turned on. That runs the tab's onChange handler, so a swipe and a tab tap end in
    /// the same code.
    /// </summary>
    void OnCenterView(GameObject mObject)
    {
        viewState = (ViewState)Enum.Parse(typeof(ViewState), mObject.name);
        m_togDic[viewState.ToString()].value = true;
    }

    /// <summary>
    /// Centres the object that matches viewState without animation (the false argument). It sends
    /// OnCenter_ViewState only if that tab's toggle is on.
    /// </summary>
    void SwitchSubView()
    {
        foreach (KeyValuePair<string, UIToggle> item in m_togDic)
        {
            if (item.Key == viewState.ToString())
            {
                if (m_gameobjectDic.ContainsKey(item.Key))
                {
                    centerOn_View.CenterOn(m_gameobjectDic[item.Key].transform, false);
                    //修复提前执行中心点移动层级，导致视角异常
                    if (item.Value.value)
                    {
                        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnCenter_ViewState, viewState);
                    }
                }
            }
        }
    }
    
    

    /// <summary>
    /// Saves the shown view in the game module and marks its tab selected. Every selected tab has
    /// its animator turned off and on to restart it. The shown tab then plays "on", and any other
    /// selected tab plays "off" and is cleared. For example, going from Store to Role plays "off"
    /// on Store and "on" on Role.
    /// </summary>
    void On_ShowView(object mObject)
    {
        ViewState _viewState = (ViewState)mObject;
        GetGameDataModule().curViewState = _viewState;

        if (mainBtnStateDic.ContainsKey(_viewState))
        {
            mainBtnStateDic[_viewState].isSelected = true;
        }
        
        foreach (KeyValuePair<ViewState, MainBtnStateInfo> _state in mainBtnStateDic)
        {
            if (_state.Value.isSelected)
            {
                _state.Value.animator.enabled = false;
                _state.Value.animator.enabled = true;
                if (_state.Key == _viewState)
                {
                    _state.Value.animator.Play("on");
                }
                else
                {
                    _state.Value.isSelected = false;
                    _state.Value.animator.Play("off");
                }
            }
        }
        if (_viewState == ViewState.StoreView)
        {
            ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<ShopViewModule>(ViewNames.ShopUI).RefreshMenu();
            // Opening the store counts as the click that clears its red point. Calling the timer
            // handler with 0 hides the dot at once.
            if (ShopDataModule.isShowRedPoint)
            {
                ShopDataModule.ClickStore();
                On_ShopGiftLimitTImer(0);
            }
        }
        if (_viewState == ViewState.OptionsView)
        {
            ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<RankingViewModule>("m_RankingViewModule").SmoothGrid();
        }

        // Refreshes the level UI menu for the main view only when isFirst is false.
        if (_viewState == ViewState.MainView && !isFirst)
        {
            ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<LevelViewModule>(ViewNames.LvlUI).RefreshMenu();
        }
    }
    #endregion
    #region 主界面关卡奖励详情Loop

    private class NextDayButton
    {
        public GameObject m_button;
        public GameObject m_roleIcon;
        public GameObject m_lockSprite;
        public GameObject m_text;
    }

    /// <summary>
    /// isSelected tracks which tab animator last played "on". On_ShowView clears it on the others
    /// when another tab is shown.
    /// </summary>
    public class MainBtnStateInfo
    {
        public bool isSelected;
        public Animator animator;
    }


    /// <summary>
    /// Next-day button states: LOCK shows a countdown, UNLOCK shows the claim label with a rotation
    /// tween, and NULL hides the button.
    /// </summary>
    private enum LockState
    {
        LOCK,
        UNLOCK,
        NULL
    }

    #endregion

    #region 操作箱子

    private BoxDataInfo[] boxDIs;
    private GameObject Panel_Box;
    private BoxColumnItem[] boxColumnItems;
    private int curBoxColumeIndex;
    private BoxColumnDetail boxColumnDetail;
    private bool isOpenBox;
    private Transform[] box_Pos_Arr;
    /// <summary>
    /// The number of chest columns, and the size of the column, anchor and render-texture arrays
    /// that ViewInit builds.
    /// </summary>
    private int boxCoulumnNums = 4;
    private Dictionary<int, Camera_RenderTex> box_renderTexDic = new Dictionary<int, Camera_RenderTex>();
    private BoxColumnItem curFlyBoxColumn;
    /// <summary>
    /// Set by SetBoxIconOnResult and cleared by PlayBornBox. While true, the column that is flying
    /// in plays its born animation instead of idle.
    /// </summary>
    private bool isFlyBox;
    private bool isOpenFly = true;
    private float flyBoxTime = 0.75f;

    /// <summary>
    /// Lends a column's icon texture to a result screen. It removes any iTween still on the icon,
    /// reparents it under the given parent at 800x800 with the given texture, and remembers the
    /// column, so FlyBoxToComlumn can fly it back.
    /// </summary>
    public void SetBoxIconOnResult(int index, Transform parent, Texture tex)
    {
        BoxColumnItem _item = LoadBoxColumnItem(index);
        iTween[] _tweens = _item.iconTex.transform.GetComponents<iTween>();
        for (int i = 0; i < _tweens.Length; i++)
        {
            UnityEngine.Object.Destroy(_tweens[i]);
        }
        _item.iconTex.transform.SetParent(parent);
        _item.iconTex.transform.localPosition = Vector3.zero;
        _item.iconTex.transform.localScale = Vector3.one;
        _item.iconTex.mainTexture = tex;
        _item.iconTex.width = 800;
        _item.iconTex.height = 800;
        curFlyBoxColumn = _item;
        isFlyBox = true;
    }

    BoxColumnItem LoadBoxColumnItem(int index)
    {
        return boxColumnItems[index];
    }

    public void FlyBoxToComlumn()
    {
        ZCoroutineController.CoroutineInit(ZCoroutineType.Box, FlyBoxComlumnProcess());
    }

    /// <summary>
    /// Waits one frame, then, if a flight is pending, unlocks and tweens in the chest panel on
    /// first use and reparents the icon back under its column. It shrinks the icon from its size to
    /// 400x400 and moves it to local (45, 135) over flyBoxTime. After 0.4 s it plays a landing
    /// sound picked by box ID 1, 2 or 3. With isOpenFly false it snaps to the end size and position
    /// instead.
    /// </summary>
    IEnumerator FlyBoxComlumnProcess()
    {
        yield return null;
        if (curFlyBoxColumn != null && isFlyBox)
        {
            if (!GameDataModule.IsUnlockBoxColumn())
            {
                GameDataModule.UnlockBoxColumn();
                Panel_Box.transform.localPosition = Panel_Box.GetComponent<TweenPosition>().from;
                Panel_Box.gameObject.SetActive(true);
                ViewTools.PlayTweenElement(null, Panel_Box.transform);
            }
            curFlyBoxColumn.iconTex.transform.SetParent(curFlyBoxColumn.icon.transform);
            if (isOpenFly)
            {
                ViewTools.ChangeWidget(curFlyBoxColumn.iconTex, new Vector2(curFlyBoxColumn.iconTex.width, curFlyBoxColumn.iconTex.height), new Vector2(400f, 400f), false, 0.5f, 0f);
                iTween.MoveTo(curFlyBoxColumn.iconTex.gameObject, iTween.Hash("position", new Vector3(45f, 135f, 0f), "islocal", true, "time", flyBoxTime, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.4f);
                if (curFlyBoxColumn.boxID == 1)
                {
                    ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/golden_chest_land_01_sound", 1.0f);
                }
                else if (curFlyBoxColumn.boxID == 2)
                {
                    ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/iron_chest_land_01_sound", 1.0f);
                }
                else if (curFlyBoxColumn.boxID == 3)
                {
                    ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/wooden_chest_land_01_sound", 1.0f);
                }
            }
            else
            {
                curFlyBoxColumn.iconTex.width = 400;
                curFlyBoxColumn.iconTex.height = 400;
                curFlyBoxColumn.iconTex.transform.localPosition = new Vector3(45f, 135f, 0f);
            }
        }
    }

    void RefreshBoxColumn()
    {
        InitBoxCloumnState();
    }

    /// <summary>
    /// Shows or hides the whole detail popup together with its arrow row, and mirrors the state
    /// into BoxDM.IsOpenedBoxDetial.
    /// </summary>
    void SetBoxColumnDetailState(bool state)
    {
        boxColumnDetail.gameObject.SetActive(state);
        boxColumnDetail.arrows[0].transform.parent.gameObject.SetActive(state);
        GetGameDataModule().BoxDM.IsOpenedBoxDetial = state;
    }

    /// <summary>
    /// Tapping the column whose detail is already open closes it. An empty column only logs. An
    /// unlocked box opens right away. A locked or unlocking box shows its detail. The clicked
    /// object is always one of the column buttons, because only they are wired to this handler in
    /// ViewInit.
    /// </summary>
    void OnClickBoxColumn(GameObject clickedBtn)
    {
        BoxColumnItem _item = boxColumnItems.FirstOrDefault(it => it.btn.gameObject == clickedBtn);
        int _index = boxColumnItems.ToList().IndexOf(_item);
        if (boxColumnDetail.gameObject.activeSelf && _index == curBoxColumeIndex)
        {
            SetBoxColumnDetailState(false);
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Box);
            return;
        }
        curBoxColumeIndex = _index;
        if (!boxDIs[curBoxColumeIndex].isExist)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_EmptyBox);
            return;
        }
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Box);
        if (boxDIs[curBoxColumeIndex].unlockState == BoxDataInfo.BoxStateType.UnLocked)
        {
            ShowOpenBox_OnClickOpen();
            return;
        }
        RefreshDetail();
    }

    /// <summary>
    /// Saves which box to show, opens the box in the column data and opens the open-box view, then
    /// rebuilds the columns so this one shows its new state.
    /// </summary>
    void ShowOpenBox_OnClickOpen()
    {
        BoxDM.showBoxID = boxDIs[curBoxColumeIndex].boxID;
        BoxDM.OpenBoxColumnData(curBoxColumeIndex);
        isOpenBox = true;
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.OPENBOX_VIEW);
        RefreshBoxColumn();
    }

    /// <summary>
    /// Fills the detail popup for curBoxColumeIndex. It moves the popup to the column's anchor,
    /// points the matching arrow at it, writes the reward summary, and then picks one of three
    /// sub-panels. An unlocking box shows the prorated cost and time left. A locked box shows
    /// "unlock" if nothing is unlocking, or "another box is unlocking" if one is.
    /// </summary>
    void RefreshDetail()
    {
        BoxColumnItem _item = boxColumnItems[curBoxColumeIndex];
        boxColumnDetail.arrows[0].transform.parent.gameObject.SetActive(true);
        for (int i = 0; i < boxColumnDetail.arrows.Length; i++)
        {
            boxColumnDetail.arrows[i].SetActive(i == curBoxColumeIndex);
        }
        boxColumnDetail.transform.position = box_Pos_Arr[curBoxColumeIndex].position;
        Z_Box_Sheet1 element = BoxDM.GetBoxElementByBoxID(_item.boxID, GetGameDataModule().roleLvl);
        boxColumnDetail.boxIcon.spriteName = element.icon;
        boxColumnDetail.titleLabel.text = ZLanguageManager.GetInfoByID(element.nameIndex);
        boxColumnDetail.boxCommonItems[0].nameLabel.text = ViewTools.GetAwardTypeName(AwardType.Star);
        boxColumnDetail.boxCommonItems[0].numLabel.text = string.Format("{0}+", element.starMin);
        boxColumnDetail.boxCommonItems[1].nameLabel.text = ViewTools.GetAwardTypeName(AwardType.Rolepiece);
        boxColumnDetail.boxCommonItems[1].numLabel.text = string.Format("{0}", element.totalNum);
        BoxFixedRewardInfo[] _fixedRewards = BoxDM.GetBoxFixedRewarInfo(element);
        if (_fixedRewards != null && _fixedRewards.Length > 0)
        {
            boxColumnDetail.SetCommonItem(_fixedRewards, _item.boxID);
            boxColumnDetail.point.SetActive(true);
        }
        else
        {
            boxColumnDetail.point.SetActive(false);
        }
        boxColumnDetail.costNum_self.text = element.openCost.ToString();
        boxColumnDetail.costNum_other.text = element.openCost.ToString();
        if (boxDIs[curBoxColumeIndex].unlockState == BoxDataInfo.BoxStateType.Unlocking)
        {
            SetBoxColumnDetailState(true, false, false);
            // The price falls in proportion to the time left. For example, openCost 30 for a
            // 3-hour box with 5400 s left gives ceil(30 × 5400 / 10800) = 15.
            int _openCost = Mathf.CeilToInt(element.openCost * (boxDIs[curBoxColumeIndex].leftTime / (element.time * 3600f)));
            boxColumnDetail.costNum_self.text = _openCost.ToString();
            boxColumnDetail.timeNumLeft_self.text = boxDIs[curBoxColumeIndex].leftTime.ToString();
            OnBoxRefreshTime(boxDIs[curBoxColumeIndex].leftTime);
        }
        else if (boxDIs[curBoxColumeIndex].unlockState == BoxDataInfo.BoxStateType.Locked)
        {
            int _unlockingIndex = GetGameDataModule().BoxDM.GetUnlockingBoxColumnIndex();
            if (_unlockingIndex == -1)
            {
                SetBoxColumnDetailState(false, true, false);
            }
            else
            {
                SetBoxColumnDetailState(false, false, true);
            }
            boxColumnDetail.timeNum_will.text = string.Format("{0} {1}", element.time, ZLanguageManager.GetInfoByID(1006));
        }
        if (box_renderTexDic.ContainsKey(curBoxColumeIndex) && box_renderTexDic[curBoxColumeIndex] != null)
        {
            boxColumnDetail.icon_tex.mainTexture = box_renderTexDic[curBoxColumeIndex].RenderTex;
        }
        SetBoxColumnDetailState(true);
    }

    /// <summary>
    /// This overload picks the sub-panel inside the popup. The one-argument overload shows or hides
    /// the popup itself.
    /// </summary>
    void SetBoxColumnDetailState(bool unlocking_self, bool unlock_will, bool unlocking_other)
    {
        boxColumnDetail.unlocking_self.gameObject.SetActive(unlocking_self);
        boxColumnDetail.unlock_will.gameObject.SetActive(unlock_will);
        boxColumnDetail.unlocking_ohter.gameObject.SetActive(unlocking_other);
    }

    void OnClickCloseBoxColumnDetail(GameObject obj)
    {
        SetBoxColumnDetailState(false);
    }

    void OnClickSprite_BoxDetailBGBtn(GameObject obj)
    {
        SetBoxColumnDetailState(false);
    }

    void DiamondOnClick(GameObject go)
    {
        m_gameobjectDic["btn_Store"].GetComponent<UIToggle>().value = true;
    }

    /// <summary>
    /// Starts the timed unlock of the selected box. The time left is the box's hours times 3600, so
    /// 3 hours gives 10800 s. It refreshes the columns and the popup and then sends box_startTimer,
    /// so the box module begins counting down.
    /// </summary>
    void OnClickUnlockBox(GameObject obj)
    {
        if (!boxDIs[curBoxColumeIndex].isExist)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_UnlockBox);
            return;
        }
        Z_Box_Sheet1 element = BoxDM.GetBoxElementByBoxID(boxDIs[curBoxColumeIndex].boxID, GetGameDataModule().roleLvl);
        boxDIs[curBoxColumeIndex].unlockState = BoxDataInfo.BoxStateType.Unlocking;
        boxDIs[curBoxColumeIndex].leftTime = (int)(element.time * 3600f);
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/unlock_box", 1.0f);
        RefreshBoxColumn();
        RefreshDetail();
        EventDispatcher.Instance.InvokeTrigger(EventNameList.box_startTimer, string.Empty);
    }

    /// <summary>
    /// Charges the prorated price if the box is unlocking, using the same formula as RefreshDetail,
    /// and the full openCost otherwise. With enough diamonds it deducts the price, marks the column
    /// unlocked and opens the box. Otherwise it shows prompt 1040 and nothing changes.
    /// </summary>
    void OnClickUnlockBoxRightNow(GameObject obj)
    {
        int _boxID = boxColumnItems[curBoxColumeIndex].boxID;
        Z_Box_Sheet1 element = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Box_Sheet1ModelInstance().GetElementById(_boxID);
        int _diamond = GetGameDataModule().GetDiamond();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_DiamondOpenBox);
        BoxDataInfo _info = GetGameDataModule().BoxDM.GetBoxDataInfo(curBoxColumeIndex);
        int _cost = _info.unlockState == BoxDataInfo.BoxStateType.Unlocking
            ? Mathf.CeilToInt(element.openCost * (_info.leftTime / (element.time * 3600f)))
            : element.openCost;
        if (_cost <= _diamond)
        {
            GetGameDataModule().ChangeDiamond(-_cost);
            GetGameDataModule().BoxDM.UnlockedBoxColumn(curBoxColumeIndex);
            UmengUtils.m_builder.SendMessageByID(GAEventType.Diamond_OpenBox, _boxID.ToString());
            ShowOpenBox_OnClickOpen();
        }
        else
        {
            ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(1040));
        }
    }

    void OnClickViewVideoHurryUpUnlockBox(GameObject obj)
    {
        Show_Box_Video();
    }

    /// <summary>
    /// Logs the tap first, then stops if the connection tip is shown. With a ready ad it sets
    /// isViewBoxVideo, so that OnViewVideo_Box rewards the result and OnViewVideo ignores it. With
    /// no ad ready it shows prompt 1002.
    /// </summary>
    void Show_Box_Video()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.VIDEO_BoxTime, boxColumnItems[curBoxColumeIndex].boxID.ToString());
        if (ViewTools.ShowConnectTips())
        {
            return;
        }
        bool _isReady = IronSourceEvents.Instance.isReadyVideoAd();
        if (_isReady)
        {
            isViewBoxVideo = true;
            IronSourceEvents.Instance.showVideoAD();
        }
        else
        {
            ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(1002));
        }
    }

    /// <summary>
    /// 刷新时间
    /// </summary>
    /// <param name="mValue"></param>
    void OnBoxRefreshTime(object mValue)
    {
        RefreshTime(mValue);
    }
    /// <summary>
    /// With rebuildWhenDone false a zero or negative time does not trigger a rebuild. InitBoxCloumnState
    /// passes false because RefreshBoxColumn calls InitBoxCloumnState again, so an unlocking box at
    /// 0 seconds would otherwise recurse without end.
    /// </summary>
    void RefreshTime(object mValue, bool rebuildWhenDone = true)
    {
        int timeLeft = (int)mValue;

        if (timeLeft <= 0 && rebuildWhenDone)
        {
            RefreshBoxColumn();

            return;
        }
        // TimeSpan formats up to a day as hh:mm:ss, so 3725 seconds shows as "01:02:05".
        string _timeText = new TimeSpan(0, 0, timeLeft).ToString();
        int _unlockingIndex = GetGameDataModule().BoxDM.GetUnlockingBoxColumnIndex();
        if (_unlockingIndex < 0)
        {
            return;
        }
        BoxDataInfo _info = GetGameDataModule().BoxDM.GetBoxDataInfo(_unlockingIndex);
        if (_info == null)
        {
            return;
        }
        boxColumnItems[_unlockingIndex].CDLabel.text = _timeText;
        //detail
        if (boxColumnDetail.gameObject.activeSelf && curBoxColumeIndex == GetGameDataModule().BoxDM.GetUnlockingBoxColumnIndex())
        {

            boxColumnDetail.timeNumLeft_self.text = _timeText;
            Z_Box_Sheet1 element = BoxDM.GetBoxElementByBoxID(_info.boxID, GetGameDataModule().roleLvl);
            int _openCost = (int)Math.Ceiling(element.openCost * ((float)_info.leftTime / (element.time * 3600)));
            boxColumnDetail.costNum_self.text = _openCost.ToString();
        }
    }

    void OnBoxEndTimer(object mValue)
    {
        RefreshBoxColumn();
    }

    void OnRefreshDiamond(object data)
    {
    }

    /// <summary>
    /// When the box window closes, the open-box view opens again if the selected column still holds
    /// an unlocked box.
    /// </summary>
    void OnCloseBoxWindow(object obj)
    {
        if (boxDIs[curBoxColumeIndex].isExist && boxDIs[curBoxColumeIndex].unlockState == BoxDataInfo.BoxStateType.UnLocked)
        {
            ShowOpenBox_OnClickOpen();
        }
    }
    #endregion

    #region 操作Turntable组
    private GameObject group_Main_Turntable;
    private UILabel group_Main_Turntable_Time_Countdown;
    private UILabel group_Main_Turntable_Remain;

    /// <summary>
    /// Used for the turntable fly-in. It refreshes the remaining "x/20" count and shows the group
    /// before handing it to the caller. StartFlyTurntableObj then reparents it under the main
    /// sprite and plays its tween.
    /// </summary>
    public GameObject GetTurntableObj()
    {
        group_Main_Turntable_Remain.text = string.Format("{0}/{1}", (20 - TurnDM.TurnTimes), 20);
        group_Main_Turntable.SetActive(true);

        return group_Main_Turntable;
    }

    public void StartFlyTurntableObj()
    {
        group_Main_Turntable.transform.SetParent(MainUISprite.transform);
        ViewTools.PlayTweenElement(null, group_Main_Turntable.transform);
    }

    void OnTurntable_Miss_Left_Time(object obj)
    {
        // Removing the first three characters of "hh:mm:ss" leaves "mm:ss", so 125 seconds shows
        // as "02:05".
        group_Main_Turntable_Time_Countdown.text = new TimeSpan(0, 0, TurnDM.left_turn_main_btn).ToString().Remove(0,3);
    }

    void OnTurntable_Get_One(object obj)
    {
        group_Main_Turntable_Remain.text = string.Format("{0}/{1}", (20 - TurnDM.TurnTimes), 20);
    }

    void OnClickTurntable(object obj)
    {
        var _isAlreadyShown = ZModuleManager.GetTurntableDataModule().IsAlreadyShowTurnTable();
        group_Main_Turntable.SetActive(_isAlreadyShown);
        ZEntity<ZViewSystemManager>.GetEntity().OpenView("m_TurntableViewModule");
    }

    #endregion

    #region 操作HomeGiftSale组
    private GameObject group_Main_Sale;
    private UILabel group_Main_Sale_Time_Countdown;
    private GameObject group_Main_Rolegift;
    private UILabel group_Main_Rolegift_Timne_Countdown;

    void OnClickgroup_Main_Sale(object obj)
    {
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.SaleViewModule);
    }

    void OnClickgroup_Main_Rolegift(object obj)
    {
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.RoleGiftViewModule);
    }

    /// <summary>
    /// The sale button hides when its timer reaches 0 or the module no longer allows it. The
    /// role-gift handler below works the same way.
    /// </summary>
    void On_HomepageGiftLimitTImer(object obj)
    {
        int _left = (int)obj;
        group_Main_Sale_Time_Countdown.text = new TimeSpan(0, 0, _left).ToString();
        group_Main_Sale.SetActive(_left != 0 && HomePageDM.IsCanShowBtn());
    }

    void On_RoleGiftTimer(object obj)
    {
        int _left = (int)obj;
        group_Main_Rolegift_Timne_Countdown.text = new TimeSpan(0, 0, _left).ToString();
        group_Main_Rolegift.SetActive(_left != 0 && HomePageDM.IsCanShowRoleGift());
    }

    /// <summary>
    /// The store tab's red point shows only while the shop flag is set, its gift timer is above 0
    /// and the store has not been clicked.
    /// </summary>
    void On_ShopGiftLimitTImer(object obj)
    {
        int _left = (int)obj;
        btnFunDic[ViewState.StoreView].redPoint.SetActive(ShopDataModule.isShowRedPoint && _left > 0 && !ShopDataModule.IsClickStore());
    }
    #endregion

    #region 操作LadderMain组
    GameObject group_Main_Ladder;
    /// <summary>
    /// Hides the ladder group and the other ladder object before a fly-in. StartFlyMain_Ladder
    /// reparents the group, tweens it in, turns its collider on and shows the other object again.
    /// </summary>
    public GameObject GetMain_Ladder()
    {
        group_Main_Ladder.SetActive(false);

        other_ladder.SetActive(false);
        return group_Main_Ladder;
    }
    GameObject other_ladder;
    public void StartFlyMain_Ladder()
    {
        group_Main_Ladder.transform.SetParent(MainUISprite.transform);
        ViewTools.PlayTweenElement(null, group_Main_Ladder.transform);
        group_Main_Ladder.GetComponent<BoxCollider>().enabled = true;

        other_ladder.SetActive(true);
    }

    #endregion

    #region 操作MainBtn组

    #region 11.16修改
    MainBtnItem _roleBF;
    MainBtnItem _storeBF;
    MainBtnItem _themeBF;
    MainBtnItem _optionBF;

    Dictionary<ViewState, MainBtnItem> btnFunDic = new Dictionary<ViewState, MainBtnItem>();
    GameObject Group_Btn;
    
    #endregion

    /// <summary>
    /// btnFunDic holds only the four lockable tabs, so passing MainView throws
    /// KeyNotFoundException.
    /// </summary>
    public GameObject GetFlyMainBtnObj(ViewState vs)
    {
        btnFunDic[vs].flyObj.SetActive(true);
        return btnFunDic[vs].flyObj;
    }

    /// <summary>
    /// Starts the unlock fly-in of a tab from local y 500 above the button group. OnFlyMainBtnEnd
    /// finishes it.
    /// </summary>
    public void StartFlyMainBtnObj(ViewState vs)
    {
        btnFunDic[vs].flyObj.transform.SetParent(Group_Btn.transform);
        btnFunDic[vs].flyObj.transform.localPosition = new Vector3(0, 500, 0);
        ZCoroutineController.CoroutineInit(ZCoroutineType.Box_Flying, OnFlyMainBtnEnd(vs));
    }

    /// <summary>
    /// Tweens the fly object into place. On the very first tab unlock it also slides FunBtns in
    /// from its tween start. After 0.7 s it saves the unlock, waits a frame, re-applies the unlock
    /// states and scroll limits, and waits another frame before hiding the fly object.
    /// </summary>
    IEnumerator OnFlyMainBtnEnd(ViewState vs)
    {
        btnFunDic[vs].te = ViewTools.PlayTweenElement(btnFunDic[vs].te, btnFunDic[vs].flyObj.transform);

        if (!GameDataModule.IsUnlockMainBtn_One())
        {
            var _tweenPos = FunBtns.GetComponent<TweenPosition>();
            FunBtns.transform.localPosition = _tweenPos.from;
            FunBtns.gameObject.SetActive(true);
            _tweenPos.ResetToBeginning();
            _tweenPos.Play(true);
        }

        yield return new WaitForSeconds(.7f);
        GameDataModule.UnlockMainBtn(vs);
        yield return null;
        RefreshBtnFuns();
        yield return null;
        btnFunDic[vs].flyObj.SetActive(false);
    }
    #endregion

    /// <summary>
    /// 主界面点击事件
    /// </summary>
    /// <param name="mObject"></param>
    private void MainUISpriteClick(object mObject)
    {
        if (ZModuleManager.GetGameController.m_mathchType == MatchType.Level && !GetGameDataModule().isRespawn)
        {
            return;
        }

        if (!m_isCanOpen)
        {
            return;
        }

        if (boxColumnDetail.gameObject.activeSelf)
        {
            return;
        }

        if (GetGameDataModule().ThemeDM.GetCurThemeData().tryTimes != 0)
        {
            GetGameDataModule().ThemeDM.GetCurThemeData().tryTimes = 0;
            GetGameDataModule().ThemeDM.SaveCurThemeData();
        }
        else if (!GetGameDataModule().ThemeDM.IsCanCurPlayTheme())
        {
            return;
        }
        // Input listening is turned off before the delay coroutine starts; LadderStartStep turns
        // it back on.
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);
        ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetOpController.m_opListen.IsListen = false;
        ZCoroutineController.CoroutineInit(ZCoroutineType.GAMESTARTVIEWMODULE, delay());

        // Theme-start analytics are skipped for respawns, so a restart is not counted as a new
        // game.
        if (!GetGameDataModule().isRespawn)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_gamestart, ((int)GetGameDataModule().ThemeDM.curThemeType).ToString());

            switch (GetGameDataModule().ThemeDM.curThemeType)
            {
                case ThemeType.Point:
                    UmengUtils.m_builder.SendMessageByID(GAEventType.theme_start_point);
                    break;
                case ThemeType.Point1:
                    UmengUtils.m_builder.SendMessageByID(GAEventType.theme_start_point1);
                    break;
            }
        }

        if (!FPS.isCompleted)
        {
            FPS.CreateFPS();
        }

    }

    /// <summary>
    /// The same start as MainUISpriteClick, but without its guards: no open delay, no detail check
    /// and no theme check.
    /// </summary>
    private void InfiniteStartGame()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);
        ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).
            GetGameController.GetOpController.m_opListen.IsListen = false;
        ZCoroutineController.CoroutineInit(ZCoroutineType.GAMESTARTVIEWMODULE, delay());

        if (!GetGameDataModule().isRespawn)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_gamestart, ((int)GetGameDataModule().ThemeDM.curThemeType).ToString());
            switch (GetGameDataModule().ThemeDM.curThemeType)
            {
                case ThemeType.Point:
                    UmengUtils.m_builder.SendMessageByID(GAEventType.theme_start_point);
                    break;
                case ThemeType.Point1:
                    UmengUtils.m_builder.SendMessageByID(GAEventType.theme_start_point1);
                    break;
            }
        }

        if (!FPS.isCompleted)
        {
            FPS.CreateFPS();
        }
    }

    /// <summary>
    /// 5star点击事件
    /// </summary>
    /// <param name="gameobject"></param>
    private void RATESpriteClick(GameObject gameobject)
    {
    }

    /// <summary>
    /// 设置点击事件
    /// </summary>
    /// <param name="gameobject"></param>
    private void OpitionSpriteClick(GameObject gameobject)
    {
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.SETTING);
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Option);
    }

    /// <summary>
    /// 观看视频点击事件
    /// </summary>
    private void VideoSpriteClick()
    {
        //筛选是否次数已经使用完
        if (alreadyViewVideo)
        {
            return;
        }
        bool _isReady = IronSourceEvents.Instance.isReadyVideoAd();
        if (_isReady)
        {
            alreadyViewVideo = true;
            IronSourceEvents.Instance.showVideoAD();
        }
    }

    private void OnClickNextDayButtonForLock(GameObject gameobject)
    {
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.ROLELOCK);
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
    }

    private void OnClickNextDayButtonForUnLock(GameObject gameobject)
    {
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.ROLELOCK);
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
    }

    /// <summary>
    /// The chapter arrows only send a step of -1 or +1. The chapter change itself happens
    /// elsewhere, and On_ChangeChapter_ing refreshes this panel when it completes.
    /// </summary>
    void OnClickChapterLeftBtn(object obj)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ChangeChapter, -1);
    }

    void OnClickChapterRightBtn(object obj)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ChangeChapter, 1);
    }
    /// <summary>
    /// 体力恢复时间
    /// </summary>
    /// <param name="mObject"></param>
    void RefreshFatigueCoolDown(object mObject)
    {
        int _secondsLeft = (int)mObject;
        // Only indexes 1 and 2 are used, so the label shows minutes within the hour and seconds.
        // 3725 seconds shows as "02:05". The label is blank when fatigue is full.
        var _timeText = string.Format("{1:d2}:{2:d2}", (_secondsLeft / 3600), (_secondsLeft % 3600 / 60), (_secondsLeft % 60));
        lbl_FatigueTime.text = ZModuleManager.GetGameDataModule().FatiguePoint >= GameDefine.MaxFatiguePoint ? string.Empty : _timeText;
    }

    /// <summary>
    /// 体力
    /// </summary>
    /// <param name="mData"></param>
    void OnRefresh_fatiguePoint(object mData)
    {
        int _fatiguePoint = (int)mData;
        // Shows "points/max" with the point count in one colour tag when above 0 and another at 0
        // or below. The slash and maximum always use the first tag.
        var _colorTag = _fatiguePoint > 0 ? "[ffffff]" : "[ff0000]";
        lblFatiguePoint.text = string.Format("{0}{1}[ffffff]/{2}", _colorTag, _fatiguePoint, GameDefine.MaxFatiguePoint);
    }
    void OnClickInfiniteStart()
    {
        InfiniteStartGame();
    }

    /// <summary>
    /// 设置下一天按钮状态
    /// </summary>
    /// <param name="lockState"></param>
    private void SwitchLockState(LockState lockState)
    {
        TweenRotation tweenRotation = m_nextDayButton.m_button.GetComponent<TweenRotation>();

        switch (lockState)
        {
            case LockState.LOCK:
                m_nextDayButton.m_button.SetActive(true);
                m_nextDayButton.m_lockSprite.SetActive(false);
                tweenRotation.ResetToBeginning();
                tweenRotation.transform.localRotation = Quaternion.identity;

                tweenRotation.enabled = false;
                RestText();
                UIEventListener.Get(m_nextDayButton.m_button).onClick = OnClickNextDayButtonForLock;
                ZCoroutineController.CoroutineInit(ZCoroutineType.GAMESTARTVIEWMODULE, Wait());
                break;
            case LockState.UNLOCK:
                m_nextDayButton.m_button.SetActive(true);
                m_nextDayButton.m_lockSprite.SetActive(false);
                tweenRotation.ResetToBeginning();
                tweenRotation.PlayForward();
                if (GetGameDataModule().NextDayGiftState == 0)
                {
                    GetGameDataModule().NextDayGiftState = 1;
                    UmengUtils.m_builder.SendMessageByID(GAEventType.NextDay_Gift_CanGet);
                }
                SetNextButtonLabel();

                UIEventListener.Get(m_nextDayButton.m_button).onClick = OnClickNextDayButtonForUnLock;
                break;
            case LockState.NULL:
                m_nextDayButton.m_button.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Polls every half second. It updates the countdown text and, once the time left reaches zero
    /// or goes below it, switches the button to UNLOCK. Otherwise it starts itself again under the
    /// same coroutine type, so ViewClose's RemoveCoroutine can stop it.
    /// </summary>
    private IEnumerator Wait()
    {
        yield return new WaitForSeconds(.5f);
        TimeSpan _timespan = RestText();
        if (_timespan <= TimeSpan.Zero)
        {
            _timespan = TimeSpan.Zero;
            SwitchLockState(LockState.UNLOCK);
        }
        else
        {
            ZCoroutineController.CoroutineInit(ZCoroutineType.GAMESTARTVIEWMODULE, Wait());
        }
    }

    /// <summary>
    /// Writes the time until the next day as hh:mm:ss from the span's Hours, Minutes and Seconds
    /// parts, and returns the span so Wait can check it.
    /// </summary>
    private TimeSpan RestText()
    {
        TimeSpan _timespan = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).GetNextDayTimeSpan();
        m_nextDayButton.m_text.GetComponent<UILabel>().text = _timespan.Hours.ToString("00") + ":" + _timespan.Minutes.ToString("00") + ":" + _timespan.Seconds.ToString("00");
        return _timespan;
    }

    /// <summary>
    /// 设置下一日奖励Label
    /// </summary>
    private void SetNextButtonLabel()
    {
        if (m_nextDayButton != null)
        {
            m_nextDayButton.m_text.GetComponent<UILabel>().text = ZLanguageManager.GetInfoByID(1);
        }
    }

    /// <summary>
    /// 设置解锁按钮Label
    /// </summary>
    private void SetUnlockLebal()
    {
        if (m_unlockLebal != null)
        {
            m_unlockLebal.text = ZLanguageManager.GetInfoByID(2);
        }
    }

    /// <summary>
    /// 设置引导Label
    /// </summary>
    private void SetHANDLabel()
    {
        if (m_HANDLabel != null)
        {
            m_HANDLabel.text = ZLanguageManager.GetInfoByID(17);
        }
    }

    /// <summary>
    /// 语言变化刷新方法
    /// </summary>
    /// <param name="languageType"></param>
    public void OnLanguageChange(LanguageType languageType)
    {
        SetNextButtonLabel();
        SetUnlockLebal();
        SetHANDLabel();
        if (isInitBoxComlun)
        {
            InitBoxCloumnState();
        }
        RefreshChapter_Desc();
    }

    public void SetActiveLogo(bool active)
    {
        if (m_logo != null)
        {
            m_logo.SetActive(active);
        }
    }

    /// <summary>
    /// 设置排行榜段位
    /// </summary>
    /// <param name="mValue"></param>
    void e_RefreshLadderRanking(object mValue)
    {
        pic_Main_Ladder_Type.spriteName = ViewTools.GetLadderTypeIcon(ZModuleManager.GetLadderDataModule().GetMyLadderType);

        lbl_Main_Ladder_Rank.text = ZModuleManager.GetLadderDataModule().GetMyRanking().ToString();
        lbl_Main_Ladder_Rank_Text.text = ViewTools.GetLadderThInfo(ZModuleManager.GetLadderDataModule().GetMyRanking());

    }


    /// <summary>
    /// The background and level text come from the module's current ladder element. The name comes
    /// from the passed element, whose ladderName must parse as an integer text ID, or Int32.Parse
    /// throws. A payload that is not a LadderDataElement leaves the cast null.
    /// </summary>
    void e_RefreshLadderID(object mValue)
    {


        //根据ID设置对应背景
        LadderDataElement _LadderDataElement = mValue as LadderDataElement;

        pic_Main_Ladder_IconBG.spriteName = ZModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
        pic_Main_Ladder_Icon.text = ZModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
        lbl_Main_Ladder_Name.text = ZLanguageManager.GetInfoByID(Int32.Parse(_LadderDataElement.LadderData.ladderName));
    }
    void e_Ladder_PerSecond(object mValue)
    {
        int _secondsLeft = (int)mValue;
        // Formats the ladder countdown as hh:mm:ss, so 3725 seconds shows as "01:02:05". Exactly 0
        // shows blank.
        var _timeText = string.Format("{0:d2}:{1:d2}:{2:d2}", (_secondsLeft / 3600), (_secondsLeft % 3600 / 60), (_secondsLeft % 60));
        lbl_Main_Ladder_Time.text = _secondsLeft == 0 ? string.Empty : _timeText;
    }
    /// <summary>
    /// With no connection the tip is shown and nothing else happens. With local time available the
    /// menu is swapped for the ladder UI.
    /// </summary>
    void OnClickSprite_Ladder(object mObject)
    {
        if (ViewTools.ShowConnectTips())
        {
            return;
        }
        if (LocalTime.HaveLocal)
        {
            ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);
            ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.LadderUI);
        }
    }

    public Vector3 GetLadderGroupPosition()
    {
        return group_Main_Ladder_Normal.transform.position;
    }
}
