/*
 * Runs an eight-slot prize wheel window: ViewInit builds the prefab and binds slots to the first
 * eight turntable table records, and ViewOpen resets the state and starts the ambient light loop.
 * A spin is paid for in diamonds (onClick_DoRandom) or earned by a rewarded video (OnViewVideo).
 * Both paths get a 1-based slot from the data module and pass it to DoRandom. DoRandom locks the
 * view in the turnning state, plays YieldShowAnimation, grants the reward and opens the tips view.
 * mState is shared by every handler and gates new spins, light blinking and button refreshes while
 * the wheel animates.
 */
using System.Linq;

public class TurntableViewModule : IZViewInterface, ILanguage, ZEventExecute {
	/// <summary>
	/// Spin gate. DoRandom sets it to turnning, and it returns to idle only when the reward is
	/// granted. Click, video and refresh handlers all do nothing unless it is idle.
	/// </summary>
	private TurntableState mState;

	private UnityEngine.GameObject m_gameobject;
	private System.Collections.Generic.Dictionary<string, UnityEngine.GameObject> m_gameobjectDic;
	
	private UILabel lbl_coolDown;
	private UILabel lbl_Free;
	private UITexture tex_Christmas;
	private UISprite pic_TurntableGround;
	private UILabel Christmasnum;
	private UIButton ChristmasButton;
	private UILabel ChristmasOK;
	
	/// <summary>
	/// Per-slot arrays indexed 0..7. Slot i is bound to prefab objects with suffix i+1 and to
	/// ListTable[i].
	/// </summary>
	private UISprite[] arrayItemGround = new UISprite[8]; 
	private UISprite[] smallIcons = new UISprite[8];
	private UILabel[] lbls_Num = new UILabel[8];
	private UIBasicSprite[] pics_Icon = new UIBasicSprite[8];
	private UISprite[] pics_SpriteIcon = new UISprite[8];
	/// <summary>
	/// Two lights per slot on each ring: slot k is centred on light 2k, so slot 3 uses lights 5, 6
	/// and 7.
	/// </summary>
	private UISprite[] pics_OutsidePoint = new UISprite[16];
	private UISprite[] pics_InsidePoint = new UISprite[16];
	
	private UnityEngine.Transform TargetPos;
	private TweenPosition tween_Icon;
	private UIButton btn_Close;
	
	/// <summary>
	/// Set when an ad is shown and cleared only when OnViewVideo gets a non-null result, so
	/// repeated video clicks are ignored meanwhile.
	/// </summary>
	private bool isViewingVideo;
	
	public UnityEngine.GameObject group_noVideo;
	
	/// <summary>
	/// Pooled transform that is handed back to the skin pool on both open and close.
	/// </summary>
	private UnityEngine.Transform tempIconModel;

	private SelectRoleBehaviourScript roleSprite;
	public SelectRoleBehaviourScript RoleSprite
	{
		get
		{
			if(null == roleSprite)
			{
				// Looked up in the scene on first access and cached afterwards.
				roleSprite = UnityEngine.Object.FindObjectOfType<SelectRoleBehaviourScript>();
			}
			return roleSprite;
		}
	}

	private UISprite[] ball_arr = new UISprite[8];
	private UnityEngine.GameObject SmallBG;
	private UnityEngine.GameObject Arrow;
	
	private UIButton btn_Free;
	private UIButton btn_Video;
	private UIButton btn_Discount;
	private UIButton btn_Diamon;
	private UILabel Turntable_TimesRemain_2;
	
	private UILabel btn_ViewVideoSprite_Price_Discount;
	private UILabel btn_ViewVideoSprite_Price;
	private UILabel starSpriteLabel_Price;
	private UILabel Turntable_Time_2;
	
	private UISprite[] spBG = new UISprite[8];
	private UISprite[] spBG_Occlusion = new UISprite[8];

	/// <summary>
	/// Keeps the OnViewVideo listener registered at most once across repeated open/close cycles.
	/// </summary>
	private bool isAddViewVideo;

	public string GetName()
	{
		return "m_TurntableViewModule";
	}
	
	private bool IsActiveSelf
	{
		get
		{
			// False both before ViewInit and while the window is hidden.
			return null != m_gameobject && m_gameobject.activeSelf;
		}
	}
	
	public void ViewDestory()
	{
	}
	
