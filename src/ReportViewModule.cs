/*
 * Runs the end-of-run report screen. ViewInit runs once: it binds named children of
 * ZGameLauncher.instance.scoreUI to fields, wires the click handlers and adds the listeners that
 * stay for the whole session. ViewOpen runs on each open: it fills in the score or level progress,
 * the ladder rank, the gift button state and the result visuals, then calls SwitchTips to choose
 * one offer. The offer can be a main-button unlock, the turntable, a star/diamond video or a paid
 * ad board. The chosen offer is kept in fields such as tipsType, vedioType, openViewFun,
 * isOpenTurntable and curADBoardIndex, so later clicks and event callbacks know what was shown.
 * Every navigation button goes through OnRestartGame, which returns to the start view and flies
 * any object that was lent to this screen back to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LocalModels.Bean;

public class ReportViewModule : IZViewInterface, ILanguage, ZEventExecute
{
	/// <summary>
	/// Root of the report UI, assigned in ViewInit. OperateEvent ignores events while this is still
	/// null.
	/// </summary>
	private GameObject m_gameobject;

	/// <summary>
	/// Maps child names to objects, built by ViewTools.collectAllGameObjects. Most lookups in
	/// ViewInit index it directly, so a missing name throws KeyNotFoundException. Only the optional
	/// group_Empty button, price and text keys are checked with ContainsKey first.
	/// </summary>
	private Dictionary<string, GameObject> m_gameobjectDic;

	/// <summary>
	/// The offer SwitchTips picked most recently. A step only overwrites it when that step
	/// succeeds, so it keeps its old value when nothing is picked. DoVideoReward and
	/// OnClick_RewarGold read it to decide reward and analytics.
	/// </summary>
	private ReportShowType tipsType = ReportShowType.NON;

	/// <summary>
	/// The reward kind rolled by DeployGoldViewVideo. It defaults to Gold, the first enum member,
	/// until a roll happens.
	/// </summary>
	private VedioRewardType vedioType;

	/// <summary>
	/// Set when a video starts, so repeat clicks in OnClick_RewarGold do nothing. It is cleared
	/// only when a Deploy*ViewVideo method runs again.
	/// </summary>
	private bool alreadyViewVideo;

	public GameObject Score;

	private GameObject newbest;

	public UILabel ScoreNumber;

	private UILabel BestNumber;

	private UISprite Restart;

	private GameObject btn_Home;

	private GameObject btn_Next;

	private GameObject m_effectStarUI;

	private UILabel m_bestLabel;

	private UILabel m_shareButtonLabel;

	private GameObject Effect_lihua;

	/// <summary>
	/// Gift buttons keyed by type, filled once in ViewInit. Dictionary.Add throws on a duplicate
	/// key, so ViewInit must run only once per instance. ButtonType.NULL has no entry and is
	/// handled by hiding all buttons.
	/// </summary>
	private Dictionary<ButtonType, Button> m_buttons = new Dictionary<ButtonType, Button>();

	private UILabel lbl_LadderRanking_Current_1;

	private UILabel lbl_LadderRanking_Next_1;

	private UILabel lbl_RemoveAds;

	private UILabel starNum;

	private UILabel diamonNum;

	private UIButton Btn_RemoveAds;

	private TweenPosition tweenPosStarReward;

	private UIButton Btn_RewarGold;

	private Transform star_reward_Target;

	private TweenScale star_Tween;

	private UILabel lbl_Christmas;

	private GameObject group_Christmas;

	private GameObject group_Daily;

	private GameObject group_Above;

	private GameObject group_Top;

	private UILabel lbl_content11;

	private UILabel lbl_contentnum11;

	private UILabel lbl_Num11;

	private UILabel lbl_content21;

	private UILabel lbl_contentnum21;

	private UILabel lbl_Num21;

	private UILabel lbl_AboveNum;

	private UILabel lbl_Top10;

	private UILabel lbl_Top10RankingIndex;

	private UILabel lbl_ProssText_ChapterName;

	private UILabel lbl_ProssText_LevelName;

	private UILabel lbl_ProssText_Pross;

	private TweenScale tweenPosDaily;

	private TweenScale tweenPosDaily_No;

	private UISprite pic_Background;

	private UIButton btn_ReceiveDaily;

	private GameObject group_lbl_Star;

	private string field_LoginType_no = "diban2";

	private string field_LoginType_ok = "button_yc";

	private string field_LoginType_Received = "diban3";

	private UISprite pic_Daily_Reward;

	private UISprite pic_Daily_Reward_NotDone;

	private UILabel lbl_RewarGold;

	private UISprite pic_RewarGold;

	private Transform Target_ShieldViewVideo;

	private GameObject group_ShieldViewVideo;

	private GameObject group_TipsRemoveAd;

	private GameObject group_Dailyno;

	private UITexture Score_Window_0;

	private GameObject Group_Short;

	private UILabel pic_Main_Ladder_Icon;

	private UISprite pic_Main_Ladder_IconBG;

	private GameObject UIEffect_jieshuan;

	private GameObject group_Ladder_Info_Current;

	private UILabel lbl_LadderRanking_Current;

	private UILabel lbl_LadderScore_Current;

	private UISprite pic_Ladder_Type_Current;

	private GameObject group_ShareDiamond;

	private GameObject group_Ladder_Info_Next;

	private UILabel lbl_LadderRanking_Next;

	private UILabel lbl_LadderScore_Next;

	private UISprite pic_Ladder_Type_Next;

	private GameObject Group_Ladder_Info;

	private TweenElement te_Ladder_Info;

	private Transform unlockedBtnParent;

	private GameObject group_Turntable;

	private UIButton group_Turntable_Btn;

	private GameObject group_FunctionUnlock;

	private UILabel group_FunctionUnlock_Text;

	private UIButton FunctionUnlockBtn;

	private UILabel max_ScoreNumber;

	private GameObject group_InfiniteMode;

	private GameObject group_LevelMode;

	/// <summary>
	/// World position of the last clicked ad-board button, set in SetBtnFun. OnGetStar and
	/// OnGetDiamon use it as the start of the fly effect.
	/// </summary>
	private Vector3 effStartPos;

	private Vector3 effEndPos;

	private UISprite pic_congratulations;

	private UISprite pic_TryAgain;

	/// <summary>
	/// Widgets of the box offer. Several click handlers check obj and btn active states to decide
	/// whether to show the unlock tip instead of navigating.
	/// </summary>
	private GroupBox groupBox = new GroupBox();

	/// <summary>
	/// Seven ad-board slots built in ViewInit. Slot i takes its price from ad-board sheet row i.
	/// </summary>
	private GroupPoint[] group_emptys;

	/// <summary>
	/// Start-view button that DeployMainBtnFun moved onto this screen, or Null. OnRestartGame reads
	/// it to choose what to fly back.
	/// </summary>
	private GameStartViewModule.ViewState openViewFun = GameStartViewModule.ViewState.Null;

	private bool isOpenGameLadder;

	/// <summary>
	/// Set when DeployTurntable lends the turntable object to this screen. OnRestartGame clears it
	/// after starting the fly-back.
	/// </summary>
	private bool isOpenTurntable;

	private UIGrid uigrid_Abowve;

	/// <summary>
	/// Index into the full ad-board sheet, not into the filtered list. OnRechargeSucess uses it to
	/// record which board was bought.
	/// </summary>
	private int curADBoardIndex;

	private bool isFlyFun;

	/// <summary>
	/// When true, ViewOpen skips SetData and LadderNext and shows newbest without fireworks.
	/// ViewOpen resets it to false every time, so a setting lasts for a single open.
	/// </summary>
	public static bool cantSaveData = false;

	private GameObject Group_Short_Btn;

	private GameObject Group_Short_Btn_Special;

	private GameObject btn_Home_Special;

	private GameObject ShareButton_Special;

	/// <summary>
	/// Ladder type, rank and score captured by LadderCurrent. LadderNext compares them with the
	/// live values.
	/// </summary>
	private LadderReportType ladderReportType;

	private int ladderMyRanking;

	private int ladderMyScore;

	/// <summary>
	/// Guards the OnViewVideo listener so it is added once per open and removed once in ViewClose.
	/// </summary>
	private bool isAddViewVideo;

	/// <summary>
	/// Looked up again from the data system on every read, like the other module properties below.
	/// </summary>
	private BoxDataModule BoxDM
	{
		get
		{
			return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule);
		}
	}

	public GameDataModule GetGameDataModule()
	{
		return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
	}

	public TurntableDataModule TurnDM
	{
		get
		{
			return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<TurntableDataModule>(DataNames.TurntableDataModule);
		}
	}

	public GameState GetGameState
	{
		get
		{
			return ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME);
		}
	}

	public ShopDataModule ShopDM
	{
		get
		{
			return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<ShopDataModule>(DataNames.ShopDataModule);
		}
	}

	/// <summary>
	/// Fetched again on every access. Indexes taken from it match those of the ad-board list read
	/// in ViewInit and DeployGroupEmpty.
	/// </summary>
	private IList<Z_ADBoard_sheet> list_ADBoard_sheet
	{
		get
		{
			return ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_ADBoard_sheetModelInstance().GetAllElements();
		}
	}

	/// <summary>
	/// Writes the run score and the stored best into their labels.
	/// </summary>
	private void SetData()
	{
		if (ZModuleManager.GetGameController.m_mathchType == MatchType.Infinite && GetGameDataModule().SaveHistoryScore())
		{
		}
		// The cast truncates AllCount, so 12.9 shows as "12".
		ScoreNumber.text = (int)GetGameDataModule().AllCount + string.Empty;
		BestNumber.text = GetGameDataModule().HistoryScore().ToString();
	}

	public void ViewDestory()
	{
	}

	public GameObject ViewInit()
	{
		// The view reuses an existing scene object instead of instantiating a prefab.
		m_gameobject = ZGameLauncher.instance.scoreUI;
		m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
		Score = m_gameobjectDic["Score"];
		newbest = m_gameobjectDic["newbest"];
		ScoreNumber = m_gameobjectDic["ScoreNumber"].GetComponent<UILabel>();
		pic_congratulations = m_gameobjectDic["pic_congratulations"].GetComponent<UISprite>();
		pic_TryAgain = m_gameobjectDic["pic_TryAgain"].GetComponent<UISprite>();
		BestNumber = m_gameobjectDic["BestNumber"].GetComponent<UILabel>();
		Restart = m_gameobjectDic["Restart"].GetComponent<UISprite>();
		btn_Home = m_gameobjectDic["btn_Home"];
		btn_Next = m_gameobjectDic["btn_Next"];
		// Home, Home_Special and FunctionUnlockBtn all route to OnClick_btn_Home.
		UIEventListener.Get(btn_Home.gameObject).onClick = OnClick_btn_Home;
		m_effectStarUI = m_gameobjectDic["Effect_star_ui"];
		m_bestLabel = m_gameobjectDic["Best"].GetComponent<UILabel>();
		m_shareButtonLabel = m_gameobjectDic["ShareButtonLabel"].GetComponent<UILabel>();
		group_Ladder_Info_Current = m_gameobjectDic["group_Ladder_Info_Current"];
		lbl_LadderRanking_Current_1 = m_gameobjectDic["lbl_LadderRanking_Current (1)"].GetComponent<UILabel>();
		lbl_LadderRanking_Next_1 = m_gameobjectDic["lbl_LadderRanking_Next (1)"].GetComponent<UILabel>();
		lbl_LadderRanking_Current = m_gameobjectDic["lbl_LadderRanking_Current"].GetComponent<UILabel>();
		lbl_LadderScore_Current = m_gameobjectDic["lbl_LadderScore_Current"].GetComponent<UILabel>();
		pic_Ladder_Type_Current = m_gameobjectDic["pic_Ladder_Type_Current"].GetComponent<UISprite>();
		group_Ladder_Info_Next = m_gameobjectDic["group_Ladder_Info_Next"];
		lbl_LadderRanking_Next = m_gameobjectDic["lbl_LadderRanking_Next"].GetComponent<UILabel>();
		lbl_LadderScore_Next = m_gameobjectDic["lbl_LadderScore_Next"].GetComponent<UILabel>();
		pic_Ladder_Type_Next = m_gameobjectDic["pic_Ladder_Type_Next"].GetComponent<UISprite>();
		Group_Ladder_Info = m_gameobjectDic["Group_Ladder_Info"];
		Score_Window_0 = m_gameobjectDic["Score_Window_0"].GetComponent<UITexture>();
		Group_Short = m_gameobjectDic["Group_Short"];
		group_ShareDiamond = m_gameobjectDic["group_ShareDiamond"];
		pic_Main_Ladder_Icon = m_gameobjectDic["BG_Ladder3"].GetComponent<UILabel>();
		pic_Main_Ladder_IconBG = m_gameobjectDic["BG_Ladder4"].GetComponent<UISprite>();
		max_ScoreNumber = m_gameobjectDic["max_ScoreNumber"].GetComponent<UILabel>();
		Effect_lihua = m_gameobjectDic["Effect_lihua"];
		// Each gift button is stored with its center, sprite and text children so SwitchButtonType
		// can animate it and set its label.
		m_buttons.Add(ButtonType.PACKAGE, new Button
		{
			m_button = m_gameobjectDic["Package"],
			m_center = m_gameobjectDic["PackageCenter"],
			m_sprite = m_gameobjectDic["PackageSprite"],
			m_text = m_gameobjectDic["PackageLabel"]
		});
		m_buttons.Add(ButtonType.ADDSTAR, new Button
		{
			m_button = m_gameobjectDic["AddStar"],
			m_center = m_gameobjectDic["AddStarCenter"],
			m_sprite = m_gameobjectDic["AddStarSprite"],
			m_text = m_gameobjectDic["AddStarLabel"]
		});
		m_buttons.Add(ButtonType.UNPACKAGE, new Button
		{
			m_button = m_gameobjectDic["UnPackage"],
			m_center = m_gameobjectDic["UnPackageCenter"],
			m_sprite = m_gameobjectDic["UnPackageSprite"],
			m_text = m_gameobjectDic["UnPackageLabel"]
		});
		m_buttons.Add(ButtonType.UNLOCK, new Button
		{
			m_button = m_gameobjectDic["Unlock"],
			m_center = m_gameobjectDic["UnlockCenter"],
			m_sprite = m_gameobjectDic["UnlockSprite"],
			m_text = m_gameobjectDic["UnlockLabel"]
		});
		UIEventListener.Get(m_gameobjectDic["btn_Next"]).onClick = onClickNext;
		UIEventListener.Get(Restart.gameObject).onClick = onClickRestart;
		UIEventListener.Get(m_gameobjectDic["Package"]).onClick = OnClickPackage;
		UIEventListener.Get(m_gameobjectDic["Unlock"]).onClick = OnClickUnLock;
		UIEventListener.Get(m_gameobjectDic["ShareButton"]).onClick = OnClickShare;
		// Btn_RewarGold and group_ShieldViewVideo both call OnClick_RewarGold. tipsType then
		// decides which analytics event is sent.
		Btn_RewarGold = m_gameobjectDic["Btn_RewarGold"].GetComponent<UIButton>();
		Btn_RewarGold.onClick.Add(new EventDelegate(OnClick_RewarGold));
		star_reward_Target = m_gameobjectDic["star_reward_Target"].transform;
		starNum = m_gameobjectDic["starNum"].GetComponent<UILabel>();
		diamonNum = m_gameobjectDic["diamonNum"].GetComponent<UILabel>();
		Target_ShieldViewVideo = m_gameobjectDic["Target_ShieldViewVideo"].transform;
		group_Dailyno = m_gameobjectDic["group_Dailyno"];
		group_TipsRemoveAd = m_gameobjectDic["group_TipsRemoveAd"];
		group_TipsRemoveAd.GetComponent<UIButton>().onClick.Add(new EventDelegate(onClickRemoveAds_NewGroup));
		group_ShieldViewVideo = m_gameobjectDic["group_ShieldViewVideo"];
		group_ShieldViewVideo.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_RewarGold));
		group_Christmas = m_gameobjectDic["group_Christmas"];
		group_Daily = m_gameobjectDic["group_Daily"];
		group_Above = m_gameobjectDic["group_Above"];
		group_Top = m_gameobjectDic["group_Top10"];
		uigrid_Abowve = m_gameobjectDic["UIGrid_Above"].GetComponent<UIGrid>();
		star_Tween = m_gameobjectDic["star_Tween"].GetComponent<TweenScale>();
		lbl_Christmas = m_gameobjectDic["lbl_Christmas"].GetComponent<UILabel>();
		lbl_content11 = m_gameobjectDic["content11"].GetComponent<UILabel>();
		lbl_contentnum11 = m_gameobjectDic["contentnum11"].GetComponent<UILabel>();
		lbl_Num11 = m_gameobjectDic["Num11"].GetComponent<UILabel>();
		lbl_content21 = m_gameobjectDic["content21"].GetComponent<UILabel>();
		lbl_contentnum21 = m_gameobjectDic["contentnum21"].GetComponent<UILabel>();
		lbl_Num21 = m_gameobjectDic["Num21"].GetComponent<UILabel>();
		lbl_AboveNum = m_gameobjectDic["lbl_AboveNum"].GetComponent<UILabel>();
		lbl_Top10 = m_gameobjectDic["lbl_Top10"].GetComponent<UILabel>();
		lbl_Top10RankingIndex = m_gameobjectDic["lbl_Top10RankingIndex"].GetComponent<UILabel>();
		lbl_RewarGold = m_gameobjectDic["lbl_RewarGold"].GetComponent<UILabel>();
		pic_RewarGold = m_gameobjectDic["pic_RewarGold"].GetComponent<UISprite>();
		lbl_ProssText_ChapterName = m_gameobjectDic["lbl_ProssText_ChapterName"].GetComponent<UILabel>();
		lbl_ProssText_LevelName = m_gameobjectDic["lbl_ProssText_LevelName"].GetComponent<UILabel>();
		lbl_ProssText_Pross = m_gameobjectDic["lbl_ProssText_Pross"].GetComponent<UILabel>();
		group_InfiniteMode = m_gameobjectDic["InfiniteMode"];
		group_LevelMode = m_gameobjectDic["LevelMode"];
		m_gameobjectDic["btn_lblAbove"].GetComponent<UIButton>().onClick.Add(new EventDelegate(onClickShowRanking));
		m_gameobjectDic["btn_lblTop10"].GetComponent<UIButton>().onClick.Add(new EventDelegate(onClickShowRanking));
		m_gameobjectDic["btn_Turntable"].GetComponent<UIButton>().onClick.Add(new EventDelegate(onClickTurntable));
		group_lbl_Star = m_gameobjectDic["lbl_Star"];
		tweenPosDaily = m_gameobjectDic["group_Daily"].GetComponent<TweenScale>();
		tweenPosDaily_No = m_gameobjectDic["group_Dailyno"].GetComponent<TweenScale>();
		pic_Background = m_gameobjectDic["Background11"].GetComponent<UISprite>();
		btn_ReceiveDaily = m_gameobjectDic["accomplished11"].GetComponent<UIButton>();
		pic_Daily_Reward = m_gameobjectDic["Group_Gold11"].GetComponent<UISprite>();
		pic_Daily_Reward_NotDone = m_gameobjectDic["Group_Gold21"].GetComponent<UISprite>();
		// Added once here and not removed in ViewClose, so the star label keeps updating while the
		// view is closed. The direct call right after sets the label to the current count at once.
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshStar, OnRefreshStar);
		OnRefreshStar(ZModuleManager.GetGameDataModule().StarCount);
		groupBox.obj = m_gameobjectDic["group_Box"];
		// Clicking the box area only navigates home when the unlock button is hidden; see
		// OnClickGroupBox.
		UIEventListener.Get(groupBox.obj).onClick = OnClickGroupBox;
		groupBox.btn = m_gameobjectDic["Button_UnlockBox"].GetComponent<UIButton>();
		groupBox.btn_label = m_gameobjectDic["Label_BoxBtn_Diamond"].GetComponent<UILabel>();
		// The unlock button and the tip's OK button share the same purchase handler.
		UIEventListener.Get(groupBox.btn.gameObject).onClick = OnClickUnLockBoxRightNow;
		groupBox.tips = m_gameobjectDic["Box_tips"];
		groupBox.okBtn = m_gameobjectDic["Button_UnlockBox_tips_ok"].GetComponent<UIButton>();
		groupBox.cancelBtn = m_gameobjectDic["Button_UnlockBox_tips_back"].GetComponent<UIButton>();
		UIEventListener.Get(groupBox.okBtn.gameObject).onClick = OnClickUnLockBoxRightNow;
		UIEventListener.Get(groupBox.cancelBtn.gameObject).onClick = OnClickCancelUnLockBoxRightNow;
		groupBox.btn_label_ok = m_gameobjectDic["Label_BoxBtn_ok"].GetComponent<UILabel>();
		groupBox.Box_Icon_Texture = m_gameobjectDic["Box_Icon_Texture"].GetComponent<UITexture>();
		groupBox.Label_BoxBtn = m_gameobjectDic["Label_BoxBtn (1)"].GetComponent<UILabel>();
		groupBox.Boxicon = m_gameobjectDic["Boxicon"].GetComponent<UISprite>();
		groupBox.group_Box_Pos_NotFull = m_gameobjectDic["group_Box_Pos_NotFull"].transform;
		groupBox.group_Box_Pos_Full = m_gameobjectDic["group_Box_Pos_Full"].transform;
		UIEventListener.Get(groupBox.Boxicon.gameObject).onClick = OnClickBoxIcon;
		UIEffect_jieshuan = m_gameobjectDic["UIEffect_jieshuan"];
		Btn_RemoveAds = m_gameobjectDic["Btn_RemoveAds"].GetComponent<UIButton>();
		UIEventListener.Get(Btn_RemoveAds.gameObject).onClick = OnClickRemoveAD;
		// These three listeners live for the whole session. The per-open ones are added in
		// ViewOpen and removed in ViewClose.
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.RemoveADSucess, OnRemoveADSucess);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_ShareSucc, e_ShareSucc);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_ShareSucc_Effect, e_ShareSucc_Effect);
		// Read once for the price labels. Slot i indexes row i, so a slot with a price label and
		// no matching row throws.
		IList<Z_ADBoard_sheet> adBoards = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_ADBoard_sheetModelInstance().GetAllElements();
		group_emptys = new GroupPoint[7];
		// Slot names are "group_Empty_1" to "group_Empty_7". The child keys for button, price and
		// prompt are optional per slot.
		for (int i = 0; i < 7; i++)
		{
			GroupPoint groupPoint = new GroupPoint();
			groupPoint.obj = m_gameobjectDic["group_Empty_" + (i + 1)];
			if (m_gameobjectDic.ContainsKey("group_Empty_" + (i + 1) + "_Btn_1"))
			{
				groupPoint.btn = m_gameobjectDic["group_Empty_" + (i + 1) + "_Btn_1"].GetComponent<UIButton>();
			}
			if (m_gameobjectDic.ContainsKey("group_Empty_" + (i + 1) + "_Btn_1_Price"))
			{
				groupPoint.pointLabel = m_gameobjectDic["group_Empty_" + (i + 1) + "_Btn_1_Price"].GetComponent<UILabel>();
				if (groupPoint.pointLabel != null)
				{
					// Price is resolved as sheet row, then shop config, then shop point, then a
					// localized price string. A null config or point leaves the label text as it
					// was.
					Z_Shop_Config shopConfigByID = ShopDM.GetShopConfigByID(adBoards[i].shopConfigID);
					if (shopConfigByID != null)
					{
						Z_Shop_Point shopPointByID = ShopDataModule.GetShopPointByID(shopConfigByID.pointID);
						if (shopPointByID != null)
						{
							groupPoint.pointLabel.text = ShopDataModule.GetPriceLanguage(shopPointByID.price);
						}
					}
				}
			}
			if (m_gameobjectDic.ContainsKey("group_Empty_" + (i + 1) + "_Text_4"))
			{
				groupPoint.promptLabel = m_gameobjectDic["group_Empty_" + (i + 1) + "_Text_4"].GetComponent<UILabel>();
			}
			if (groupPoint.btn != null)
			{
				// The slot index is boxed as the argument and handed to OnClickShopItem through
				// SetBtnFun.
				SetBtnFun(groupPoint.btn.gameObject, OnClickShopItem, i);
			}
			group_emptys[i] = groupPoint;
		}
		// Parent that start-view buttons are moved under by DeployMainBtnFun so they show on this
		// screen.
		unlockedBtnParent = m_gameobjectDic["something"].transform;
		group_Turntable = m_gameobjectDic["group_Turntable"];
		group_Turntable_Btn = m_gameobjectDic["group_Turntable_Btn"].GetComponent<UIButton>();
		UIEventListener.Get(group_Turntable_Btn.gameObject).onClick = OnClickgroup_Turntable_Btn;
		group_FunctionUnlock = m_gameobjectDic["group_FunctionUnlock"];
		group_FunctionUnlock_Text = m_gameobjectDic["group_FunctionUnlock_Text"].GetComponent<UILabel>();
		// Added once here. OnTurntable_Miss_Left_Time re-runs SwitchTips when the turntable
		// countdown hits zero.
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.Turntable_Miss_Left_Time, OnTurntable_Miss_Left_Time);
		Group_Short_Btn_Special = m_gameobjectDic["Group_Short_Btn_Special"];
		Group_Short_Btn = m_gameobjectDic["Group_Short_Btn"];
		btn_Home_Special = m_gameobjectDic["btn_Home_Special"];
		ShareButton_Special = m_gameobjectDic["ShareButton_Special"];
		UIEventListener.Get(ShareButton_Special).onClick = OnClickShare;
		UIEventListener.Get(btn_Home_Special).onClick = OnClick_btn_Home;
		FunctionUnlockBtn = m_gameobjectDic["FunctionUnlockBtn"].GetComponent<UIButton>();
		UIEventListener.Get(FunctionUnlockBtn.gameObject).onClick = OnClick_btn_Home;
		return m_gameobject;
	}

	public void ViewOpen()
	{
		// Added on each open and removed in ViewClose.
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.RechargeSucess, OnRechargeSucess);
		group_InfiniteMode.SetActive(ZModuleManager.GetGameController.m_mathchType == MatchType.Infinite);
		group_LevelMode.SetActive(ZModuleManager.GetGameController.m_mathchType == MatchType.Level);
		if (ZModuleManager.GetGameController.m_mathchType == MatchType.Infinite)
		{
			// Infinite mode submits this run as a max-score candidate. This must happen before
			// GetMaxScore and isMaxScore are read further down.
			GetGameDataModule().SetMaxScore((int)GetGameDataModule().AllCount);
		}
		else
		{
			lbl_ProssText_ChapterName.text = ZLanguageManager.GetInfoByID(ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().GetLevelName());
			lbl_ProssText_LevelName.text = ZLanguageManager.GetInfoByID(1123).Replace("XXXX", ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.index+"");
			// Progress is the player's height divided by the level length: 45 of 60 meters gives
			// 0.75. An ending forces 1, and larger values are clamped to 1.
			float progress = ZModuleManager.GetGameDataModule().playerPosition_Y / ZSceneController.instance.levelMeters;
			if (GetGameState.GetGameController.m_gameType == GameType.ENDING)
			{
				progress = 1f;
				Umeng.GA.FinishLevel("level" + ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.index);
			}
			if (progress > 1f)
			{
				progress = 1f;
			}
			// Rounded to two decimals and then scaled, so 0.756 becomes 0.76 and shows as "76%".
			lbl_ProssText_Pross.text = $"{(float)(Math.Round(progress, 2) * 100.0)}%";
		}
		GetGameDataModule().tempBoardCount++;
		group_ShareDiamond.SetActive(ZModuleManager.GetGameDataModule().CanShareReward());
		ChangeShortView();
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshStar_Get, OnGetStar);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshDiamon_Get, OnGetDiamon);
		// The ad request is put off by one frame so it runs after the view has finished opening.
		KEngine.KAsync.Start().WaitForFrames(1).Then(delegate
		{
			ZModuleManager.GetGameDataModule().ShowAd();
		});
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_diamond, RefreshDiamon);
		// With no stored max score the label is blanked instead of showing a zero.
		if (ZModuleManager.GetGameDataModule().GetMaxScore() > 0)
		{
			max_ScoreNumber.text = $"{ZLanguageManager.GetInfoByID(1033)}{ZModuleManager.GetGameDataModule().GetMaxScore()}";
		}
		else
		{
			max_ScoreNumber.text = string.Empty;
		}
		// Takes the ladder snapshot first. LadderNext, which only runs when cantSaveData is false,
		// compares against it to choose the rank animation.
		LadderCurrent();
		if (ZModuleManager.GetGameController.m_mathchType == MatchType.Infinite)
		{
			// The flag is cleared here, so the new-best sound and fireworks play once per record.
			if (ZModuleManager.GetGameDataModule().isMaxScore)
			{
				ZModuleManager.GetGameDataModule().isMaxScore = false;
				ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/NewBestWave_sound");
				ZCoroutineController.CoroutineInit(ZCoroutineType.AUDIO, playAudio());
				newbest.SetActive(true);
				Play(Effect_lihua);
			}
			else
			{
				ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_Report_sound");
				newbest.SetActive(false);
				Effect_lihua.SetActive(false);
			}
		}
		if (!cantSaveData)
		{
			SetData();
			LadderNext();
		}
		else
		{
			ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_Report_sound");
			newbest.SetActive(true);
			Effect_lihua.SetActive(false);
			ScoreNumber.text = (int)GetGameDataModule().AllCount + string.Empty;
			BestNumber.text = GetGameDataModule().HistoryScore().ToString();
		}
		cantSaveData = false;
		// Incremented before the gift check below. For example, with TimeGiftRound 3 the gift
		// buttons first appear on the third report.
		GetGameDataModule().BoardCount++;
		// Only tweeners in trigger group 0 replay from the start; other groups are left to their
		// own triggers.
		UITweener[] tweeners = m_gameobject.GetComponentsInChildren<UITweener>();
		for (int i = 0; i < tweeners.Length; i++)
		{
			if (tweeners[i].triggerGroup == 0)
			{
				tweeners[i].ResetToBeginning();
				tweeners[i].PlayForward();
			}
		}
		m_effectStarUI.SetActive(value: false);
		// Once the round count is reached and the package is not finished, one gift button is
		// chosen by unlock and package state. Otherwise all are hidden and the time-package flag
		// is cleared.
		if (GetGameDataModule().BoardCount >= ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Timegift_configModelInstance().GetElementById(1).TimeGiftRound && !GetGameDataModule().IsFinishPackage())
		{
			if (!ZModuleManager.GetExcelDataModule().IsOpenTimePackage)
			{
				ZModuleManager.GetExcelDataModule().GetLastLoginTime();
				ZModuleManager.GetExcelDataModule().IsOpenTimePackage = true;
			}
			bool hasUnlocked = GetGameDataModule().IsHaveUnlocked();
			if (!hasUnlocked)
			{
				if (ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).IsCanPackage())
				{
					SwitchButtonType(ButtonType.PACKAGE);
				}
				else
				{
					SwitchButtonType(ButtonType.UNPACKAGE);
				}
			}
			else
			{
				SwitchButtonType(ButtonType.UNLOCK);
			}
		}
		else
		{
			SwitchButtonType(ButtonType.NULL);
			ZModuleManager.GetExcelDataModule().IsOpenTimePackage = false;
		}
		// Sets the localized labels on each open, because a language change can arrive while
		// m_gameobject is set but the view is not shown.
		OnLanguageChange(ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage);
		if (!isAddViewVideo)
		{
			isAddViewVideo = true;
			EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
		}
		// Runs before SwitchTips, whose DeployMainBtnFun reads GetGameTimes.
		GameDataModule.SetGameTimes();
		Btn_RemoveAds.gameObject.SetActive(GameDataModule.IsShowRemoveAD());
		diamonNum.text = GetGameDataModule().GetDiamond().ToString();
		// Every offer is reset to hidden first. SwitchTips with checkBox true then picks at most
		// one of them.
		isOpenGameLadder = false;
		isOpenTurntable = false;
		group_Turntable.SetActive(value: false);
		SetGroupEmptyState(state: false);
		groupBox.obj.SetActive(value: false);
		SwitchTips(checkBox: true);
		// A finished level shows congratulations. Next appears only if another level exists, and
		// Restart is hidden.
		if (ZModuleManager.GetGameController.m_gameType == GameType.ENDING)
		{
			pic_congratulations.gameObject.SetActive(value: true);
			pic_TryAgain.gameObject.SetActive(value: false);
			Restart.gameObject.SetActive(value: false);
			btn_Next.SetActive(ZModuleManager.GetLevelDataModule().IsHasNextLvl());
			ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/NewBestWave_sound");
			ZCoroutineController.CoroutineInit(ZCoroutineType.AUDIO, playAudio());
			newbest.SetActive(true);
			Play(Effect_lihua);
			// Prefs keys make the role-unlock views open only the first time levels 2 and 3 are
			// finished.
			if (ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.index.Equals(2))
			{
				bool videoUnlockShown = ModulePrefs.GetBool("Prefs_ExperiencePreLevel", defaultValue: false);
				if (!videoUnlockShown)
				{
					ModulePrefs.SetBool("Prefs_ExperiencePreLevel", value: true);
					ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.UIRoleUnlockViewVideoModule);
				}
			}
			if (ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.index.Equals(3))
			{
				bool limitUnlockShown = ModulePrefs.GetBool("Prefs_ExperienceLevel", defaultValue: false);
				if (!limitUnlockShown)
				{
					ModulePrefs.SetBool("Prefs_ExperienceLevel", value: true);
					ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.UIRoleUnlockViewLimitModule);
					RoleDataElement roleAsID = ZModuleManager.GetRoleDataModule().GetRoleAsID(8);
					ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<UIRoleUnlockViewLimitModule>(ViewNames.UIRoleUnlockViewLimitModule).SetData(roleAsID);
				}
			}
		}
		else
		{
			pic_congratulations.gameObject.SetActive(value: false);
			pic_TryAgain.gameObject.SetActive(value: true);
			btn_Next.SetActive(value: false);
			Restart.gameObject.SetActive(value: true);
			ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_Report_sound");
			if (ZModuleManager.GetGameController.m_mathchType == MatchType.Level)
			{
				newbest.SetActive(false);
				Effect_lihua.SetActive(false);
			}
		}
		// In debug cannon mode a finished level moves on after one second, and a failed run
		// records its map index.
		if (ZGameLauncher.instance.isDebugCannon)
		{
			if (ZModuleManager.GetGameController.m_gameType == GameType.ENDING)
			{
				ZCoroutineController.CoroutineInit(ZCoroutineType.Box, DebugNextLvl());
			}
			else
			{
				ZGameLauncher.RecordTestMap(ZModuleManager.GetLevelDataModule().curLvl_Index);
			}
		}
	}

	/// <summary>
	/// Activates the object and plays every particle system under it, including inactive children,
	/// so effects restart from the beginning.
	/// </summary>
	public static void Play(GameObject gameObj)
	{
		gameObj.SetActive(value: true);
		ParticleSystem[] particleSystems = gameObj.GetComponentsInChildren<ParticleSystem>(includeInactive: true);
		for (int i = 0; i < particleSystems.Length; i++)
		{
			particleSystems[i].Play();
		}
	}

	/// <summary>
	/// Plays the stamp sound 0.3 s after the new-best sound.
	/// </summary>
	private IEnumerator playAudio()
	{
		yield return new WaitForSeconds(0.3f);
		ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Newbestgaizhang_sound");
	}

	/// <summary>
	/// Passes null because onClickNext does not read its argument.
	/// </summary>
	private IEnumerator DebugNextLvl()
	{
		yield return new WaitForSeconds(1f);
		onClickNext(null);
	}

	private void ChangeShortView()
	{
		if(!GameDataModule.IsShowRemoveAD())
		{
		}
	}

	/// <summary>
	/// Resets the ladder tween group and stores the ladder type, rank and score shown before any
	/// update.
	/// </summary>
	private void LadderCurrent()
	{
		te_Ladder_Info = ViewTools.ResetTweenElement(te_Ladder_Info, Group_Ladder_Info.transform, TweentriggerType._onRefresh);
		ladderReportType = ZModuleManager.GetLadderDataModule().GetMyLadderType;
		ladderMyRanking = ZModuleManager.GetLadderDataModule().GetMyRanking();
		ladderMyScore = ZModuleManager.GetLadderDataModule().GetMyScore();
		lbl_LadderRanking_Current.text = ladderMyRanking.ToString();
		lbl_LadderScore_Current.text = ladderMyScore.ToString();
		pic_Ladder_Type_Current.spriteName = ViewTools.GetLadderTypeIcon(ladderReportType);
		pic_Main_Ladder_IconBG.spriteName = ZModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
		pic_Main_Ladder_Icon.text = ZModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
		// Fills the ordinal rank label from the same snapshot rank.
		lbl_LadderRanking_Current_1.text = ViewTools.GetLadderThInfo(ladderMyRanking);
	}

	/// <summary>
	/// When the ladder type changed, it shows the next-tier panel and plays tween 1 if the old type
	/// value is greater than the new one, or 2 otherwise. When the type is the same, only the
	/// changed rank or score is updated, after a delay.
	/// </summary>
	private void LadderNext()
	{
		if (ladderReportType != ZModuleManager.GetLadderDataModule().GetMyLadderType)
		{
			group_Ladder_Info_Next.SetActive(value: true);
			// Compares enum values: an old type of 3 and a new type of 2 picks animation 1.
			int ani = ((ladderReportType > ZModuleManager.GetLadderDataModule().GetMyLadderType) ? 1 : 2);
			te_Ladder_Info = ViewTools.PlayTweenElement_Once(te_Ladder_Info, Group_Ladder_Info.transform, TweentriggerType._onRefresh, ani);
			lbl_LadderRanking_Next.text = ZModuleManager.GetLadderDataModule().GetMyRanking().ToString();
			lbl_LadderScore_Next.text = ZModuleManager.GetLadderDataModule().GetMyScore().ToString();
			pic_Ladder_Type_Next.spriteName = ViewTools.GetLadderTypeIcon(ZModuleManager.GetLadderDataModule().GetMyLadderType);
			lbl_LadderRanking_Next_1.text = ViewTools.GetLadderThInfo(ZModuleManager.GetLadderDataModule().GetMyRanking());
		}
		else
		{
			// The check is against the label text that LadderCurrent set. The rank text changes
			// after 0.4 s while tween 3 plays, and the score after 0.6 s with tween 4.
			if (lbl_LadderRanking_Current.text != ZModuleManager.GetLadderDataModule().GetMyRanking().ToString())
			{
				KEngine.KAsync.Start().WaitForSeconds(0.4f).Then(delegate
				{
					lbl_LadderRanking_Current.text = ZModuleManager.GetLadderDataModule().GetMyRanking().ToString();
					lbl_LadderRanking_Current_1.text = ViewTools.GetLadderThInfo(ZModuleManager.GetLadderDataModule().GetMyRanking());
				});
				te_Ladder_Info = ViewTools.PlayTweenElement_Once(te_Ladder_Info, Group_Ladder_Info.transform, TweentriggerType._onRefresh, 3);
			}
			if (lbl_LadderScore_Current.text != ZModuleManager.GetLadderDataModule().GetMyScore().ToString())
			{
				KEngine.KAsync.Start().WaitForSeconds(0.6f).Then(delegate
				{
					lbl_LadderScore_Current.text = ZModuleManager.GetLadderDataModule().GetMyScore().ToString();
				});
				te_Ladder_Info = ViewTools.PlayTweenElement_Once(te_Ladder_Info, Group_Ladder_Info.transform, TweentriggerType._onRefresh, 4);
			}
			pic_Ladder_Type_Current.spriteName = ViewTools.GetLadderTypeIcon(ZModuleManager.GetLadderDataModule().GetMyLadderType);
		}
	}

	private bool DeployBox()
	{
		return false;
	}

	/// <summary>
	/// The box area acts as a Home button only while the box is shown without its unlock button.
	/// </summary>
	private void OnClickGroupBox(GameObject obj)
	{
		if (groupBox.obj.activeSelf && !groupBox.btn.gameObject.activeSelf)
		{
			OnClick_btn_Home(null);
		}
	}

	/// <summary>
	/// Opens the current box type for diamonds when the player can pay. With openCost 30 and 50
	/// diamonds, 30 are spent and 20 remain. Otherwise only the prompt is shown.
	/// </summary>
	private void OnClickUnLockBoxRightNow(GameObject obj)
	{
		BoxDM.showBoxID = BoxDM.curGetBoxType;
		Z_Box_Sheet1 boxElementByBoxID = GetGameDataModule().BoxDM.GetBoxElementByBoxID(BoxDM.showBoxID, GetGameDataModule().roleLvl);
		if (boxElementByBoxID.openCost <= GetGameDataModule().GetDiamond())
		{
			GetGameDataModule().ChangeDiamond(-boxElementByBoxID.openCost);
			ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.OPENBOX_VIEW);
			groupBox.obj.SetActive(value: false);
			groupBox.tips.gameObject.SetActive(value: false);
			UmengUtils.m_builder.SendMessageByID(GAEventType.Diamond_QuickOpenBox);
			// Re-picks an offer without the box and turntable steps, because checkBox is false.
			SwitchTips(checkBox: false);
		}
		else
		{
			ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(1040));
		}
	}

	private void OnClickBoxIcon(GameObject obj)
	{
		UmengUtils.m_builder.SendMessageByID(GAEventType.UI_End_Box);
	}

	/// <summary>
	/// Cancelling the tip also leaves the report screen through OnRestartGame.
	/// </summary>
	private void OnClickCancelUnLockBoxRightNow(GameObject obj)
	{
		groupBox.tips.gameObject.SetActive(value: false);
		OnRestartGame();
	}

	/// <summary>
	/// Returns true when a start-view button or the ladder button was lent to this screen. It sets
	/// openViewFun and shows the unlock banner with text from the matching FunOpen row.
	/// </summary>
	private bool DeployMainBtnFun()
	{
		bool result = false;
		openViewFun = GameStartViewModule.ViewState.Null;
		int gameTimes = GameDataModule.GetGameTimes();
		int rowIndex = 0;
		IList<Z_FunOpen_Sheet1> allElements = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_FunOpen_Sheet1ModelInstance().GetAllElements();
		GameStartViewModule viewModule = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW);
		// Only the first of rows 0, 1 and 2 that has reached its play count and is not yet
		// unlocked is chosen. Row 3 is never read here, and allElements[rowIndex].name supplies the
		// text.
		if (allElements.Count > 0 && gameTimes >= allElements[0].num && !GameDataModule.IsUnlockMainBtn(GameStartViewModule.ViewState.RoleView))
		{
			openViewFun = GameStartViewModule.ViewState.RoleView;
			rowIndex = 0;
		}
		else if (allElements.Count > 1 && gameTimes >= allElements[1].num && !GameDataModule.IsUnlockMainBtn(GameStartViewModule.ViewState.StoreView))
		{
			openViewFun = GameStartViewModule.ViewState.StoreView;
			rowIndex = 1;
		}
		else if (allElements.Count > 2 && gameTimes >= allElements[2].num && !GameDataModule.IsUnlockMainBtn(GameStartViewModule.ViewState.ThemeView))
		{
			openViewFun = GameStartViewModule.ViewState.ThemeView;
			rowIndex = 2;
		}
		// Row 4 (ladder) is checked only when no main button was chosen. It needs the play count
		// plus a max score or current score of at least 30, and it marks the ladder unlocked at
		// once.
		if (openViewFun == GameStartViewModule.ViewState.Null && allElements.Count > 4 && gameTimes >= allElements[4].num && !GameDataModule.IsUnlockGameLadder() && (GetGameDataModule().GetMaxScore() >= 30 || GetGameDataModule().AllCount >= 30f))
		{
			isOpenGameLadder = true;
			// The ladder button is moved under `unlockedBtnParent` so it appears on this screen, starting
			// at its tween's from position with its collider off. The start view flies it back
			// later.
			viewModule.GetMain_Ladder().GetComponent<BoxCollider>().enabled = false;
			viewModule.GetMain_Ladder().transform.localPosition = viewModule.GetMain_Ladder().GetComponent<TweenPosition>().from;
			viewModule.GetMain_Ladder().transform.SetParent(unlockedBtnParent);
			result = true;
			GameDataModule.UnlockGameLadder();
			rowIndex = 4;
		}
		// The chosen main button is reparented here. OnRestartGame later calls StartFlyMainBtnObj
		// for the same ViewState.
		if (openViewFun != GameStartViewModule.ViewState.Null)
		{
			viewModule.GetFlyMainBtnObj(openViewFun).transform.SetParent(unlockedBtnParent);
			result = true;
		}
		// rowIndex is used only when result is true, and the ladder branch runs only when
		// openViewFun is Null, so the text row is never ambiguous.
		group_FunctionUnlock.SetActive(result);
		if (result)
		{
			group_FunctionUnlock_Text.text = ZLanguageManager.GetInfoByID(allElements[rowIndex].name);
		}
		return result;
	}

	/// <summary>
	/// Each call raises the stored show chance, then rolls Random.Range(0, 100), which gives 0 to
	/// 99. With a chance of 40, rolls 0 to 39 succeed, which is 40 in 100. On success the chance is
	/// cleared, both countdowns are reset and saved, and the start view's turntable object is lent
	/// to this screen.
	/// </summary>
	private bool DeployTurntable()
	{
		TurnDM.InitTurnInteralLeftTime();
		if (!TurnDM.IsCanShowTurntable())
		{
			return false;
		}
		TurnDM.AddShowTurntableP();
		int showTurntableP = TurnDM.GetShowTurntableP();
		if (showTurntableP == 0)
		{
			return false;
		}
		int randomPercent = UnityEngine.Random.Range(0, 100);
		if (randomPercent < showTurntableP)
		{
			TurnDM.InitData();
			TurnDM.ClearTurntableP();
			TurnDM.left_next_show_turn = 28800;
			TurnDM.SetLeftShowTurntable(28800);
			TurnDM.SaveOldTime();
			TurnDM.left_turn_main_btn = 3600;
			TurnDM.SetMainEnterLeftShowTurntable(3600);
			TurnDM.SaveOldTime_MainEnter();
			TurnDM.SaveAlreadyShowTurnTable();
			isOpenTurntable = true;
			group_Turntable.gameObject.SetActive(value: true);
			GameStartViewModule viewModule = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW);
			// Lent object is placed 75 units below the group center. OnRestartGame starts its
			// fly-back when isOpenTurntable is set.
			viewModule.GetTurntableObj().transform.SetParent(group_Turntable.transform);
			viewModule.GetTurntableObj().transform.localPosition = new Vector3(0f, -75f, 0f);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Picks one showable ad board by weight p. With weights 10, 30, 60 the total is 100, and a
	/// roll of 35 passes 10 and stops at 40, so the second board wins. If all weights are 0,
	/// Random.Range(0, 0) returns 0, no board is picked and false is returned.
	/// </summary>
	private bool DeployGroupEmpty()
	{
		IList<Z_ADBoard_sheet> allBoards = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_ADBoard_sheetModelInstance().GetAllElements();
		List<Z_ADBoard_sheet> showableBoards = new List<Z_ADBoard_sheet>();
		for (int i = 0; i < allBoards.Count; i++)
		{
			if (ShopDM.IsShowADBoard(allBoards[i].ID))
			{
				showableBoards.Add(allBoards[i]);
			}
		}
		int pickedIndex = -1;
		if (showableBoards.Count > 0)
		{
			int totalWeight = showableBoards.Sum((Z_ADBoard_sheet it) => it.p);
			int roll = UnityEngine.Random.Range(0, totalWeight);
			int weightSum = 0;
			for (int j = 0; j < showableBoards.Count; j++)
			{
				weightSum += showableBoards[j].p;
				if (roll < weightSum)
				{
					pickedIndex = j;
					break;
				}
			}
		}
		if (pickedIndex != -1)
		{
			Z_ADBoard_sheet pickedBoard = showableBoards[pickedIndex];
			// Converted back to the full sheet index, because RefreshGroupEmpty and
			// curADBoardIndex both index the full list.
			int index = allBoards.IndexOf(pickedBoard);
			RefreshGroupEmpty(index);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Shows only the slot whose object name equals the board's preName. If the board is no longer
	/// showable, the prompt replaces the buy button, and slots 4 to 6 are hidden entirely.
	/// </summary>
	private void RefreshGroupEmpty(int index)
	{
		curADBoardIndex = index;
		IList<Z_ADBoard_sheet> list = list_ADBoard_sheet;
		for (int i = 0; i < group_emptys.Length; i++)
		{
			group_emptys[i].obj.SetActive(group_emptys[i].obj.name == list[index].preName);
			if (group_emptys[i].obj.name == list[index].preName)
			{
				if (!ShopDM.IsShowADBoard(list[index].ID))
				{
					if (group_emptys[i].promptLabel != null)
					{
						group_emptys[i].promptLabel.gameObject.SetActive(value: true);
					}
					if (group_emptys[i].btn != null)
					{
						group_emptys[i].btn.gameObject.SetActive(value: false);
					}
					if ((i == 4 || i == 5 || i == 6) && group_emptys[i].obj != null)
					{
						group_emptys[i].obj.gameObject.SetActive(value: false);
					}
				}
				else
				{
					if (group_emptys[i].promptLabel != null)
					{
						group_emptys[i].promptLabel.gameObject.SetActive(value: false);
					}
					if (group_emptys[i].btn != null)
					{
						group_emptys[i].btn.gameObject.SetActive(value: true);
					}
					if (group_emptys[i].obj != null)
					{
						group_emptys[i].obj.gameObject.SetActive(value: true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Hides or shows all seven slot roots without touching their buttons or prompts.
	/// </summary>
	private void SetGroupEmptyState(bool state)
	{
		for (int i = 0; i < group_emptys.Length; i++)
		{
			group_emptys[i].obj.SetActive(state);
		}
	}

	private void OnClickRemoveAD(GameObject obj)
	{
	}

	private void OnRemoveADSucess(object obj)
	{
		Btn_RemoveAds.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Re-checks the share reward after a share so the diamond badge disappears once it is used up.
	/// </summary>
	private void e_ShareSucc(object obj)
	{
		group_ShareDiamond.SetActive(ZModuleManager.GetGameDataModule().CanShareReward());
	}

	private void e_ShareSucc_Effect(object obj)
	{
		ViewTools.CreateFlyEffect(Btn_RewarGold.transform.position, starNum.transform.position, FlyEffType.Diamon);
	}

	/// <summary>
	/// A null payload is ignored. Reward grants the prize, and Close re-picks an offer with all
	/// steps enabled.
	/// </summary>
	private void OnViewVideo(object mValue)
	{
		if (mValue == null)
		{
			return;
		}
		VideoCallBack videoCallBack = (VideoCallBack)mValue;
		if (videoCallBack == VideoCallBack.Reward)
		{
			DoVideoReward();
		}
		else if (videoCallBack == VideoCallBack.Close)
		{
			SwitchTips(checkBox: true);
		}
	}

	/// <summary>
	/// Rewards only a star/diamond video offer. SetFlyForType marks this view as the owner so the
	/// fly-effect handlers react. The button is hidden at once, and the grant happens in
	/// YieldDoVideoReward.
	/// </summary>
	private void DoVideoReward()
	{
		if (tipsType == ReportShowType.GoldViewVideo)
		{
			ViewTools.SetFlyForType(GetType());
			UmengUtils.m_builder.SendMessageByID(GAEventType.chenggongjiesuanshipin);
			Btn_RewarGold.gameObject.SetActive(value: false);
			ZCoroutineController.CoroutineInit(ZCoroutineType.View_VideoBack, YieldDoVideoReward());
			switch (vedioType)
			{
			case VedioRewardType.Gold:
				UmengUtils.m_builder.SendMessageByID(GAEventType.VIDEO_200Star_complete);
				break;
			case VedioRewardType.Diamond:
				UmengUtils.m_builder.SendMessageByID(GAEventType.VIDEO_5Diamond_complete);
				break;
			}
			if (UIEffect_jieshuan != null)
			{
				UIEffect_jieshuan.SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// After 0.5 s it pulses the star icon and grants 200 stars or 5 diamonds, matching the amounts
	/// DeployGoldViewVideo showed. It then picks a new offer without the box or turntable.
	/// </summary>
	private IEnumerator YieldDoVideoReward()
	{
		star_reward_Target.position = starNum.transform.position;
		yield return new WaitForSeconds(0.5f);
		star_Tween.ResetToBeginning();
		star_Tween.Play();
		switch (vedioType)
		{
		case VedioRewardType.Gold:
			ViewTools.DoConsumption(200, CurrencyType.star);
			ViewTools.CreateFlyEffect(Btn_RewarGold.transform.position, starNum.transform.position, FlyEffType.Star);
			break;
		case VedioRewardType.Diamond:
			ViewTools.DoConsumption(5, CurrencyType.Diamonds);
			ViewTools.CreateFlyEffect(Btn_RewarGold.transform.position, starNum.transform.position, FlyEffType.Diamon);
			break;
		}
		SwitchTips();
	}

	/// <summary>
	/// Hides every offer, then tries each step in order until one succeeds. The order is
	/// main-button unlock, box and turntable (only when checkBox is true), the video offer, an ad
	/// board, and finally the video offer again. tipsType records the winner.
	/// </summary>
	private void SwitchTips(bool checkBox = false)
	{
		int respawnTimes = GetGameState.GetGameController.RespawnTimes;
		bool isOfferPicked = false;
		Btn_RewarGold.gameObject.SetActive(value: false);
		group_Christmas.SetActive(value: false);
		group_Daily.SetActive(value: false);
		group_ShieldViewVideo.SetActive(value: false);
		group_TipsRemoveAd.SetActive(value: false);
		group_Dailyno.SetActive(value: false);
		group_Above.SetActive(value: false);
		group_Top.SetActive(value: false);
		group_Turntable.SetActive(value: false);
		if (UIEffect_jieshuan != null)
		{
			UIEffect_jieshuan.SetActive(value: false);
		}
		// isOfferPicked is still false here, so the main-button unlock is always tried first.
		if (!isOfferPicked)
		{
			isOfferPicked = DeployMainBtnFun();
			tipsType = (isOfferPicked ? ReportShowType.MainBtnFun : tipsType);
		}
		if (!isOfferPicked && checkBox)
		{
			isOfferPicked = DeployBox();
			tipsType = (isOfferPicked ? ReportShowType.Box : tipsType);
		}
		else
		{
			// The box tip is hidden whenever an earlier step won or box checks are off.
			groupBox.tips.SetActive(value: false);
		}
		if (!isOfferPicked && checkBox)
		{
			isOfferPicked = DeployTurntable();
			tipsType = (isOfferPicked ? ReportShowType.Turntable : tipsType);
		}
		else
		{
			group_Turntable.SetActive(value: false);
		}
		// The first two video attempts are skipped while the turntable view is open or the current
		// offer is already a video. After a reward, tipsType is GoldViewVideo, so the board offer
		// is tried before the video at the last step.
		if (!isOfferPicked && !ZEntity<ZViewSystemManager>.GetEntity().IsOpened("m_TurntableViewModule") && GetGameState.GetGameController.isShowViewGold && tipsType != ReportShowType.GoldViewVideo)
		{
			isOfferPicked = DeployGoldViewVideo();
			tipsType = (isOfferPicked ? ReportShowType.GoldViewVideo : tipsType);
		}
		if (!isOfferPicked && tipsType != ReportShowType.GoldViewVideo && !ZEntity<ZViewSystemManager>.GetEntity().IsOpened("m_TurntableViewModule"))
		{
			isOfferPicked = DeployGoldViewVideo();
			tipsType = (isOfferPicked ? ReportShowType.GoldViewVideo : tipsType);
		}
		if (!isOfferPicked)
		{
			isOfferPicked = DeployGroupEmpty();
			tipsType = (isOfferPicked ? ReportShowType.empty : tipsType);
		}
		else
		{
			// When an earlier step won, every ad-board slot is hidden so two offers never show
			// together.
			SetGroupEmptyState(state: false);
		}
		if (!isOfferPicked && !ZEntity<ZViewSystemManager>.GetEntity().IsOpened("m_TurntableViewModule"))
		{
			isOfferPicked = DeployGoldViewVideo();
			tipsType = (isOfferPicked ? ReportShowType.GoldViewVideo : tipsType);
		}
		// The settlement effect is shown only for a box or video offer.
		if (isOfferPicked && (tipsType == ReportShowType.Box || tipsType == ReportShowType.GoldViewVideo) && UIEffect_jieshuan != null)
		{
			UIEffect_jieshuan.SetActive(value: true);
		}
	}

	private void HandleSpawnStarEffect(Transform mValue)
	{
		ZCoroutineController.CoroutineInit(ZCoroutineType.EFFECTWAIT, Wait(1f, mValue));
	}

	/// <summary>
	/// After the delay, resets the effect's animator to Idle and returns the transform to the
	/// effect pool.
	/// </summary>
	private IEnumerator Wait(float time, Transform mValue)
	{
		yield return new WaitForSeconds(time);
		mValue.GetComponentInChildren<Animator>().Play("Idle");
		PoolManager.instance.poolEffect.Despwan(mValue);
	}

	/// <summary>
	/// Shows the reward button only when a video ad is ready. Rolls 0 to 29 of Random.Range(0,
	/// 100), 30 in 100, pick diamonds, and the rest pick stars. When no ad is ready, the previous
	/// vedioType still sets the label.
	/// </summary>
	private bool DeployGoldViewVideo()
	{
		alreadyViewVideo = false;
		bool isVideoReady = IronSourceEvents.Instance.isReadyVideoAd();
		Btn_RewarGold.gameObject.SetActive(isVideoReady);
		if (isVideoReady)
		{
			UmengUtils.m_builder.SendMessageByID(GAEventType.zhanshijiesuanshipin);
			int randomPercent = UnityEngine.Random.Range(0, 100);
			vedioType = ((randomPercent < 30) ? VedioRewardType.Diamond : VedioRewardType.Gold);
		}
		switch (vedioType)
		{
		case VedioRewardType.Gold:
			lbl_RewarGold.text = $"+{200}";
			pic_RewarGold.spriteName = ViewTools.currencyIcon(AwardType.Star);
			break;
		case VedioRewardType.Diamond:
			lbl_RewarGold.text = $"+{5}";
			pic_RewarGold.spriteName = ViewTools.currencyIcon(AwardType.Diamonds);
			break;
		}
		return isVideoReady;
	}

	private bool DeployShieldViewVideo()
	{
		alreadyViewVideo = false;
		bool isVideoReady = IronSourceEvents.Instance.isReadyVideoAd();
		group_ShieldViewVideo.SetActive(isVideoReady);
		if (isVideoReady)
		{
			UmengUtils.m_builder.SendMessageByID(GAEventType.xianshidaojushipin);
		}
		return isVideoReady;
	}

	/// <summary>
	/// Removes only the per-open listeners. The ones added in ViewInit stay registered.
	/// </summary>
	public void ViewClose()
	{
		if (isAddViewVideo)
		{
			isAddViewVideo = false;
			EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
		}
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_diamond, RefreshDiamon);
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnRefreshStar_Get, OnGetStar);
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnRefreshDiamon_Get, OnGetDiamon);
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.RechargeSucess, OnRechargeSucess);
	}

	public string GetName()
	{
		return ViewNames.REPORT_VIEW;
	}

	public void RegisterEvents(ZEventManager eventSystem)
	{
		eventSystem.EventRegister(ZEventTypeList.LanguageChange, this);
	}

	/// <summary>
	/// Events that arrive before ViewInit has set m_gameobject are dropped.
	/// </summary>
	public void OperateEvent(ZEventData eventObject)
	{
		if (!(m_gameobject == null))
		{
			switch (eventObject.m_eventId)
			{
			case ZEventTypeList.LanguageChange:
			{
				LanguageType languageType = (LanguageType)eventObject.m_eventObject;
				OnLanguageChange(languageType);
				break;
			}
			}
		}
	}

	/// <summary>
	/// Acts only if this view started the last fly, which SetBtnFun marks before buying. It then
	/// records the purchased board and refreshes the slot, which now shows its prompt.
	/// </summary>
	private void OnRechargeSucess(object obj)
	{
		if (ViewTools.GetLastFlyForType() == GetType())
		{
			ShopDM.SavePurchaseADBoard(list_ADBoard_sheet[curADBoardIndex].ID);
			RefreshGroupEmpty(curADBoardIndex);
			UmengUtils.m_builder.SendMessageByID(GAEventType.Score_AD);
		}
	}

	/// <summary>
	/// When the turntable's main-button countdown reaches zero, the turntable offer is removed and
	/// another one is picked.
	/// </summary>
	private void OnTurntable_Miss_Left_Time(object obj)
	{
		if (TurnDM.left_turn_main_btn == 0)
		{
			group_Turntable.SetActive(value: false);
			SwitchTips(checkBox: false);
		}
	}

	/// <summary>
	/// Effects run from the clicked ad-board button to the star or diamond counter, and only when
	/// this view owns the fly.
	/// </summary>
	private void OnGetStar(object obj)
	{
		if (ViewTools.GetLastFlyForType() == GetType())
		{
			effEndPos = starNum.transform.position;
			ViewTools.CreateFlyEffect(effStartPos, effEndPos, FlyEffType.Star, FlyEffNumType.Normal);
		}
	}

	private void OnGetDiamon(object obj)
	{
		if (ViewTools.GetLastFlyForType() == GetType())
		{
			effEndPos = diamonNum.transform.position;
			ViewTools.CreateFlyEffect(effStartPos, effEndPos, FlyEffType.Diamon, FlyEffNumType.Normal);
		}
	}

	/// <summary>
	/// Animates the diamond label from the old count to the new one.
	/// </summary>
	private void RefreshDiamon(object obj)
	{
		ViewTools.ShowChangeProcess(diamonNum, GetGameDataModule().OldDiamonCount, GetGameDataModule().GetDiamond());
	}

	private void OnRefreshStar(object mValue)
	{
		int count = (int)mValue;
		ViewTools.ShowChangeProcess(starNum, GetGameDataModule().OldStarCount, GetGameDataModule().StarCount);
	}

	/// <summary>
	/// Each case shows only its own button through ActiveButton. PACKAGE and UNLOCK reset their
	/// color tween and start it only after the alpha fade-in finishes. UNPACKAGE starts the
	/// countdown poll, and NULL hides all four buttons.
	/// </summary>
	private void SwitchButtonType(ButtonType buttonType)
	{
		TweenColor _packageColor;
		TweenColor _unlockColor;
		switch (buttonType)
		{
		case ButtonType.PACKAGE:
			ActiveButton(ButtonType.PACKAGE);
			TweenScale _scale = m_buttons[ButtonType.PACKAGE].m_button.GetComponent<TweenScale>();
			_scale.ResetToBeginning();
			_scale.enabled = false;
			_packageColor = m_buttons[ButtonType.PACKAGE].m_button.GetComponent<TweenColor>();
			_packageColor.ResetToBeginning();
			_packageColor.enabled = false;
			TweenAlpha _alpha1 = m_buttons[ButtonType.PACKAGE].m_button.GetComponent<TweenAlpha>();
			_alpha1.ResetToBeginning();
			_alpha1.PlayForward();
			_alpha1.SetOnFinished(delegate
			{
				_packageColor.PlayForward();
			});
			break;
		case ButtonType.ADDSTAR:
		{
			ActiveButton(ButtonType.ADDSTAR);
			TweenScale _addStarScale = m_buttons[ButtonType.ADDSTAR].m_button.GetComponent<TweenScale>();
			_addStarScale.ResetToBeginning();
			_addStarScale.PlayForward();
			ZModuleManager.GetExcelDataModule().SetLastLoginTime();
			// NeedStar is read for the current package ID before the ID is incremented. The star
			// total sent out is the current count plus that amount.
			int needStar = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Timegift_TimeModelInstance().GetElementById(GetGameDataModule().CurrentPackageID).NeedStar;
			m_buttons[ButtonType.ADDSTAR].m_text.GetComponent<UILabel>().text = "+" + needStar;
			GetGameDataModule().CurrentPackageID++;
			ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.GAME_STAR_COUNT, GetGameDataModule().StarCount + needStar));
			ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData(20, null));
			Play(m_effectStarUI);
			break;
		}
		case ButtonType.UNPACKAGE:
		{
			ActiveButton(ButtonType.UNPACKAGE);
			RestUnpackageText();
			ZCoroutineController.CoroutineInit(ZCoroutineType.RESET_BUTTON, Wait());
			TweenAlpha _alpha2 = m_buttons[ButtonType.UNPACKAGE].m_button.GetComponent<TweenAlpha>();
			_alpha2.ResetToBeginning();
			_alpha2.PlayForward();
			break;
		}
		case ButtonType.UNLOCK:
			ActiveButton(ButtonType.UNLOCK);
			_unlockColor = m_buttons[ButtonType.UNLOCK].m_button.GetComponent<TweenColor>();
			_unlockColor.ResetToBeginning();
			_unlockColor.enabled = false;
			TweenAlpha _alpha3 = m_buttons[ButtonType.UNLOCK].m_button.GetComponent<TweenAlpha>();
			_alpha3.ResetToBeginning();
			_alpha3.PlayForward();
			_alpha3.SetOnFinished(delegate
			{
				_unlockColor.PlayForward();
			});
			break;
		case ButtonType.NULL:
			ActiveButtons(active: false);
			break;
		}
	}

	/// <summary>
	/// Polls every 0.5 s, restarting itself until the package timer reaches zero, then switches to
	/// the openable state.
	/// </summary>
	private IEnumerator Wait()
	{
		yield return new WaitForSeconds(0.5f);
		TimeSpan _timespan = RestUnpackageText();
		if (_timespan <= TimeSpan.Zero)
		{
			_timespan = TimeSpan.Zero;
			Debug.Log("可以开包了！！！");
			SwitchButtonType(ButtonType.PACKAGE);
		}
		else
		{
			ZCoroutineController.CoroutineInit(ZCoroutineType.RESET_BUTTON, Wait());
		}
	}

	private TimeSpan RestUnpackageText()
	{
		TimeSpan packageTimeSpan = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).GetPackageTimeSpan();
		// Formats the hour, minute and second components with two digits: 1 h 5 min 9 s gives
		// "01:05:09". TimeSpan.Hours excludes whole days.
		m_buttons[ButtonType.UNPACKAGE].m_text.GetComponent<UILabel>().text = packageTimeSpan.Hours.ToString("00") + ":" + packageTimeSpan.Minutes.ToString("00") + ":" + packageTimeSpan.Seconds.ToString("00");
		return packageTimeSpan;
	}

	private void ActiveButtons(bool active)
	{
		foreach (KeyValuePair<ButtonType, Button> button in m_buttons)
		{
			button.Value.m_button.SetActive(active);
		}
	}

	private void ActiveButton(ButtonType buttonType)
	{
		foreach (KeyValuePair<ButtonType, Button> button in m_buttons)
		{
			if (button.Key == buttonType)
			{
				button.Value.m_button.SetActive(value: true);
			}
			else
			{
				button.Value.m_button.SetActive(value: false);
			}
		}
	}

	private void OnClickgroup_Turntable_Btn(GameObject obj)
	{
		ZEntity<ZViewSystemManager>.GetEntity().OpenView("m_TurntableViewModule");
	}

	public void onClickTurntable()
	{
	}

	public void onClickShowRanking()
	{
	}

	public void onClickRemoveAds_NewGroup()
	{
	}

	/// <summary>
	/// Does nothing while ViewTools.ShowConnectTips returns true or a video is already running. The
	/// prize is not given here; it arrives later through OnViewVideo with VideoCallBack.Reward.
	/// </summary>
	private void OnClick_RewarGold()
	{
		if (ViewTools.ShowConnectTips())
		{
			return;
		}
		if (alreadyViewVideo)
		{
			return;
		}
		bool isReady = IronSourceEvents.Instance.isReadyVideoAd();
		if (isReady)
		{
			alreadyViewVideo = true;
			IronSourceEvents.Instance.showVideoAD();
			if (tipsType == ReportShowType.GoldViewVideo)
			{
				UmengUtils.m_builder.SendMessageByID(GAEventType.dianjijiesuanshipin);
				switch (vedioType)
				{
				case VedioRewardType.Gold:
					UmengUtils.m_builder.SendMessageByID(GAEventType.VIDEO_200Star);
					break;
				case VedioRewardType.Diamond:
					UmengUtils.m_builder.SendMessageByID(GAEventType.VIDEO_5Diamond);
					break;
				}
			}
			else if (tipsType == ReportShowType.ShieldViewVideo)
			{
				UmengUtils.m_builder.SendMessageByID(GAEventType.dianjidaojushipin);
			}
		}
		if (!isReady)
		{
			ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(1002));
		}
	}

	/// <summary>
	/// The press tween runs first, and its finish callback switches to ADDSTAR, which grants the
	/// stars.
	/// </summary>
	public void OnClickPackage(GameObject gameobject)
	{
		TweenScale _scale = m_buttons[ButtonType.PACKAGE].m_button.GetComponent<TweenScale>();
		_scale.ResetToBeginning();
		_scale.PlayForward();
		_scale.SetOnFinished(delegate
		{
			SwitchButtonType(ButtonType.ADDSTAR);
		});
		ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu");
		ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/libaoshousuo_sound");
	}

	public void OnClickUnLock(GameObject gameobject)
	{
		ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData(22, null));
		ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.REPORT_VIEW);
		ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.GAME_START_VIEW);
		Debug.Log("OnClickUnLock");
		ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu");
	}

	/// <summary>
	/// If the box offer shows its unlock button, the click only opens the tip. Otherwise it returns
	/// to the start view, resets the match type and loading state, and starts the next level.
	/// </summary>
	public void onClickNext(GameObject gameobject)
	{
		if (groupBox.obj.activeSelf && groupBox.btn.gameObject.activeSelf)
		{
			groupBox.tips.SetActive(value: true);
			Z_Box_Sheet1 boxElementByBoxID = GetGameDataModule().BoxDM.GetBoxElementByBoxID(BoxDM.curGetBoxType, GetGameDataModule().roleLvl);
			groupBox.btn.gameObject.SetActive(value: true);
		}
		else
		{
			Level_PathItem.IsShowNext = true;
			OnRestartGame();
			ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData(23, null));
			ZModuleManager.GetGameController.m_mathchType = MatchType.Infinite;
			ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.UPDATE_GAMETYPE, GameType.LOAD));
			ZModuleManager.GetLevelDataModule().StartNextLvl();
		}
		UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_ScoreRestart);
	}

	/// <summary>
	/// Leaves through OnRestartGame, then stops if the first level is not cleared. Otherwise a
	/// level run restarts the current level, and infinite mode reloads.
	/// </summary>
	public void onClickRestart(GameObject gameobject)
	{
		if (groupBox.obj.activeSelf && groupBox.btn.gameObject.activeSelf)
		{
			groupBox.tips.SetActive(value: true);
			Z_Box_Sheet1 boxElementByBoxID = GetGameDataModule().BoxDM.GetBoxElementByBoxID(BoxDM.curGetBoxType, GetGameDataModule().roleLvl);
			groupBox.btn.gameObject.SetActive(value: true);
		}
		else
		{
			Level_PathItem.IsShowNext = true;
			OnRestartGame();
			if (!ZModuleManager.GetLevelDataModule().IsClearFirstLevel())
			{
				return;
			}
			if (ZModuleManager.GetGameController.m_mathchType == MatchType.Level)
			{
				ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData(23, null));
				ZModuleManager.GetGameController.m_mathchType = MatchType.Infinite;
				ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.UPDATE_GAMETYPE, GameType.LOAD));
				ZModuleManager.GetLevelDataModule().RestartCurLvl();
			}
			else if (ZModuleManager.GetGameController.m_mathchType == MatchType.Infinite)
			{
				ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.UPDATE_GAMETYPE, GameType.LOAD));
				ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData(23, null));
			}
		}
		UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_ScoreRestart);
	}

	/// <summary>
	/// After 0.75 s it closes the level UI and starts the next or current level. With the pass view
	/// enabled, this happens only when that view's callback reports true.
	/// </summary>
	private IEnumerator OnYieldShowProp(int levelId, bool isNext = false)
	{
		yield return new WaitForSeconds(0.75f);
		if (ZGameLauncher.instance.isOpenCustomspass)
		{
			CustomspassViewModule.Show(delegate (bool result)
			{
				if (result)
				{
					ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LvlUI);
					if (isNext)
					{
						ZModuleManager.GetLevelDataModule().StartNextLvl();
					}
					else
					{
						ZModuleManager.GetLevelDataModule().RestartCurLvl();
					}
				}
			}, levelId);
		}
		else
		{
			ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LvlUI);
			if (isNext)
			{
				ZModuleManager.GetLevelDataModule().StartNextLvl();
			}
			else
			{
				ZModuleManager.GetLevelDataModule().RestartCurLvl();
			}
		}
	}

	/// <summary>
	/// Box tip check as in onClickNext. Otherwise it returns to the start view and, once the first
	/// level is cleared, switches to infinite mode and loading.
	/// </summary>
	public void OnClick_btn_Home(GameObject gameobject)
	{
		if (groupBox.obj.activeSelf && groupBox.btn.gameObject.activeSelf)
		{
			groupBox.tips.SetActive(value: true);
			Z_Box_Sheet1 boxElementByBoxID = GetGameDataModule().BoxDM.GetBoxElementByBoxID(BoxDM.curGetBoxType, GetGameDataModule().roleLvl);
			groupBox.btn.gameObject.SetActive(value: true);
		}
		else
		{
			Level_PathItem.IsShowNext = false;
			OnRestartGame();
			if (!ZModuleManager.GetLevelDataModule().IsClearFirstLevel())
			{
				return;
			}
			ZModuleManager.GetGameController.m_mathchType = MatchType.Infinite;
			ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.UPDATE_GAMETYPE, GameType.LOAD));
		}
		UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_ScoreHome);
	}

	/// <summary>
	/// Closes this view and opens the start view. Before the first level is cleared it stops there.
	/// Otherwise it flies back the lent turntable and then either the lent main button or the box.
	/// </summary>
	private void OnRestartGame()
	{
		ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.REPORT_VIEW);
		ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.GAME_START_VIEW);
		if (!ZModuleManager.GetLevelDataModule().IsClearFirstLevel())
		{
			return;
		}
		ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).SetActiveLogo(active: false);
		ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).CanNextChapter();
		ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.UPDATE_CAMERASIZE, CameraSizeType.START));
		ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu");
		if (isOpenTurntable)
		{
			isOpenTurntable = false;
			ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).StartFlyTurntableObj();
		}
		if (openViewFun != GameStartViewModule.ViewState.Null)
		{
			ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).StartFlyMainBtnObj(openViewFun);
		}
		else
		{
			ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).FlyBoxToComlumn();
		}
	}

	public void OnClickShare(GameObject obj)
	{
		ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu");
		if (!ViewTools.ShowConnectTips())
		{
			ShareUtils.m_builder.OnShareImage();
		}
		UmengUtils.m_builder.SendMessageByID(GAEventType.Share_End);
	}

	public void OnClick_RemoveAds()
	{
	}

	/// <summary>
	/// Replaces the click handler. When ViewTools.ShowConnectTips returns false, it stores the
	/// button position and fly owner before calling the action, so purchase and fly callbacks can
	/// find both.
	/// </summary>
	private void SetBtnFun(GameObject go, Action<object> action, object argument)
	{
		UIEventListener.Get(go).onClick = delegate (GameObject g)
		{
			if (!ViewTools.ShowConnectTips())
			{
				effStartPos = go.transform.position;
				ViewTools.SetFlyForType(GetType());
				action?.Invoke(argument);
			}
		};
	}

	/// <summary>
	/// The slot index doubles as the sheet row, whose shopConfigID is bought. Completion is handled
	/// in OnRechargeSucess.
	/// </summary>
	private void OnClickShopItem(object obj)
	{
		int index = (int)obj;
		int shopConfigID = list_ADBoard_sheet[index].shopConfigID;
		ShopDM.BuyItem(shopConfigID);
		UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Score_AD);
	}

	private void SetNewbestLabel()
	{
		if (newbest != null)
		{
			newbest.GetComponent<UILabel>().text = ZLanguageManager.GetInfoByID(5);
		}
	}

	private void SetBestLabel()
	{
		if (m_bestLabel != null)
		{
			m_bestLabel.text = ZLanguageManager.GetInfoByID(1033);
		}
	}

	private void SetScoreLabel()
	{
		if (Score != null)
		{
			Score.GetComponent<UILabel>().text = ZLanguageManager.GetInfoByID(7);
		}
	}

	private void SetUnlockLabel()
	{
		m_buttons[ButtonType.UNLOCK].m_text.GetComponent<UILabel>().text = ZLanguageManager.GetInfoByID(8);
	}

	private void SetPackageLabel()
	{
		m_buttons[ButtonType.PACKAGE].m_text.GetComponent<UILabel>().text = ZLanguageManager.GetInfoByID(9);
	}

	private void SetShareButtonLabel()
	{
		m_shareButtonLabel.text = ZLanguageManager.GetInfoByID(1037);
	}

	/// <summary>
	/// Refreshes every localized label. The language argument is not read, because each setter
	/// looks up its text again.
	/// </summary>
	public void OnLanguageChange(LanguageType languageType)
	{
		SetNewbestLabel();
		SetBestLabel();
		SetScoreLabel();
		SetUnlockLabel();
		SetPackageLabel();
		SetShareButtonLabel();
	}

	/// <summary>
	/// Widgets of the box offer and its confirm tip, filled in ViewInit.
	/// </summary>
	public class GroupBox
	{
		public GameObject obj;

		public UIButton btn;

		public UILabel btn_label;

		public UILabel Label_BoxBtn;

		public GameObject tips;

		public UIButton okBtn;

		public UIButton cancelBtn;

		public UILabel btn_label_ok;

		public UISprite Boxicon;

		public UITexture Box_Icon_Texture;

		public Camera_RenderTex cam;

		public Transform group_Box_Pos_NotFull;

		public Transform group_Box_Pos_Full;
	}

	/// <summary>
	/// Widgets of one ad-board slot. btn, pointLabel and promptLabel stay null when their child
	/// keys do not exist.
	/// </summary>
	public class GroupPoint
	{
		public GameObject obj;

		public UIButton btn;

		public UILabel pointLabel;

		public UILabel promptLabel;
	}

	/// <summary>
	/// Child objects of one gift button. m_button is what gets shown and animated, and m_text holds
	/// the UILabel.
	/// </summary>
	private class Button
	{
		public GameObject m_button;

		public GameObject m_center;

		public GameObject m_sprite;

		public GameObject m_text;
	}

	/// <summary>
	/// NULL has no entry in m_buttons and means all gift buttons are hidden.
	/// </summary>
	private enum ButtonType
	{
		PACKAGE,
		ADDSTAR,
		UNPACKAGE,
		UNLOCK,
		NULL
	}

	/// <summary>
	/// SwitchTips assigns MainBtnFun, Box, Turntable, GoldViewVideo and empty. OnClick_RewarGold
	/// also tests ShieldViewVideo.
	/// </summary>
	public enum ReportShowType
	{
		NON,
		GoldViewVideo,
		ShieldViewVideo,
		RemoveAD,
		DoneTask,
		NearDoneTask,
		NearChristmas,
		NotDoneTask,
		GetChristmas,
		Ranking_Above,
		Ranking_Top10,
		Ranking_Turntable,
		Box,
		empty,
		MainBtnFun,
		Turntable
	}

	/// <summary>
	/// Gold grants 200 stars and Diamond grants 5 diamonds in YieldDoVideoReward.
	/// </summary>
	public enum VedioRewardType
	{
		Gold,
		Diamond
	}
}
