/*
 * Shows the ladder rank-promotion screen: one pooled item per ladder result laid out on a scroll
 * grid, followed by a short timed animation that lights up the newly reached rank and then reveals
 * the reward panel. ViewInit builds the window and its rung items once, keyed by ladder ID;
 * ViewOpen refreshes them and runs a chain of KAsync delays. The chain centers on the current
 * rung, marks it as achieved, moves a marker effect from the previous rung to it, then shows the
 * rewards. Opening the chest raises On_CloseBoxView, which reveals the close button. Closing
 * reports the result to the game controller and closes the view by its registered name.
 */
using System.Collections.Generic;
using UnityEngine;
using KEngine;
using LocalModels;
using LocalModels.Bean;

public class LadderInstantViewModule : IZViewInterface, ILanguage, ZEventExecute
{
	#region UI
	/// <summary>
	/// Cached widget references for one spawned rung item, found by fixed child paths in ViewInit,
	/// so ViewOpen does not need to search the hierarchy again.
	/// </summary>
	public struct LadderInstantItem
	{
		public Transform transform;
		public UISprite Ladder_IP_Icon_Img_icon;
		public UILabel Ladder_IP_Icon_Img_iconlv;

		public UISprite pic_LadderResult_Icon;

		public UILabel lbl_saveUpdate;
		public UISprite pic_Locked;
		public UISprite pic_bg;

		public Transform group_EffectPos;

		public GameObject UIEffect_jieshuan;
		public TweenScale tweenSclgroup_huizhang;

		public UISprite group_BG_1;
		public UISprite group_BG_2;
		public UISprite group_BG_On;
		public UISprite group_BG_Off;

		public UILabel lbl_saveUpdate_Off;
		public UISprite pic_bg_Off;

		public UILabel lbl_RankName;
	}

	/// <summary>
	/// The "_up" pair shows the newly reached rank; the plain pair below shows the rank one ID
	/// lower.
	/// </summary>
	UISprite Ladder_IP_Icon_Img_1_up;
	UILabel Ladder_IP_Icon_Img_2_up;

	UISprite Ladder_IP_Icon_Img_1;
	UILabel Ladder_IP_Icon_Img_2;

	UILabel Ladder_IP_Reward_Star_Num;
	UILabel Ladder_IP_Reward_Diamond_Num;
	UITexture Ladder_IP_Reward_Chest_Icon;
	UIGrid UIGrid_Main;
	UICenterOnChild UICenter_Main;

	/// <summary>
	/// Keyed by LadderData.ID; the animation also looks up ID - 1, so it expects the previous rung
	/// to have an entry.
	/// </summary>
	Dictionary<int, LadderInstantItem> dicInstantItem = new Dictionary<int, LadderInstantItem>();
	/// <summary>
	/// Caches the chest render texture under key 1 across opens, so it is loaded only once.
	/// </summary>
	Dictionary<int, Camera_RenderTex> box_renderTexDic = new Dictionary<int, Camera_RenderTex>();

	private GameObject Group_LadderReward;

	UIButton btn_Ladder_IP_BtnClose;

	UIPanel panelScoll;
	#endregion

	private GameObject m_gameobject;
	private Dictionary<string, GameObject> m_gameobjectDic;

	private TweenElement te_effect;

	/// <summary>
	/// Pooled marker effect spawned when the grid first centers; it is returned to the pool in the
	/// reward step or in ViewClose, whichever runs first.
	/// </summary>
	private Transform myEffect;

	public LadderInstantViewModule()
	{
	}

	public string GetName()
	{
		// Must match the name passed to CloseView in OnClick_Ladder_IP_BtnClose.
		return "LadderInstantViewModule";
	}

