/*
 * Drives one prop slot in a pre-level selection panel. Init reads the prop's unlock level and
 * owned count from the level and props data modules, sets the lock, count, plus, star-cost and
 * check visuals, then plays a tween. OnClickCheck toggles selection when the prop is owned.
 * Otherwise it spends stars, offers a video view to cover a star shortfall, or stores PType in
 * PlayerPrefs and switches views. ToCheckStarCost settles a star-bought selection afterwards. The
 * wrapper properties map each state onto sprite, label and collider visibility, so every
 * referenced UI field must be assigned.
 */
using UnityEngine;

public class CustomspassItem : MonoBehaviour {
	
	/// <summary>
	/// PlayerPrefs key under which OnClickCheck stores the int value of PType before it closes this
	/// panel and opens the second one.
	/// </summary>
	public const string KEY_CUSSELECTEDID = "Key_CusSelectedId";
	
	public PropsDataModule.PropType PType = PropsDataModule.PropType.NewCannon;

	public UISprite Sprite_Icon;
	public string Icon
	{
		get
		{
			return Sprite_Icon.spriteName;
		}
		set
		{
			Sprite_Icon.spriteName = value;
		}
	}

	public bool CanClick
	{
		get
		{
			// Reads and writes the BoxCollider on the icon object, so that object must carry one
			// or this throws.
			return Sprite_Icon.GetComponent<BoxCollider>().enabled;
		}
		set
		{
			Sprite_Icon.GetComponent<BoxCollider>().enabled = value;
		}
	}

	public UISprite Sprite_Count_Bg;
	public bool ShowCount
	{
		get
		{
			return Sprite_Count_Bg.gameObject.activeSelf;
		}
		set
		{
			Sprite_Count_Bg.gameObject.SetActive(value);
		}
	}

	public UILabel Label_Count;
	public string Count
	{
		get
		{
			return Label_Count.text;
		}
		set
		{
			// The setter prefixes an x and the getter returns the label unchanged, so setting "3"
			// reads back as "x3".
			Label_Count.text = "x" + value;
		}
	}

	public UISprite Sprite_Check;
	public UISprite Sprite_Plus;
	public UISprite Sprite_Light;
	public UISprite Sprite_BtnBg;
	public bool Check
	{
		get
		{
			return Sprite_Check.enabled;
		}
		set
		{
			// One flag drives the check mark, the highlight and checkEffect together, so
			// checkEffect must be assigned before any write to Check.
			Sprite_Check.enabled = value;
			Sprite_Light.enabled = value;
			checkEffect.SetActive(value);
		}
	}
	public GameObject checkEffect;
	
	public GameObject costStarObj;
	
	public bool ShowStarCost
	{
		get
		{
			return costStarObj.gameObject.activeSelf;
		}
		set
		{
			costStarObj.gameObject.SetActive(value);
		}
	}
	public UISprite costIcon;
	public UILabel costNum;
	
	
	public bool IsPlus 
	{
		get
		{
			return Sprite_Plus.enabled;
		}
		set
		{
			Sprite_Plus.enabled = value;
		}
	}
	
	public UISprite Sprite_Lock;
	public UILabel Label_LockDesc;
	public bool IsLock 
	{
		get
		{
			return Sprite_Lock.gameObject.activeSelf;
		}
		set
		{
			Sprite_Lock.gameObject.SetActive(value);
			// Raises the lock sprite to depth 12 while locked and returns it to 8 otherwise. The
			// button background, icon and count label are hidden exactly while the lock and its
			// text are shown.
			Sprite_Lock.depth = value ? 12 : 8;
			Sprite_BtnBg.gameObject.SetActive(!value);
			Sprite_Icon.gameObject.SetActive(!value);
			Label_LockDesc.gameObject.SetActive(value);
			Label_Count.gameObject.SetActive(!value);
		}
	}
	public void SetLockDesc(int lv)
	{
		Label_LockDesc.text = ZLanguageManager.GetInfoByID(1123);
		// The fetched text has its XXXX placeholder replaced by lv + 1, so an unlock level of 4
		// displays 5.
		Label_LockDesc.text = Label_LockDesc.text.Replace("XXXX", (lv + 1).ToString());
	}
	
	public int PropCount
	{
		get
		{
			// Read from the props module on each access, so it reflects counts changed since Init.
			return PropsDataModule.GetInstance.GetPropCount(PType);
		}
	}
	
	
	public int GetProCostStar(PropsDataModule.PropType pt)
	{
		return PropsDataModule.GetInstance.GetShopCNumber(pt);
	}
	
	 public void CheckGoldColor()
    {
    }
	
	
	//--------------------
	