	public UnityEngine.GameObject ViewInit()
	{
		m_gameobject = UnityEngine.Object.Instantiate(ZLoadManager.Load<UnityEngine.GameObject>("Prefabs/UIWindow/UITurntableUIView"));
		m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

		for(int i=0; i<8; i++)
		{
			// ListTable needs at least eight records; record i supplies slot i's icon, count and
			// currency sprite.
			LocalModels.Bean.Z_Turntable_table record = ZModuleManager.GetTurntableDataModule().ListTable[i];
			arrayItemGround[i] = m_gameobjectDic[string.Format("box_diban_{0}", i+1)].GetComponent<UISprite>();
			pics_Icon[i] = m_gameobjectDic[string.Format("pic_Icon_{0}", i+1)].GetComponent<UIBasicSprite>();
			// The icon object may not carry a UISprite, so the sprite name is only written when
			// one is present.
			pics_SpriteIcon[i] = m_gameobjectDic[string.Format("pic_Icon_{0}", i+1)].GetComponent<UISprite>();
			if(null != pics_SpriteIcon[i])
			{
				pics_SpriteIcon[i].spriteName = record.icon;
			}
			lbls_Num[i] = m_gameobjectDic[string.Format("lbl_Num_{0}", i+1)].GetComponent<UILabel>();
			lbls_Num[i].text = record.num.ToString();
			smallIcons[i] = m_gameobjectDic[string.Format("Sprite_small_{0}", i+1)].GetComponent<UISprite>();
			smallIcons[i].spriteName = ViewTools.currencyIcon((AwardType)record.type);
			ball_arr[i] = m_gameobjectDic["Ball_" + (i + 1)].GetComponent<UISprite>();
		}
		
		for(int i=0; i<16; i++)
		{
			pics_OutsidePoint[i] = m_gameobjectDic[string.Format("lightL{0}", i+1)].GetComponent<UISprite>();
			// The inner ring uses names lightL17..lightL32, so the outer ring is
			// lightL1..lightL16.
			pics_InsidePoint[i] = m_gameobjectDic[string.Format("lightL{0}", i + 1 + 16)].GetComponent<UISprite>();
		}
		
		btn_Close = m_gameobjectDic["btn_Close"].GetComponent<UIButton>();
		btn_Close.onClick.Add(new EventDelegate(onClick_Close));
		
		lbl_coolDown = m_gameobjectDic["lbl_coolDown"].GetComponent<UILabel>();
		lbl_Free = m_gameobjectDic["lbl_Free"].GetComponent<UILabel>();
		tex_Christmas = m_gameobjectDic["pic_Icon_1"].GetComponent<UITexture>();
		pic_TurntableGround = m_gameobjectDic["pic_TurntableGround"].GetComponent<UISprite>();
		Christmasnum = m_gameobjectDic["Christmasnum"].GetComponent<UILabel>();
		ChristmasOK = m_gameobjectDic["Christmasok"].GetComponent<UILabel>();
		ChristmasButton = m_gameobjectDic["ChristmasButton"].GetComponent<UIButton>();
		TargetPos = m_gameobjectDic["TargetPos"].transform;
		tween_Icon = m_gameobjectDic["tween_Icon"].GetComponent<TweenPosition>();
		group_noVideo = m_gameobjectDic["group_noVideo"];
		
		// These listeners are added on every ViewInit and are not removed by ViewClose.
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshBlinkOne, e_RefreshBlinkOne);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshTime, OnRefreshTime);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshTurntableDataTime, OnRefreshTurntableDataTime);
		
		SmallBG = m_gameobjectDic["SmallBG"];
		Arrow = m_gameobjectDic["Arrow"];
		
		btn_Free = m_gameobjectDic["btn_Free"].GetComponent<UIButton>();
		btn_Video = m_gameobjectDic["btn_Video"].GetComponent<UIButton>();
		btn_Discount = m_gameobjectDic["btn_Discount"].GetComponent<UIButton>();
		btn_Diamon = m_gameobjectDic["btn_Diamon"].GetComponent<UIButton>();
		
		// Assigning onClick replaces any handler already on the listener, so only these four run.
		UIEventListener.Get(btn_Free.gameObject).onClick = OnClickFree;
		UIEventListener.Get(btn_Video.gameObject).onClick = OnClickVideo;
		UIEventListener.Get(btn_Discount.gameObject).onClick = OnClickDiscount;
		UIEventListener.Get(btn_Diamon.gameObject).onClick = OnClickDiamon;

		Turntable_TimesRemain_2 = m_gameobjectDic["Turntable_TimesRemain_2"].GetComponent<UILabel>();
		btn_ViewVideoSprite_Price_Discount = m_gameobjectDic["btn_ViewVideoSprite_Price_Discount"].GetComponent<UILabel>();
		btn_ViewVideoSprite_Price = m_gameobjectDic["btn_ViewVideoSprite_Price"].GetComponent<UILabel>();
		starSpriteLabel_Price = m_gameobjectDic["starSpriteLabel_Price"].GetComponent<UILabel>();
		Turntable_Time_2 = m_gameobjectDic["Turntable_Time_2"].GetComponent<UILabel>();
		
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.Turntable_Miss_Left_Time, OnTurntable_Miss_Left_Time);
		
		for(int i=0; i<8; i++)
		{
			spBG[i] = m_gameobjectDic["bg_Img_" + (i + 1)].GetComponent<UISprite>();
			// Each background has a twin whose name carries the " (1)" suffix;
			// RefreshSPBG_Occlusion toggles the twins.
			spBG_Occlusion[i] = m_gameobjectDic["bg_Img_" + (i + 1) + " (1)"].GetComponent<UISprite>();
		}
		
		return m_gameobject;
	}
	
	public void ViewOpen()
	{
		if(tempIconModel != null) 
		{
			PoolManager.instance.poolSkin.Despwan(tempIconModel);
			tempIconModel = null;
		}
		
		// Resets the gate on open in case the view was closed while a spin was recorded as
		// running.
		mState = TurntableState.idle;

		if (!isAddViewVideo)
		{
			isAddViewVideo = true;
			EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
		}

		// Runs the new-day check at once instead of waiting for the next timer event.
		OnRefreshTime(null);
		RefreshBtns();
		
		// Starts the ball-light coroutine, which stops by itself once the window is deactivated.
		ZCoroutineController.CoroutineInit(ZCoroutineType.Turntable_ChangeLight, ChangeLight());
		
		// With index -1 and Positive true, no slot matches, so every occlusion layer is hidden.
		RefreshSPBG_Occlusion(-1, true);
		
		isViewingVideo = false;
	}
	
	#region 刷新界面背景
	private void RefreshSPBG()
	{
	}
	//正/反向遮挡层
	private void RefreshSPBG_Occlusion(int index, bool Positive = true)
	{
		// Positive shows only the given slot's layer; otherwise it shows every layer except that
		// slot. For example, (2, false) covers slots 0, 1 and 3..7.
		for(int i=0; i<8; i++)
		{
			spBG_Occlusion[i].gameObject.SetActive
			(
				Positive ? index == i : !(index == i)
			);
		}
	}
	#endregion
	
	#region 刷新按钮
	private void RefreshBtns()
	{
		// The price grows by 5 per turn already used: TurnTimes 0 costs 5 and TurnTimes 3 costs
		// 20. The remaining count is 20 minus TurnTimes.
		starSpriteLabel_Price.text = (5 * ZModuleManager.GetTurntableDataModule().TurnTimes + 5).ToString();	
		Turntable_TimesRemain_2.text = (20 - ZModuleManager.GetTurntableDataModule().TurnTimes).ToString();

		// Once 20 turns are used, turnsLeft reaches 0 and the diamond button is disabled.
		int turnsLeft = 20 - ZModuleManager.GetTurntableDataModule().TurnTimes;
		btn_Diamon.isEnabled = turnsLeft > 0;
	}

	private void SetBtn_turnState(bool free, bool video, bool discount, bool diamon)
	{
		btn_Free.gameObject.SetActive(free);
		btn_Video.gameObject.SetActive(video);
		btn_Discount.gameObject.SetActive(discount);
		btn_Diamon.gameObject.SetActive(diamon);
	}
	
	private void StartTurning()
	{
		// Hiding the close button keeps the window open while the spin animation and reward
		// callback run.
		btn_Close.gameObject.SetActive(false);
	}
	
	private void EndTurning()
	{
		btn_Close.gameObject.SetActive(true);
		
		// Refreshes the price and remaining labels after TurnTimes changed.
		RefreshBtns();
	}
	#endregion
	
	public void ViewClose()
	{
		// Removes the video listener so a reward arriving while the window is closed triggers no
		// spin.
		if (isAddViewVideo)
		{
			isAddViewVideo = false;
			EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
		}

		if(tempIconModel != null) 
		{
			PoolManager.instance.poolSkin.Despwan(tempIconModel);
			tempIconModel = null;
		}
	}
	
	public void RegisterEvents(ZEventManager eventSystem)
	{
	}
	
	public void OperateEvent(ZEventData eventObject)
	{
	}
	
	//onclick
	void OnClickFree(UnityEngine.GameObject obj)
	{
		// The free, discount and diamond buttons all go through onClick_DoRandom, which charges
		// the diamond price.
		onClick_DoRandom();
	}
	
	void OnClickVideo(UnityEngine.GameObject obj)
	{
		OnClickViewVideo();
	}
	
	void OnClickDiscount(UnityEngine.GameObject obj)
	{
		onClick_DoRandom();
	}
	
	void OnClickDiamon(UnityEngine.GameObject obj)
	{
		onClick_DoRandom();
	}
	
	void OnTurntable_Miss_Left_Time(object obj)
	{
		// Formats left_turn_main_btn seconds as "hh:mm:ss" and drops the first three characters,
		// so 125 seconds gives "00:02:05" and then "02:05".
		Turntable_Time_2.text = new System.TimeSpan(0, 0, ZModuleManager.GetTurntableDataModule().left_turn_main_btn).ToString().Remove(0, 3);
	}
	
	bool IsAreadyVideo()
	{
		return IronSourceEvents.Instance.isReadyVideoAd();
	}

	void OnClickViewVideo()
	{
		// The analytics event is sent before the guards, so it is counted even when the request is
		// then rejected.
		UmengUtils.m_builder.SendMessageByID(GAEventType.UI_shipinchoujiang);
		
		if (mState != TurntableState.idle) return;
		
		if (isViewingVideo) return;
		
		// Returns early when ShowConnectTips reports true.
		if (ViewTools.ShowConnectTips()) return;
		
		// If no ad is ready, a prompt is shown and isViewingVideo stays false, so the player can
		// try again.
		if (!IsAreadyVideo())
		{
			ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(1002));
		}
		else
		{
			// The flag is set before the ad starts, so extra clicks while it plays return early.
			isViewingVideo = true;
			IronSourceEvents.Instance.showVideoAD();
		}
	}

	void OnViewVideo(object mValue)
	{
		// Null payloads are ignored and leave isViewingVideo set.
		if (null == mValue)
		{
			return;
		}
		isViewingVideo = false;
		VideoCallBack result = (VideoCallBack)mValue;
		if (result == VideoCallBack.Reward)
		{
			UmengUtils.m_builder.SendMessageByID(GAEventType.UI_shipinchoujiangok);
			// A rewarded spin skips the diamond charge and does not increment TurnTimes. A
			// negative result from DoRandom means no spin happens.
			int _ranResult = ZModuleManager.GetTurntableDataModule().DoRandom();
			if (_ranResult >= 0)
			{
				DoRandom(_ranResult);
			}
		}
	}
	
	private void OnRefreshTurntableDataTime(object obj)
	{
		// Skips the refresh during a spin so the labels are not changed mid-animation; EndTurning
		// refreshes them afterwards.
		if (mState != TurntableState.idle)
			return;
		RefreshBtns();
	}
	
	private void OnRefreshTime(object obj)
	{
		if (!IsActiveSelf) return;
		// When the data module reports a new day, its per-day data is reset through SetNewData.
		if (ZModuleManager.GetTurntableDataModule().IsNewDay())
		{
			ZModuleManager.GetTurntableDataModule().SetNewData();
		}
	}
	
	private void e_RefreshBlinkOne(object mValue)
	{
		if (mState == TurntableState.idle)
		{ 
			// Alternates the rings by parity. With blinkOne 0, inner lights 0, 2, 4… and outer
			// lights 1, 3, 5… are lit, and odd values swap them.
			int blinkOne = (int)mValue;
			for (int i = 0; i < 16; ++i)
			{
				pics_InsidePoint[i].gameObject.SetActive((i + blinkOne) % 2 == 0);
				pics_OutsidePoint[i].gameObject.SetActive((i + blinkOne + 1) % 2 ==0);	
			}
		}
	}
	
	private void onClick_Close()
	{
		ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
	}
	
	private void onClick_DoRandom()
	{
		// Ignores clicks while a spin is in progress.
		if (mState != TurntableState.idle) return;

		bool isTurning = false;

		// The cost is passed as a negative amount: with TurnTimes 2 it is -15 diamonds.
		ViewTools.DoConsumption(-1 * (5 * ZModuleManager.GetTurntableDataModule().TurnTimes + 5), CurrencyType.Diamonds, (result) =>
		{
			if (result)
			{
				isTurning = true;
				ZModuleManager.GetTurntableDataModule().TurnTimes++;
			}
			else
			{
				ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(1040));
			}
		});

		// isTurning becomes true only if DoConsumption invoked the callback with success before
		// returning, so the spin starts only then.
		if (!isTurning) return;

		int _ranResult = ZModuleManager.GetTurntableDataModule().DoRandom();
		if (_ranResult >= 0)
		{
			DoRandom(_ranResult);
		}
	}
	
	private void DoRandom(int _ranResult)
	{
		// The analytics event name is suffixed with the number of spins used, which is the total
		// minus the remaining count.
		int _nowClickTimes = ZModuleManager.GetTurntableDataModule().GetTotalTimes() - ZModuleManager.GetTurntableDataModule().GetLeftTotalTimes();
		UmengUtils.m_builder.SendMessageByID(GAEventType.Turntable_ + _nowClickTimes);
		
		// TurnTimes was already incremented on the paid path, so this label shows the updated
		// count.
		Turntable_TimesRemain_2.text = (20 - ZModuleManager.GetTurntableDataModule().TurnTimes).ToString();
		EventDispatcher.Instance.InvokeTrigger(EventNameList.Turntable_Get_One, 0);
		StartTurning();
		mState = TurntableState.turnning;

		ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/kaishi", 1);

		// Runs the wheel animation first and only then grants and shows the reward.
		KEngine.KAsync.Start().
				Coroutine(YieldShowAnimation(_ranResult)).
				Then(() =>
		{
			LocalModels.Bean.Z_Turntable_table _reward = ZModuleManager.GetTurntableDataModule().GetReward(_ranResult);
			TurnReward _mReward = new TurnReward();
			_mReward.num = _reward.num;
			_mReward.spriteName = _reward.icon;
			_mReward.type = _reward.type;

			UnityEngine.Debug.Log("AwardType : " + (AwardType)_reward.type);
			// Role pieces are granted immediately and mState returns to idle without any icon
			// flight.
			if(_reward.type == (int)AwardType.Rolepiece)  //get coat
			{
				mState = TurntableState.idle;
				//roll icon
				int _awardRoleID = ExtendTools.ListIntRandIndexForWeight
				(ExtendTools.ListStringToInt(_reward.weightPiece, ';'));				
				ViewTools.DoAward((AwardType)_reward.type, _reward.num, _awardRoleID + 1);

				LocalModels.Bean.Z_Item_Award _record = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Item_AwardModelInstance().GetAllElements().FirstOrDefault(item => item.roleID == _awardRoleID + 1);
                    
				if(_record != null)
				{
					_mReward.spriteName = _record.icon;
				}
			}
			else
			{
				float _holdTime = 0;
				// Only type 4 plays the icon flight, and the award is delayed by the tween
				// duration. Other types use a hold time of 0.
				if (_reward.type == 4)
				{
					_holdTime = tween_Icon.duration;
					tween_Icon.gameObject.GetComponent<UISprite>().spriteName = _reward.icon;
					// TargetPos serves as a scratch transform that turns each world position into
					// the local coordinates the tween uses. _ranResult is 1-based, hence the -1.
					TargetPos.position = pics_Icon[_ranResult - 1].transform.position;
					tween_Icon.from = TargetPos.localPosition;
						
					TargetPos.position = Christmasnum.transform.position;
					tween_Icon.to = TargetPos.localPosition;
						
					tween_Icon.gameObject.SetActive(true);
					tween_Icon.ResetToBeginning();
					tween_Icon.Play(true);
				}
					
				// Grants the reward and reopens the gate after the hold time, then hides the
				// flying icon.
				KEngine.KAsync.Start().
					WaitForSeconds(_holdTime).
					Then(() =>
				{
					mState = TurntableState.idle;
					ViewTools.DoAward((AwardType)_reward.type, _reward.num);
					tween_Icon.gameObject.SetActive(false);
				});
			}
			// EndTurning runs before the delayed award, so the close button may return while
			// mState is still turnning.
			EndTurning();
			TurntableTipsViewModule._reward = _reward;
			TurntableTipsViewModule.Reward = _mReward;
			ZEntity<ZViewSystemManager>.GetEntity().OpenView("TurntableTipsViewModule");
		});

		// Incremented synchronously, before the animation finishes.
		ZModuleManager.GetTurntableDataModule().TurnTableTimes ++;
	}

	/// <summary>
	/// Animates the highlight around the wheel so that it stops on 1-based slot mID. It first spins
	/// fast for two seconds, then decelerates onto the target and flashes the winner. It ends by
	/// restoring every slot's visuals.
	/// </summary>
	System.Collections.IEnumerator YieldShowAnimation(int mID)
	{
		Arrow.SetActive(false);
		float holdTime = 0.01f;
		float mHoldTime = UnityEngine.Time.time + 2;
		// Random starting slot, so the fast phase begins anywhere on the wheel.
		int stepCount = UnityEngine.Random.Range(0, 8);

		while(mHoldTime > UnityEngine.Time.time)
		{
			stepCount ++;
			if(stepCount > 7)
			{
				stepCount = 0;
			}
			ShowTurnIndexAsID(stepCount % 8);
			ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/guocheng", 1);
			yield return new UnityEngine.WaitForSeconds(holdTime);
		}
		
		// index lies in -14..-7, and the slot mapping below makes index s-14 show slot s+1. The
		// slow phase therefore continues from the next slot, for example stepCount 3 gives index
		// -11 and shows slot 4.
		int index = stepCount - 14;

		// The loop ends once slot mID-1 has been shown, when index reaches mID+1. That takes
		// between mID+8 and mID+15 slow steps.
		while(index != mID + 1)
		{
            // Each delay grows by 0.07 divided by the remaining distance, so the increments rise
            // as the target nears. The last step adds the full 0.07, because the divisor is at
            // least 1 inside the loop.
            holdTime += 0.07f / (mID + 1 - index);
			if(index > 0)
			{
				// Maps positive index to slot (index%8)-1, wrapping 0 to 7: index 1 gives 0 and 8
				// gives 7. Non-positive index uses 7-|index%8|: -1 gives 6 and 0 gives 7.
				int _indexId = UnityEngine.Mathf.Abs(index % 8) - 1;
				if (_indexId < 0) _indexId = 7;
				ShowTurnIndexAsID(_indexId);
			}
			else
			{
				ShowTurnIndexAsID(7 - UnityEngine.Mathf.Abs(index % 8));
			}
			ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/guocheng", 1);
			index ++;
			yield return new UnityEngine.WaitForSeconds(holdTime);
		}
		
		// Keeps the winning slot at full colour and dims the others, hiding their counts.
		for (int i = 0; i < 8; i++)
		{
			if (i == mID - 1)
			{
				pics_Icon[i].color = UnityEngine.Color.white;
			}
			else
			{
				lbls_Num[i].gameObject.SetActive(false);
				pics_Icon[i].color = ExtendTools.HexToColor("545454FF");
			}
		}
		
		LocalModels.Bean.Z_Turntable_table _reward = ZModuleManager.GetTurntableDataModule().GetReward(mID);	
		if (_reward.type == (int)AwardType.Diamonds)
		{
			ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/JieShu2", 1);
		}
		else
		{
			ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/JieShu1", 1);
		}
		pic_TurntableGround.gameObject.SetActive(true);
		ExtendTools.TweenColorPlay(arrayItemGround[mID - 1].transform, true, null, true);
		KEngine.KAsync.Start().Coroutine(YieldShowFast(mID));
		ExtendTools.TweenScalePlay(pics_Icon[mID - 1].transform, true, null, true);
		
		//set top image Reverse
		RefreshSPBG_Occlusion(mID - 1, false);
		
		// Swaps the winner's background between the two sprites and restores the old name after
		// the colour tween finishes.
		string oldName = spBG[mID - 1].spriteName;
		string newName = "ScoreUI_Rotary table2";
		if(oldName == newName)
		{
			newName = "ScoreUI_Rotary table1";
		}
		else
		{
			newName = "ScoreUI_Rotary table2";
		}
			
		spBG[mID - 1].spriteName = newName;
		
		// The flash phase lasts exactly the slot's TweenColor duration, the same span
		// YieldShowFast uses.
		yield return new UnityEngine.WaitForSeconds(arrayItemGround[mID - 1].GetComponent<TweenColor>().duration);
		
		spBG[mID - 1].spriteName = oldName;
		
		pic_TurntableGround.gameObject.SetActive(false);
		Arrow.SetActive(true);
		
		// Hides all occlusion layers again after the reversed highlight.
		RefreshSPBG_Occlusion(-1, true);

		for (int i = 0; i < 8; i++)
		{
			pics_Icon[i].color = UnityEngine.Color.white;
			lbls_Num[i].gameObject.SetActive(true);
			arrayItemGround[i].gameObject.SetActive(false);
			arrayItemGround[i].color = UnityEngine.Color.white;
		}
		
		// Re-evaluates the diamond button with the same 20-turn limit as RefreshBtns.
		int turnsLeft = 20 - ZModuleManager.GetTurntableDataModule().TurnTimes;
		btn_Diamon.isEnabled = turnsLeft > 0;
	}
	
	System.Collections.IEnumerator YieldShowFast(int mID)
	{
		// Chases the lights every 0.05 s for the length of the winning slot's colour tween,
		// alongside the flash.
		float mEndTime = UnityEngine.Time.time + arrayItemGround[mID - 1].GetComponent<TweenColor>().duration;
		int indexAll = 0;
		while (mEndTime > UnityEngine.Time.time)
		{
			indexAll ++;
			for (int i = 0; i < 16; ++i)
			{
				pics_InsidePoint[i].gameObject.SetActive((i + indexAll) % 2 == 0);
				pics_OutsidePoint[i].gameObject.SetActive((i + indexAll + 1) % 2 ==0);	
			}
			yield return new UnityEngine.WaitForSeconds(0.05f);
		}
	}
	
	private void ShowTurnIndexAsID(int mID)
	{
		for (int i = 0; i < 16; ++i)
		{
			pics_InsidePoint[i].gameObject.SetActive(false);
			pics_OutsidePoint[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < 8; ++i)
		{
			arrayItemGround[i].gameObject.SetActive(false);
		}

		// Lights the slot's centre light and both neighbours on each ring, wrapping at the ends:
		// slot 0 uses lights 15, 0 and 1, and slot 7 uses 13, 14 and 15.
		int centerIndex = mID * 2;
		int previousIndex = centerIndex - 1;
		if (previousIndex < 0) previousIndex = 15;
		int nextIndex = centerIndex + 1;
		if (nextIndex > 15) nextIndex = 0;

		pics_InsidePoint[centerIndex].gameObject.SetActive(true);
		pics_InsidePoint[previousIndex].gameObject.SetActive(true);
		pics_InsidePoint[nextIndex].gameObject.SetActive(true);
		pics_OutsidePoint[centerIndex].gameObject.SetActive(true);
		pics_OutsidePoint[previousIndex].gameObject.SetActive(true);
		pics_OutsidePoint[nextIndex].gameObject.SetActive(true);
		arrayItemGround[mID].gameObject.SetActive(true);
	}
	
	private System.Collections.IEnumerator ChangeLight()
	{
		// Waits one frame before checking activeSelf.
		yield return null;
		bool light = false;
		// Flips the eight ball sprites every 0.2 s, alternating even and odd positions, until the
		// window is deactivated.
		while (m_gameobject.activeSelf)
		{
			for (int i = 0; i < 8; ++i)
			{
				if (light)
				{
					ball_arr[i].spriteName = i % 2 == 0 ? "ScoreUI_raffle3" : "ScoreUI_raffle4";
				}
				else
				{
					ball_arr[i].spriteName = i % 2 == 0 ? "ScoreUI_raffle4" : "ScoreUI_raffle3"; 
				}
			}
			yield return new UnityEngine.WaitForSeconds(0.2f);
			light = !light;
		}
	}
	
	public void OnLanguageChange()
	{
	}
	
	public void OnLanguageChange(LanguageType languageType)
	{
	}
}