	public void ViewDestory()
	{
	
	}
	/// <summary>
	/// Widget lookups go through the name-to-object map built from the instantiated prefab, so
	/// every listed child name must exist in the prefab.
	/// </summary>
	public GameObject ViewInit ()
	{
		m_gameobject = GameObject.Instantiate (ZLoadManager.Load<GameObject> ("Prefabs/UIWindow/UILadder_InstantPromotionUIView"));
		m_gameobjectDic = ViewTools.collectAllGameObjects (m_gameobject);
		Ladder_IP_Icon_Img_1 = m_gameobjectDic ["Ladder_IP_Icon_Img_1"].GetComponent<UISprite> ();
		Ladder_IP_Icon_Img_2 = m_gameobjectDic ["Ladder_IP_Icon_Img_2"].GetComponent<UILabel> ();
		Ladder_IP_Icon_Img_1_up = m_gameobjectDic ["Ladder_IP_Icon_Img_1_up"].GetComponent<UISprite> ();
		Ladder_IP_Icon_Img_2_up = m_gameobjectDic ["Ladder_IP_Icon_Img_2_up"].GetComponent<UILabel> ();

		Ladder_IP_Reward_Star_Num = m_gameobjectDic ["Ladder_IP_Reward_Star_Num"].GetComponent<UILabel> ();
		Ladder_IP_Reward_Diamond_Num = m_gameobjectDic ["Ladder_IP_Reward_Diamond_Num"].GetComponent<UILabel> ();
		Ladder_IP_Reward_Chest_Icon = m_gameobjectDic ["Ladder_IP_Reward_Chest_Icon"].GetComponent<UITexture> ();

		m_gameobjectDic ["Ladder_IP_BtnOK"].GetComponent<UIButton> ().onClick.Add (new EventDelegate (OnClick_Receive));

		Group_LadderReward = m_gameobjectDic["Group_LadderReward"];

		UIGrid_Main = m_gameobjectDic ["UIGrid_Main"].GetComponent<UIGrid> ();
		UICenter_Main = m_gameobjectDic ["UIGrid_Main"].GetComponent<UICenterOnChild> ();

		btn_Ladder_IP_BtnClose  = m_gameobjectDic ["btn_Ladder_IP_BtnClose"].GetComponent<UIButton>();
		btn_Ladder_IP_BtnClose.onClick.Add(new EventDelegate(OnClick_Ladder_IP_BtnClose));


		panelScoll = m_gameobjectDic["UIScrollView_Main"].GetComponent<UIPanel>();

		// Spawns one item per ladder result under the grid; assigning through the indexer means a
		// repeated ID replaces the earlier entry instead of throwing.
		foreach(var kvp in ZModuleManager.GetLadderDataModule ().dicLadderResult)
		{
			var item = PoolManager.instance.poolEffect.DoSpawn ("UIItemEffect_Ladder_Instan", UIGrid_Main.transform);
			dicInstantItem [kvp.Value.LadderData.ID] = new LadderInstantItem ()
			{
				transform = item,
				Ladder_IP_Icon_Img_icon = item.Find ("group_huizhang/Ladder_IP_Icon_Img_icon").GetComponent<UISprite> (),
				Ladder_IP_Icon_Img_iconlv = item.Find ("group_huizhang/Ladder_IP_Icon_Img_iconlv").GetComponent<UILabel> (),
				lbl_saveUpdate = item.Find ("group_duanwei/lbl_saveUpdate").GetComponent<UILabel> (),
				pic_LadderResult_Icon = item.Find ("group_duanwei/pic_LadderResult_Icon").GetComponent<UISprite> (),
				pic_Locked = item.Find ("group_huizhang/pic_Locked").GetComponent<UISprite> (),
				pic_bg = item.Find ("group_duanwei/pic_bg").GetComponent<UISprite> (),
				group_EffectPos = item.Find ("group_EffectPos").transform,
				UIEffect_jieshuan = item.Find ("group_EffectPos/UIEffect_jieshuan").gameObject,
				tweenSclgroup_huizhang = item.Find ("group_huizhang").GetComponent<TweenScale> (),
				group_BG_On = item.Find ("group_BG/group_BG_On").GetComponent<UISprite> (),
				group_BG_Off = item.Find ("group_BG/group_BG_Off").GetComponent<UISprite> (),
				lbl_saveUpdate_Off = item.Find ("group_duanwei/lbl_saveUpdate_Off").GetComponent<UILabel> (),
				pic_bg_Off = item.Find ("group_duanwei/pic_bg_Off").GetComponent<UISprite> (),
				group_BG_1 = item.Find ("group_BG/group_BG_1").GetComponent<UISprite> (),
				group_BG_2 = item.Find ("group_BG/group_BG_2").GetComponent<UISprite> (),
				lbl_RankName = item.Find ("group_duanwei/lbl_RankName").GetComponent<UILabel>()
			};
		}
		// Asks the grid to lay out the newly spawned children.
		UIGrid_Main.repositionNow = true;
		return m_gameobject;
	}
	public void ViewOpen()
	{
		
		// The scroll panel and item colliders stay disabled until the intro finishes, so the
		// player cannot drag or tap during it; colliders come back in the marker callback below.
		panelScoll.enabled = false;

		// A very large spring makes CenterOn jump almost at once; it is set back to 8 in the
		// reward step so later scrolling eases normally.
		UICenter_Main.springStrength = 999999f;

		Group_LadderReward.SetActive(false);

		this.btn_Ladder_IP_BtnClose.gameObject.SetActive(false);

		foreach(var kvp in ZModuleManager.GetLadderDataModule ().dicLadderResult)
		{
			int id = kvp.Value.LadderData.ID;
			dicInstantItem [id].transform.GetComponent<BoxCollider> ().enabled = false;
		}
			


		// Waits three frames before filling the items and centering, then continues after the grid
		// has laid them out.
		KAsync.Start ().WaitForFrames (3).Then (delegate {
			panelScoll.enabled = true;
			foreach(var kvp in ZModuleManager.GetLadderDataModule ().dicLadderResult)
			{				
				int id = kvp.Value.LadderData.ID;
				// ladderName holds a numeric language ID, so the name is read as an int and looked
				// up in ZLanguageManager.
				dicInstantItem[id].lbl_RankName.text = ZLanguageManager.GetInfoByID(int.Parse(kvp.Value.LadderData.ladderName));

				dicInstantItem [id].pic_Locked.gameObject.SetActive (!kvp.Value.IsComplate);
				dicInstantItem [id].group_BG_1.gameObject.SetActive (kvp.Value.IsComplate);
				dicInstantItem [id].group_BG_2.gameObject.SetActive (!kvp.Value.IsComplate);
				dicInstantItem [id].group_BG_On.gameObject.SetActive (false);
				dicInstantItem [id].group_BG_Off.gameObject.SetActive (true);
				dicInstantItem [id].lbl_saveUpdate_Off.gameObject.SetActive (!kvp.Value.IsComplate);
				dicInstantItem [id].pic_bg_Off.gameObject.SetActive (!kvp.Value.IsComplate);
				dicInstantItem [id].pic_bg.gameObject.SetActive (kvp.Value.IsComplate);
				dicInstantItem [id].pic_LadderResult_Icon.gameObject.SetActive (kvp.Value.IsComplate);
				// Completed rungs get the full icon, white level text and a score line; locked
				// rungs get the "_hui" icon, bluish text and a locked label.
				if (kvp.Value.IsComplate) {
					dicInstantItem [kvp.Value.LadderData.ID].Ladder_IP_Icon_Img_icon.spriteName = kvp.Value.LadderData.icon;
					dicInstantItem [kvp.Value.LadderData.ID].Ladder_IP_Icon_Img_iconlv.text = kvp.Value.LadderData.icon_lv;
					dicInstantItem [kvp.Value.LadderData.ID].Ladder_IP_Icon_Img_iconlv.color = ExtendTools.HexToColor("ffffffff");
				
					dicInstantItem [id].pic_Locked.spriteName = "UIItemEffect_Ladder_Instan";
					dicInstantItem [id].pic_LadderResult_Icon.spriteName = kvp.Value.GetIcon();
					// A negative score shows text 1166 alone; otherwise text 1165 is followed
					// directly by the score, e.g. score 12 gives text 1165 then "12".
					if (kvp.Value.ComplateScore < 0) {
						dicInstantItem [id].lbl_saveUpdate.text = ZLanguageManager.GetInfoByID (1166);
					} else {
						dicInstantItem [id].lbl_saveUpdate.text = string.Format ("{0}{1}", ZLanguageManager.GetInfoByID (1165), kvp.Value.ComplateScore);
					}
					dicInstantItem [kvp.Value.LadderData.ID].lbl_saveUpdate.gameObject.SetActive (true);
					dicInstantItem [kvp.Value.LadderData.ID].pic_bg.gameObject.SetActive (true);
				} else
				{
					dicInstantItem [kvp.Value.LadderData.ID].Ladder_IP_Icon_Img_icon.spriteName = string.Format("{0}_hui",kvp.Value.LadderData.icon);
					dicInstantItem [kvp.Value.LadderData.ID].Ladder_IP_Icon_Img_iconlv.text = kvp.Value.LadderData.icon_lv;
					dicInstantItem [kvp.Value.LadderData.ID].Ladder_IP_Icon_Img_iconlv.color = ExtendTools.HexToColor("93a8cdff");
					dicInstantItem [id].lbl_saveUpdate.text = ZLanguageManager.GetInfoByID (1011);
					dicInstantItem [id].pic_Locked.spriteName = "jnui4";
					dicInstantItem [id].pic_LadderResult_Icon.spriteName = "UIItemEffect_Ladder_Instan";

					dicInstantItem [kvp.Value.LadderData.ID].lbl_saveUpdate.gameObject.SetActive (false);
					dicInstantItem [kvp.Value.LadderData.ID].pic_bg.gameObject.SetActive (false);
				}

				// Resets every rung's effect and badge scale so the promotion tween starts from
				// its initial state on each open.
				dicInstantItem [kvp.Value.LadderData.ID].UIEffect_jieshuan.SetActive (false);
				dicInstantItem [kvp.Value.LadderData.ID].tweenSclgroup_huizhang.transform.localScale = dicInstantItem [kvp.Value.LadderData.ID].tweenSclgroup_huizhang.from;
			}
				
			// At 1.7 s the current rung's highlight background turns on; at 2.3 s it switches to
			// the achieved look.
			KAsync.Start ().WaitForSeconds (1.7f).Then (delegate {
				dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].group_BG_On.gameObject.SetActive (true);
			});
			KAsync.Start ().WaitForSeconds (2.3f).Then (delegate {
				dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].UIEffect_jieshuan.SetActive (true);

				dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].Ladder_IP_Icon_Img_icon.spriteName = ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.icon;
				dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].Ladder_IP_Icon_Img_iconlv.text = ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.icon_lv;

				dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].Ladder_IP_Icon_Img_iconlv.color = ExtendTools.HexToColor("ffffffff");
				dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].lbl_saveUpdate.gameObject.SetActive (false);
				dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].pic_bg.gameObject.SetActive (false);
				dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].lbl_saveUpdate.text = ZLanguageManager.GetInfoByID (1168);
				// Jumps the badge straight to the tween's end scale rather than playing the tween.
				dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].tweenSclgroup_huizhang.transform.localScale = dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].tweenSclgroup_huizhang.to;

				dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].group_BG_1.gameObject.SetActive (true);
				dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].group_BG_2.gameObject.SetActive (false);
				dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].group_BG_Off.gameObject.SetActive (false);
				dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].lbl_saveUpdate_Off.gameObject.SetActive (false);
				dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].pic_bg_Off.gameObject.SetActive (false);
				dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].pic_bg.gameObject.SetActive (false);
				dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].pic_LadderResult_Icon.gameObject.SetActive (false);
				dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].pic_Locked.gameObject.SetActive (false);
			});
			// One-shot handler for the first centering; it replaces itself with ViewOnCenter after
			// the marker moves, so later user scrolling only logs analytics.
			UICenter_Main.onCenter = (GameObject _obj) => {
				// For current rung ID 5, the marker starts at rung 4 and moves to rung 5.
				Transform _before = dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID - 1].transform;
				Transform _next = dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].transform;

				myEffect = PoolManager.instance.poolEffect.DoSpawn ("field_UIEffect_LadderMark", m_gameobject.transform);
				var _Tween = myEffect.GetComponent<TweenPosition> ();
				myEffect.parent = _before;
				myEffect.position = _before.position;

				KAsync.Start ().WaitForSeconds (1).Then (() => {

					// The marker is reparented to the target rung first, so both tween endpoints
					// are computed in the target's local space: the start point from the old world
					// position, the end point from the new one.
					myEffect.parent = _next;
					myEffect.position = _before.position;				
					_Tween.from = myEffect.localPosition;

					myEffect.position = _next.position;
					_Tween.to = myEffect.localPosition;

					_Tween.ResetToBeginning();
					ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/JieShu1", 1f);
					_Tween.Play(true);

					UICenter_Main.onCenter = ViewOnCenter;//设置下次滚屏回调

					foreach(var kvp in ZModuleManager.GetLadderDataModule ().dicLadderResult)
					{
						int id = kvp.Value.LadderData.ID;
						dicInstantItem [id].transform.GetComponent<BoxCollider> ().enabled = true;
					}

				});

			};
			// Triggers the onCenter handler above once the current rung is centered.
			UICenter_Main.CenterOn (dicInstantItem [ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID].transform);
		}).WaitForSeconds (3).Then(delegate {
			UICenter_Main.springStrength = 8f;
			Group_LadderReward.SetActive(true);
			ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/zhisheng_sound", 1f);
			// Subscribed here and removed in ViewClose; the handler reveals the close button after
			// the chest view closes.
			EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_CloseBoxView, On_CloseBoxView);

			Ladder_IP_Icon_Img_1_up.spriteName =  ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.icon;
			Ladder_IP_Icon_Img_2_up.text = ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.icon_lv;
			// The lower icon pair shows the rank one ID below the current one, read from the
			// ladder data module.
			Ladder_IP_Icon_Img_1.spriteName = ZModuleManager.GetLadderDataModule ().GetLadderDataAsID(ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID - 1).icon;
			Ladder_IP_Icon_Img_2.text = ZModuleManager.GetLadderDataModule ().GetLadderDataAsID(ZModuleManager.GetLadderDataModule ().LadderElement.LadderData.ID - 1).icon_lv;
			var _reward = ZModuleManager.GetGameController.ladderUpReward;
			if (_reward !=null) {
				Ladder_IP_Reward_Star_Num.text = string.Format("×{0}",_reward.gold);
				Ladder_IP_Reward_Diamond_Num.text = string.Format ("×{0}",_reward.diamond);
			}
			// Despawns the marker if it was spawned, so it does not stay on screen during the
			// reward panel.
			if (myEffect != null) {
				PoolManager.instance.poolEffect.DoDeSpawn(myEffect);
			}
			myEffect = null;
			Z_Box_Sheet1 elem = ZEntity<LocalModelManager>.GetEntity ().GetZ_Box_Sheet1ModelInstance ().GetElementById (1);
			if(!box_renderTexDic.ContainsKey(1)){
				box_renderTexDic [1] = Camera_RenderTex.LoadRenderTex (Ladder_IP_Reward_Chest_Icon.transform);
			}
			if (_reward != null) {
				ViewTools.ShowBox(Ladder_IP_Reward_Chest_Icon,Ladder_IP_Reward_Chest_Icon.transform,_reward.chest,box_renderTexDic[1]);
				ViewTools.SaveBoxData(_reward.chest);
			}
			// Clears the pending promotion-reward markers and the main-screen red dot once the
			// reward is shown.
			ZModuleManager.GetLadderDataModule ().SetShowRewardID (-1);
			ZModuleManager.GetLadderDataModule ().SetShowRewardType (-1);
			ZModuleManager.GetLadderDataModule ().SetIsMainRedPoint (false);
		});
	}

	private float nextSlideSendTime = 0f;
	/// <summary>
	/// Throttles the slide analytics event to at most one per 2 seconds; since nextSlideSendTime
	/// starts at 0, the first slide always sends.
	/// </summary>
	public void ViewOnCenter(GameObject go)
	{
		if (Time.time > nextSlideSendTime) {
			nextSlideSendTime = Time.time + 2f;
			UmengUtils.m_builder.SendMessageByID (GAEventType.UI_Slide_LadderInstant);
		}
	}

	/// <summary>
	/// Returns the marker to the pool and drops the box-view listener.
	/// </summary>
	public void ViewClose()
	{
		if (myEffect != null) {
			PoolManager.instance.poolEffect.DoDeSpawn(myEffect);
		}
		myEffect = null;
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_CloseBoxView, On_CloseBoxView);
	}

	/// <summary>
	/// Resolves the box data module through the data system controller on each access.
	/// </summary>
	private BoxDataModule BoxDM
	{
		get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule); }
	}

	#region ZEventExecute
	public void RegisterEvents(ZEventManager eventSystem)
	{
	}

	public void OperateEvent(ZEventData eventObject)
	{ 
	}
	#endregion
	/// <summary>
	/// Reports the promotion result to the game controller before closing this view.
	/// </summary>
	private void OnClick_Ladder_IP_BtnClose(){
		ZModuleManager.GetGameController.LadderUpResult();
		ZEntity<ZViewSystemManager>.GetEntity().CloseView("LadderInstantViewModule");
	}

	/// <summary>
	/// Once the chest view closes, the reward group is hidden and the close button becomes
	/// available, so the player leaves only after opening the chest.
	/// </summary>
	private void On_CloseBoxView(object mValue)
	{
		btn_Ladder_IP_BtnClose.gameObject.SetActive(true);
		Group_LadderReward.SetActive (false);
	}

	/// <summary>
	/// Opens the box view for the chest in the pending promotion reward.
	/// </summary>
	private void OnClick_Receive()
	{
		Z_Ladder_Reward _reward = ZModuleManager.GetGameController.ladderUpReward;

		ViewTools.OpenBoxView(false,_reward.chest);
	}
	#region ILanguage
	/// <summary>
	/// Rank names are set only in ViewOpen, so a language change takes effect the next time the
	/// view opens.
	/// </summary>
	public void OnLanguageChange()
	{
	}

	public void OnLanguageChange(LanguageType languageType)
	{

	}
	#endregion
}
