/*
 * Shows the lamp dots on the map path leading to one level, together with that level's box data
 * and role figure. Init turns child sprites into PathItem entries keyed by a number parsed from
 * each name and lights or darkens them from the box data module. It also subscribes to unlock,
 * role-refresh and chapter-change events, which later relight the lamps or rebuild the role.
 * OnRefesh either lights every lamp at once or runs a coroutine that marks the path lit and lights
 * the lamps one by one. SetRole creates, replaces or destroys the role figure under rolePoint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LocalModels.Bean;

public class Level_PathItem : MonoBehaviour {

	/// <summary>
	/// 角色模块
	/// </summary>
	public UISprite rolePoint;
	private LevelRoleModule roleObj;
	
	// 某个宝箱的状态
	public enum BoxState
	{
		Opened          = 1,        // 已经打开
		Locked          = 2,        // 锁定状态
		Normal = 3,
		
	}
	
	//保存宝箱状态对应的图片精灵的字典
	public Dictionary<BoxState, string> BoxStateDic = new Dictionary<BoxState, string>()
	{{BoxState.Normal,"guanka_baoxiang001"},{BoxState.Locked,"guanka_baoxiang002"},{BoxState.Opened,"guanka_baoxiang003"}};



	public enum PathState
	{
		Light          = 1,
		Dark          = 2,
	}
	
	//保存路灯状态对应的图片精灵的字典
	public Dictionary<PathState, string> PathStateDic = new Dictionary<PathState, string>()
	{{PathState.Light,"ludeng_liang"},{PathState.Dark,"ludeng_an"}};

	[System.Serializable]
	public class PathItem
	{
	    public int ID;
		public UISprite Sprite_Icon;
		public UIButton Button_Box;
		public BoxCollider BCollider;
	}
	
	public int ChapterID;
	public int LevelID;
	public List<PathItem> ItemList;
	public Z_LevelBox_LevelBox LevelBoxData;
	public List<GameObject> spriteList; 
	/// <summary>
	/// Static, so one value is shared by every path item and decides whether OnRefeshPath plays the
	/// closing sound.
	/// </summary>
	public static bool IsShowNext = true;
	/// <summary>
	/// Gives both lists a non-null start before Init clears or replaces them.
	/// </summary>
	public Level_PathItem()
	{
		ItemList = new List<PathItem>();
		spriteList = new List<GameObject>();
	}
	
	// 模拟一个相当于构造函数的东西，因为MonoBehavior
	public void Init(List<GameObject> spriteList, int chapterId, int levelId)
	{
		ItemList.Clear();
		this.spriteList = spriteList;
		ChapterID = chapterId;
		LevelID = levelId;


		int count = spriteList.Count;
		for (int i = 0; i < count; i++)
		{
		    // The ID is the fifth underscore-separated part of the object name parsed as an int,
		    // so a name like a_b_c_d_3 gives 3. A name with fewer parts, or a non-number in that
		    // place, throws.
		    PathItem item = new PathItem
		    {
		         ID = int.Parse(spriteList[i].name.Split('_')[4]),
		         Sprite_Icon = spriteList[i].GetComponent<UISprite>(),
		         Button_Box = spriteList[i].GetComponent<UIButton>(),
		         BCollider = spriteList[i].GetComponent<BoxCollider>(),
		    };
		    if (!ItemList.Contains(item))
		    {
		        ItemList.Add(item);
		    }
		}
		
		LevelBoxData = LevelBoxDataModule.GetInstance.FindBoxByLevelID(LevelID);

		

		int itemCount = ItemList.Count;
        
	    // 设置路灯
		for (int i = 0; i < itemCount; i++)
		{
		    // Lamps are looked up by ID 1 to itemCount, so the parsed IDs must run from 1 without
		    // gaps; otherwise Find returns null and the next line throws.
		    PathItem item = ItemList.Find(c => c.ID == (i+1));
		    item.Sprite_Icon.spriteName = PathStateDic[PathState.Dark];
            item.Sprite_Icon.width = 25;
            item.Sprite_Icon.height = 25;
		    // Each lamp is first sized 25 by 25 and darkened, then lit when the module reports
		    // this level's path as lit. The button state sprites follow, so hovering or pressing
		    // keeps the same look.
		    if (LevelBoxDataModule.GetInstance.IsPathLight(LevelID))
		    {
		        item.Sprite_Icon.spriteName = PathStateDic[PathState.Light];
                LockButtonStyle(item.Button_Box, PathStateDic[PathState.Light]);
            }
		    else
		    {
		        item.Sprite_Icon.spriteName = PathStateDic[PathState.Dark];
                LockButtonStyle(item.Button_Box, PathStateDic[PathState.Dark]);
            }
		}


		// Each Init call replaces the listeners of the one before, and OnDestroy removes them. The
		// payload is parsed as an int, and any unlocked level above LevelID lights every lamp and
		// refreshes the role.
		RemoveListeners();
		onUnlockLevel = delegate(object obj)
		{
		    // The loop below reuses the itemCount captured from this Init call.
		    int unlockedLevel = int.Parse(obj.ToString());
            if (LevelID < unlockedLevel)
		    {
		        for (int i = 0; i < itemCount; i++)
		        {
		            PathItem item = ItemList.Find(c => c.ID == (i+1));
                    item.Sprite_Icon.spriteName = PathStateDic[PathState.Dark];
                    item.Sprite_Icon.width = 25;
                    item.Sprite_Icon.height = 25;
                    item.Sprite_Icon.spriteName = PathStateDic[PathState.Light];
                    LockButtonStyle(item.Button_Box, PathStateDic[PathState.Light]);
		        }
                SetRole();
            }
		};
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_Unlock_Level, onUnlockLevel);

        onRefreshRole = delegate (object obj)
		{
            SetRole();
        };
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleUnlock, onRefreshRole);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_ChangeChapter, onRefreshRole);

		// rolePoint serves only as parent and position for the role figure, so its own sprite is
		// turned off.
		if (rolePoint != null)
			rolePoint.enabled = false;
		SetRole();
	}
	
	private System.Action<object> onUnlockLevel;
	private System.Action<object> onRefreshRole;

	void OnDestroy()
	{
		// Unsubscribes, so the dispatcher keeps no delegates of a destroyed item.
		RemoveListeners();
	}

	void RemoveListeners()
	{
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_Unlock_Level, onUnlockLevel);
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_RoleUnlock, onRefreshRole);
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_ChangeChapter, onRefreshRole);
	}

	private System.Action callback;
	public void OnRefesh(System.Action callback)
	{
		// The callback is stored for OnRefeshPath, which runs it only in the animated branch.
		this.callback = callback;
		
		//设置盖子上的灯
		if (LevelBoxDataModule.GetInstance.IsPathLight(LevelID))
		{
		    // A path that is already lit skips the animation, clears the tween flag in
		    // CommonDefine and lights the lamps immediately.
		    CommonDefine.isPlayerLevelPathTween = false;
            int itemCount = ItemList.Count;
            for (int i = 0; i < itemCount; i++)
            {
                PathItem item = ItemList.Find(c => c.ID == (i + 1));
                item.Sprite_Icon.spriteName = PathStateDic[PathState.Light];
                item.Sprite_Icon.width = 25;
                item.Sprite_Icon.height = 25;
                LockButtonStyle(item.Button_Box, PathStateDic[PathState.Light]);

            }
        }
		else
		{
		    ZCoroutineController.CoroutineInit(ZCoroutineType.LevelPath, OnRefeshPath());
        }
	}
	
	IEnumerator OnRefeshPath()
	{
		// ColliderViewModule stays shown for the whole run and is hidden at the end. The path is
		// marked lit in the data after one frame, before any lamp changes. After a further 0.8
		// seconds the callback runs, then the lamps light 0.2 seconds apart with a sound each, so
		// three lamps finish about 1.4 seconds after the first frame.
		ColliderViewModule.Show();

		yield return new WaitForEndOfFrame();

		LevelBoxDataModule.GetInstance.SetPathLight(LevelID, true);
		yield return new WaitForSeconds(0.8f);
		
		if (null != callback)
			callback();
		
		
		int itemCount = ItemList.Count;
		for (int i = 0; i < itemCount; i++)
		{	
			ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Level_Point_Light", 1f);
		    PathItem item = ItemList.Find(c => c.ID == (i + 1));
            item.Sprite_Icon.spriteName = PathStateDic[PathState.Light];
            LockButtonStyle(item.Button_Box, PathStateDic[PathState.Light]);
            yield return new WaitForSeconds(0.2f);
		}

		if (IsShowNext)
		{
			ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Level_PointEnd_Light", 1f);
		}

	    ColliderViewModule.Hide();

	}
	private void OnVirualClickNextLevel()
	{
		// Without the custom pass panel, the level view closes and the next level starts at once.
		// Otherwise the panel is shown for the next level index, and both steps run only if its
		// callback reports true.
		if (!ZGameLauncher.instance.isOpenCustomspass)
		{
			ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LvlUI);
			
			ZModuleManager.GetLevelDataModule().StartNextLvl();
		}
		else
		{
				CustomspassViewModule.Show(delegate(bool result)
				{
					if (result == true)
					{
						ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LvlUI);
						ZModuleManager.GetLevelDataModule().StartNextLvl();
					}
				}, ZModuleManager.GetLevelDataModule().curLvl_Index + 1);
		}
	}
	
	private void LockButtonStyle(UIButton button, string spriteName)
	{
		if (button != null)
		{
		    // All four state sprites get the same name, so the button looks the same when hovered,
		    // pressed or disabled; a null button is skipped.
		    button.normalSprite = spriteName;
		    button.pressedSprite = spriteName;
		    button.hoverSprite = spriteName;
		    button.disabledSprite = spriteName;
		}
		
	}
	
	// 点击宝箱的响应事件
	public void OnClickBox(object obj)
	{
		// Levels without box data ignore the click. Otherwise the clicked object and the rewards
		// are handed to the box view through its static fields before Show.
		if (null == LevelBoxData)
			return;
		LevelBoxViewModule.Target = obj as GameObject;
		LevelBoxViewModule.Rewards = LevelBoxData.Rewards;
		LevelBoxViewModule.Show(); 
	}
	
	/// <summary>
	/// 设置当前关卡角色
	/// </summary>
	public void SetRole()
	{
		RoleDataElement record = ZModuleManager.GetRoleDataModule().GetRoleDataElementByLevel(LevelID);

		//儿童节简易版角色
		if (LevelID == 3)
		{
			// For level 3 the role is fixed to role ID 8, and it is dropped while the current
			// level element's ID is below 2, e.g. while on ID 1.
			record = ZModuleManager.GetRoleDataModule().GetRoleAsID(8);
			if (ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.ID < LevelID - 1) {
				record = null;
			}
		}

		// An unlocked role, or no role, removes any existing figure. A locked role replaces it
		// with a fresh instance under rolePoint, scaled by 120, and rolePoint is moved to the
		// role's level position.
		if (record != null && record.IsUnLock)
		{
			if(roleObj != null) Destroy(roleObj.gameObject);
			return;
		}		

		if(record != null)
		{
			if (roleObj != null)
				Destroy(roleObj.gameObject);
			roleObj = Instantiate(record.GetUIRole());
            roleObj.transform.parent = rolePoint.transform;
            roleObj.transform.localPosition = Vector3.zero;		
            roleObj.transform.localScale = Vector3.one * 120f;
            roleObj.role.transform.localPosition = new Vector3(0, 0, 1);

            ////设置该关卡角色再Map里的位置
            rolePoint.transform.localPosition = record.GetLevelPos();

			roleObj.SetData(record, false);
		}
		else
		{
			if(roleObj != null) Destroy(roleObj.gameObject);
		}
	}
}
