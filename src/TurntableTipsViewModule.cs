/*
 * Shows the result pop-up for a turntable prize, driven by static fields that callers fill before
 * the view opens. ViewOpen closes at once when _reward is null. Otherwise, when listReward holds
 * more than one prize, it spawns one pooled item per prize into the grid; if not, it sets up the
 * single item1 slot according to Reward.type. SetData instead shows a role model in roleContainer.
 * Tapping the background closes the view, and when IsInGame is set it first advances the report
 * view or moves on to the next level.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalModels.Bean;
using System;

// 转盘提示
public class TurnReward
{
    /// <summary>
    /// Amount shown as "X n" on item1, or in a grid item's Num label.
    /// </summary>
    public int num;

    public string spriteName;

    /// <summary>
    /// Type 6 shows the sprite in Icon_Parts, 12 shows the role icon with no count, and any other
    /// value uses Icon.
    /// </summary>
    public int type;
}
public class TurntableTipsViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    /// <summary>
    /// Must be non-null when the view opens, or ViewOpen closes it straight away; only its null
    /// state is read here.
    /// </summary>
    public static Z_Turntable_table _reward = null;
    /// <summary>
    /// Prizes for the multi-prize layout; used only when it holds more than one entry, and emptied
    /// at the end of each ViewOpen.
    /// </summary>
    public static List<TurnReward> listReward = new List<TurnReward>();
    /// <summary>
    /// Chooses the tip text and makes the background tap continue the level flow; that tap resets
    /// it to false.
    /// </summary>
    public static bool IsInGame = false;
    /// <summary>
    /// Single-prize data, used when listReward has at most one entry; it also supplies the count
    /// label text on every open.
    /// </summary>
    public static TurnReward Reward;
    // UI相关
    GameObject m_gameobject;
    Dictionary<string, GameObject> m_gameobjectDic;
    UISprite mIcon;
    UILabel mNum;
    UISprite Icon_Parts;

    GameObject background;

    public GameObject item1;

    public UIGrid Grid_Sp;
    /// <summary>
    /// Pooled grid items spawned by ViewOpen and returned to the pool by ClearList.
    /// </summary>
    public List<Transform> listItemReward = new List<Transform>();
    UILabel tips;
    GameObject Role_Icon;
    GameObject roleContainer;
    public string GetName()
    {
        return "TurntableTipsViewModule";
    }
    public void ViewDestory()
    {
    }
    public GameObject ViewInit()
    {
        m_gameobject = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UITurntableTipsView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        mIcon = m_gameobjectDic["Icon"].GetComponent<UISprite>();
        mNum = m_gameobjectDic["Num"].GetComponent<UILabel>();
        background = m_gameobjectDic["background"];
        UIEventListener.Get(background).onClick = OnClickBG;
        Icon_Parts = m_gameobjectDic["Icon_Parts"].GetComponent<UISprite>();
        item1 = m_gameobjectDic["item1"];
        Grid_Sp = m_gameobjectDic["Grid_Sp"].GetComponent<UIGrid>();

        tips = m_gameobjectDic["Tips"].GetComponent<UILabel>();
        Role_Icon = m_gameobjectDic["Role_Icon"];
        effectSort = m_gameobjectDic["UIEffect_jieshuan"].GetComponent<UIPanelSort>();
        roleContainer = m_gameobjectDic["roleContainer"];
        return m_gameobject;
    }

    public void ViewOpen()
    {
        if (_reward == null)
        {
            ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
            return;
        }
        // Items from a previous open are returned to the pool first.
        ClearList();
        // The tip uses a different text ID in and out of game, and the stored "\n" escape becomes
        // a real line break.
        tips.text = ZLanguageManager.GetInfoByID(IsInGame ? 1249 : 1151).Replace("\\n", "\n");
        if (listReward.Count > 1)
        {
            for (int i = 0; i < listReward.Count; i++)
            {
                // Each prize spawns one pooled item under the grid with its own sprite and count;
                // three prizes give three items, and item1 is hidden.
                Transform rewardItem = PoolManager.instance.poolEffect.DoSpawn("UIItemEffect_TurntableTips", Grid_Sp.transform);
                rewardItem.localPosition = Vector3.zero;
                rewardItem.Find("Icon_Parts").GetComponent<UISprite>().spriteName = listReward[i].spriteName;
                rewardItem.Find("Num").GetComponent<UILabel>().text = listReward[i].num + "";
                listItemReward.Add(rewardItem);

            }
            Grid_Sp.repositionNow = true;
            // One frame later the grid object is deactivated and reactivated, in addition to the
            // repositionNow request.
            KEngine.KAsync.Start().WaitForFrames(1).Then(() =>
            {
                Grid_Sp.gameObject.SetActive(false);
                Grid_Sp.gameObject.SetActive(true);
                return;
            });

            item1.SetActive(false);
        }
        else if (Reward.type == 6)
        {//奖励道具类型道具
            item1.SetActive(true);
            Icon_Parts.gameObject.SetActive(true);
            mIcon.gameObject.SetActive(false);
            Role_Icon.SetActive(false);
            mNum.gameObject.SetActive(true);
            Icon_Parts.spriteName = Reward.spriteName;
        }
        else if (Reward.type == 12)
        {//奖励英雄类型
            item1.SetActive(true);
            Role_Icon.SetActive(true);
            mNum.gameObject.SetActive(false);
            Icon_Parts.gameObject.SetActive(false);
            mIcon.gameObject.SetActive(false);
        }
        else
        {
            item1.SetActive(true);
            mNum.gameObject.SetActive(true);
            Icon_Parts.gameObject.SetActive(false);
            mIcon.gameObject.SetActive(true);
            Role_Icon.SetActive(false);
            mIcon.spriteName = Reward.spriteName;
        }

        // Set on every open, including the multi-prize branch where item1 is hidden.
        mNum.text = string.Format("X {0}", Reward.num);
        // Because the list is cleared here, the next open falls back to the single-prize layout
        // unless the caller refills it.
        listReward.Clear();
        // Toggled off and on so that its enable handling runs again on each open.
        effectSort.enabled = false;
        effectSort.enabled = true;
    }

    public void SetData(RoleDataElement roleData)
    {
        // Hides every single-prize element and swaps any previous model for a fresh copy of the
        // role's UI model, scaled by 250 with the inner role at z 2. Call it after ViewOpen,
        // because ViewOpen resets these elements and ClearList destroys the model.
        item1.SetActive(false);
        Role_Icon.SetActive(false);
        mNum.gameObject.SetActive(false);
        Icon_Parts.gameObject.SetActive(false);
        mIcon.gameObject.SetActive(false);
        if (roleObj != null)
        {
            GameObject.Destroy(roleObj.gameObject);
        }
        roleObj = GameObject.Instantiate(roleData.GetUIRole());
        roleObj.transform.parent = roleContainer.transform;
        roleObj.transform.localPosition = Vector3.zero;
        roleObj.transform.localScale = Vector3.one * 250;
        roleObj.role.transform.localPosition = new Vector3(0, 0, 2);
        roleObj.HideUI();
    }

    public void ViewClose()
    {
    }
    public void RegisterEvents(ZEventManager eventSystem)
    {
    }
    public void OperateEvent(ZEventData eventObject)
    {
    }

    void ClearList()
    {
        // Each item is despawned and its slot nulled before the list is cleared; the role model is
        // destroyed as well.
        for (int i = 0; i < listItemReward.Count; i++)
        {
            if (listItemReward[i] != null)
            {
                PoolManager.instance.poolEffect.DoDeSpawn(listItemReward[i]);
                listItemReward[i] = null;
            }
        }
        listItemReward.Clear();
        if (roleObj != null)
        {
            GameObject.Destroy(roleObj.gameObject);
        }
    }
    void ClearITem()
    {
    }

    void OnClickBG(object obj)
    {
        // In-game path: the flag is cleared, then play continues either through the open report
        // view's next step or straight into the next level.
        if (IsInGame)
        {
            IsInGame = false;
            if (ZEntity<ZViewSystemManager>.GetEntity().IsOpened(ViewNames.REPORT_VIEW))
            {
                ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<ReportViewModule>(ViewNames.REPORT_VIEW).onClickNext(null);
            }
            else
            {
                // Example: with next level ID n, the chapter is set to 1, n is stored in
                // curLvl_Index and in prefs, and the level is entered through the "1|n" trigger.
                ZModuleManager.GetGameDataModule().LevelDM.curChapter = 1;
                ZModuleManager.GetGameDataModule().LevelDM.curLvl_Index = ZModuleManager.GetLevelDataModule().GetNextLevelID();
                ModulePrefs.SetInt("curLvl_Index", ZModuleManager.GetLevelDataModule().GetNextLevelID());
                // With the custom-pass option on, the level is entered only when its dialog
                // reports true.
                if (ZGameLauncher.instance.isOpenCustomspass)
                {
                    CustomspassViewModule.Show((result) =>
                    {
                        if (result == true)
                        {
                            ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LvlUI);
                            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, "1|" + ZModuleManager.GetLevelDataModule().GetNextLevelID());
                        }
                    }, ZModuleManager.GetLevelDataModule().GetNextLevelID());
                }
                else
                {
                    ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LvlUI);
                    EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, "1|" + ZModuleManager.GetLevelDataModule().GetNextLevelID());
                }
            }
        }
        // An open role view refreshes its item info, whether or not the prize came from in game.
        if (ZEntity<ZViewSystemManager>.GetEntity().IsOpened(ViewNames.Role))
        {
            ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<RoleViewModule>(ViewNames.Role).DeployItemInfo();
        }

        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
    }
    public void OnLanguageChange()
    {
    }
    public void OnLanguageChange(LanguageType languageType)
    {

    }
    private static System.Action<bool> nh = null;

    /// <summary>
    /// UIPanelSort on the UIEffect_jieshuan object, toggled at the end of each ViewOpen.
    /// </summary>
    UIPanelSort effectSort;
    /// <summary>
    /// Model created by SetData and destroyed by ClearList or by the next SetData.
    /// </summary>
    private LevelRoleModule roleObj;
}