	public void Init()
	{
		ShowStarCost = false;
		int unlockLevel = GameDefine.KVP_Props[PType];
		
		// 解锁等级，简单粗暴
		if (!ZModuleManager.GetLevelDataModule().IsUnLockLevel(unlockLevel))
		{
			// A locked slot clears every other flag and disables clicks. The early return skips
			// the tween and the CheckProp reset below.
			IsLock = true;
			ShowCount = false;
			Check = false;
			IsPlus = false;
			this.CanClick = false;
			SetLockDesc(unlockLevel);
			return;
		}
		else
		{
			IsLock = false;
			this.CanClick = true;
		}
		
		// With none owned, the plus sign replaces the count; in star-cost mode the price label is
		// filled with the shop star cost.
		if (PropCount <= 0)
		{
			ShowCount = false;
			IsPlus = true;
			int cnum = GetProCostStar(PType);
			if (CustomspassViewModule.isCostStarUseTools)
			{
				Check = false;
				ShowStarCost = true;
				costNum.text = GetProCostStar(PType).ToString();
				CheckGoldColor();
			}
			else
			{
				Check = false;
			}
		}
		else
		{
			Check = false;
			IsPlus = false;
			Count = PropCount.ToString();
			// Check was set to false just above, so this always shows the count.
			ShowCount =  !Check;
			
		}
		
		// 解锁动画效果
		bool isUnLock = ZModuleManager.GetLevelDataModule().IsUnLockItem(PType);
		TweenElement te = null;
		// Tween 10 or 11 is chosen by whether the level data module reports the item unlocked; te
		// starts null, so ResetTweenElement supplies the element.
		if (isUnLock)
		{
			te = ViewTools.ResetTweenElement(te, this.transform, TweentriggerType.NON, 10);
			te.PlayForwardAsType(TweentriggerType.NON, 10);
		}
		else
		{
			te = ViewTools.ResetTweenElement(te, this.transform, TweentriggerType.NON, 11);
			te.PlayForwardAsType(TweentriggerType.NON, 11);
		}
		
		// Every branch that reaches here left Check false, so the module's checked flag for PType
		// is cleared to match.
		PropsDataModule.GetInstance.CheckProp(PType, false);
	}
	public void OnClickCheck()
	{
		// An owned prop only toggles selection and the module's checked flag. The count is hidden
		// while selected, and the item name in the panel is set or cleared.
		if (PropCount > 0)
		{
			// 有道具
			if (Check)
			{
				// 道具选中，点击取消选择
				ShowCount = true;
				Check = false;
				PropsDataModule.GetInstance.CheckProp(PType, false);
				ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<CustomspassViewModule>(ViewNames.CustomspassUI).SetItemName("", true);
			}
			else
			{
				// 道具未选中，点击选中
				ShowCount = false;
				Check = true;
				PropsDataModule.GetInstance.CheckProp(PType, true);
				ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
				int langId = PropsDataModule.GetInstance.GetShopLanguageID(PType);
				string propName = ZLanguageManager.GetInfoByID(langId);
				ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<CustomspassViewModule>(ViewNames.CustomspassUI).SetItemName(propName, false);
				// 新手处理
				if (ZTutorialManager.instance.getTutorialView() != null)
				{
					ZTutorialManager.instance.getTutorialView().StartTutorial(null);
				}
			}
		}
		else
		{
			// 无道具，消耗或者跳转key页面
			if (CustomspassViewModule.isCostStarUseTools)
			{
				// Unchecking calls DoConsumption with the positive cost, while checking passes the
				// negative cost, so a check followed by an uncheck nets to zero.
				if (Check)
				{
					Check = false;
					ViewTools.DoConsumption(GetProCostStar(PType), CurrencyType.star);
				}
				else
				{
					if (ZModuleManager.GetGameDataModule().StarCount >= GetProCostStar(PType))
					{
						Check = true;
						ViewTools.DoConsumption(-GetProCostStar(PType), CurrencyType.star);
					}
					else
					{
						// 扣除星星，激励视频获取相应星星支持
						int lackOfStarNum = GetProCostStar(PType) - ZModuleManager.GetGameDataModule().StarCount;
						// The shortfall is cost minus current stars, e.g. cost 5 with 3 stars
						// gives 2. The callback refreshes the slot through Init whatever the
						// result, and on success calls OnClickCheck again so the purchase is
						// retried with the new star total.
						CustomspassVideoViewModule.Show(ViewTools.GetPropName(this.PType), ZLanguageManager.GetInfoByID(1243).Replace("XXX", ViewTools.GetAddPropOnVideo(PType).ToString()), ViewTools.GetPropIconName(this.PType), lackOfStarNum, delegate(bool isSuccess)
						{
							costNum.text = GetProCostStar(PType).ToString();
							CheckGoldColor();
							Init();
							if(isSuccess)
							{
							 OnClickCheck();
							}
						}, PType);
					}
				}
			}
			else
			{
				// 跳转购买钥匙页面
				PlayerPrefs.SetInt(CustomspassItem.KEY_CUSSELECTEDID, (int)PType);
				// Outside star mode, this panel is closed and the second panel opened; the stored
				// key tells that view which prop was picked.
				ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.CustomspassUI);
				ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.CustomspassUI_2);
			}
		}
	}
	public void ToCheckStarCost(bool use=true)
	{
		// Acts only when the prop is not owned, star-cost mode is on and the slot is checked,
		// which is the state a star purchase in OnClickCheck leaves behind.
		bool shouldSkip = false;
		if (PropCount > 0)
		{
			shouldSkip = true;
		}
		if (!CustomspassViewModule.isCostStarUseTools)
		{
			shouldSkip = true;
		}
		if (!Check)
		{
			shouldSkip = true;
		}
		if (shouldSkip)
		{
			return;
		}
		
		if (use)
		{
			// When use is true, the bought prop is committed as one owned and checked unit. When
			// false, the selection is undone and the positive cost is passed to DoConsumption, as
			// in the uncheck branch of OnClickCheck.
			PropsDataModule.GetInstance.SetPropCount(PType, 1);
			PropsDataModule.GetInstance.CheckProp(PType, true);
		}
		else
		{
			Check = false;
			ViewTools.DoConsumption(GetProCostStar(PType), CurrencyType.star);
		}
	}
}
