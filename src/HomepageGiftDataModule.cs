/*
 * Runs a limited-time starter gift offer whose offers form a chain of nodes: a bought node
 * continues along its yes branch, and an unbought node whose countdown expires continues along its
 * no branch. UpdateOneSec counts down three timers: the offer countdown, a role gift countdown and
 * a cooldown before the next offer. OnPause saves them with a timestamp, and OnResume subtracts
 * the wall-clock seconds since then. InitHomepageInfo must run first, because the timers, checks
 * and node choice read homeInfo and curNode. Progress such as the last node key, purchase flags
 * and purchased IDs is kept in ModulePrefs, so it survives restarts. A separate counter picks the
 * next of four tools gift shop IDs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
/// <summary>
/// 新手礼包（2018/4/25更新逻辑）
/// </summary>
public class HomepageGiftDataModule :
    IZDataInterface,
    ZEventExecute {
    bool isLog = false;
    private bool isTestVersion19 = false;
    /// <summary>
    /// Static, so every instance shares it. Once CheckHomepage sets it, later checks return early,
    /// and nothing here clears it.
    /// </summary>
    private static bool isShow; //是否显示过
    /// <summary>
    /// False on a player's first game start, and CheckHomepageGameTimes switches it on later. Every
    /// timing check requires it.
    /// </summary>
    private bool isCanActive;
    private int oldGameTime;
    private HomepageGiftInfo homeInfo;
    #region Data

    /// <summary>
    /// 下次弹出剩余时间
    /// </summary>
    private int nextShowTime;

    /// <summary>
    /// 弹窗剩余时间
    /// </summary>
    public int leftTime;

    /// <summary>
    /// key_head is a const, so these initializers can use it even though it is declared further
    /// down.
    /// </summary>
    private string key_old_time_homepage = key_head + "key_old_time_homepage";
    private string key_next_show_lefttime_homepage = key_head + "key_next_show_lefttime_homepage";

    private string HomepageGift_LimitTime = key_head + "HomepageGift_LimitTime";
    private string key_effect_offset_homepagegift = key_head + "key_effect_offset_homepagegift";
    //role gift
    private const string key_head = "key_head_20180425_";
    private bool isRoleGiftTiming = true;
    /// <summary>
    /// Unlike the keys above, this one has no key_head prefix.
    /// </summary>
    private string RoleGift_LimitTime = "RoleGift_LimiTime";

    //role gift
    public int roleGiftTime;

    //tools gift
    public int toolsGiftID;
    /// <summary>
    /// Indexed by the "Gift_tools_Point_Nums" purchase count. With no purchases it picks 51 and
    /// after one it picks 52. After four purchases no tools gift is offered.
    /// </summary>
    private int[] toolsGiftShopID = new int[] { 51, 52, 53, 54 };
    #endregion
    /// <summary>
    /// Stays 0 while no node is selected, and InitData treats 0 as having no offer.
    /// </summary>
    public int showID => curNode == null ? 0 : curNode.id;

    private HomePageDataSturct.Node curNode;

    private bool isTiming = true;

    /// <summary>
    /// Stays true until the end of the first OnResume. TimerOverNextShow only moves to the next
    /// node while it is still true.
    /// </summary>
    private bool isFirstResume = true;

    private bool isPurchased;

    public GameDataModule GameDM => ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);

    private bool isSecondGameStart;
    private bool isPopup;

    /// <summary>
    /// Loads the node table before anything reads nodes. The offer is active only from the second
    /// game start on: a start count of 1 leaves it inactive.
    /// </summary>
    public HomepageGiftDataModule() {
        HomePageDataSturct.Init();
        if (isTestVersion19) {
            ModulePrefs.SetInt("HomepageGift_31", 1);
        }
        isSecondGameStart = GameDataModule.GetGameStartTimes() == 2;
        oldGameTime = GameDataModule.GetGameStartTimes();
        isCanActive = oldGameTime > 1;
    }

    #region Time Tool
    private DateTime GetDateNow() {
        return DateTime.Now;
    }
    #endregion
    #region 周礼包
    /// <summary>
    /// Returns false once four tools gifts have been bought. Otherwise it sets toolsGiftID as a
    /// side effect, so call it before reading toolsGiftID.
    /// </summary>
    public bool IsCanShowToolsGift() {
        int index = ModulePrefs.GetInt("Gift_tools_Point_Nums", 0);
        if (index >= 4) {
            return false;
        }
        toolsGiftID = toolsGiftShopID[index];
        return true;
    }

    /// <summary>
    /// Advances the purchase count that IsCanShowToolsGift indexes with, then closes the sale view
    /// and tells listeners to refresh tool counts.
    /// </summary>
    public void BuyToolsGiftSucess() {
        int index = ModulePrefs.GetInt("Gift_tools_Point_Nums", 0);
        ModulePrefs.SetInt("Gift_tools_Point_Nums", index + 1);
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.SaleToolsViewModule);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_Refresh_ToolsNum, true);
    }

    #endregion
    #region Timer Tool
    /// <summary>
    /// Each call lowers every running counter by one. A counter that reaches exactly zero runs its
    /// handler, and it then stops counting because it is no longer above zero. Listeners get the
    /// new offer and role values on every tick while those counters run.
    /// </summary>
    public void UpdateOneSec() {
        if (leftTime > 0 && isTiming) {
            leftTime--;
            if (leftTime == 0) {
                TimerOver();
            }
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_HomepageGiftLimitTImer, leftTime);
        }
        if (roleGiftTime > 0 && isRoleGiftTiming) {
            roleGiftTime--;
            if (roleGiftTime == 0) {
                RoleGiftTimerOver();
            }
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RoleGiftTime, roleGiftTime);
        }
        if (nextShowTime > 0) {
            nextShowTime--;
            if (nextShowTime == 0) {
                TimerOverNextShow();
            }
        }
        if (isLog) {
            Debug.Log("isTiming :" + isTiming);
            Debug.Log("leftTime : " + leftTime);
            Debug.Log("roleGiftTime:" + roleGiftTime);
            Debug.Log("nextShowTime : " + nextShowTime);
        }
    }

    /// <summary>
    /// Ends the current offer without moving curNode. If the offer is unbought, timing stops, 0
    /// seconds are saved with a new timestamp, and SetBuyHomePageGift_Node(key, 0) saves the no
    /// branch as the last node key. If it was bought, the yes branch is saved instead. Either way
    /// the cooldown restarts from homeInfo.nextShowTime.
    /// </summary>
    private void TimerOver() {
        if (!HasBuyHomePageGift_Node_Key(curNode.key)) {
            isTiming = false;
            SetLeftLimitTime(0);
            ModulePrefs.SetString(key_old_time_homepage, GetDateNow().Ticks.ToString());
        }
        if (!HasBuyHomePageGift_Node_Key(curNode.key)) {
            SetBuyHomePageGift_Node(curNode.key, 0);
        } else if (curNode.yesNode != null) {
            SetLastNodeKey(curNode.yesNode.key);
        } else {
            NodeKey_End();
        }
        ModulePrefs.SetInt(key_next_show_lefttime_homepage, homeInfo.nextShowTime);
        nextShowTime = homeInfo.nextShowTime;
    }

    private void RoleGiftTimerOver() {
        isRoleGiftTiming = false;
        ModulePrefs.SetInt(RoleGift_LimitTime, 0);
    }

    private void TimerOverNextShow() {
        if (IsActiveTiming()) {
            // During the first resume the next offer starts at once, and curNode moves along its
            // yes or no branch depending on whether the current node was bought.
            if (isFirstResume) {
                isFirstResume = false;
                isTiming = true;
                isPopup = true;
                if (HasBuyHomePageGift_Node_Key(curNode.key)) {
                    if (curNode.yesNode != null) {
                        SetLastNodeKey(curNode.yesNode.key);
                        curNode = curNode.yesNode;
                    } else {
                        NodeKey_End();
                    }
                } else {
                    if (curNode.noNode != null) {
                        SetLastNodeKey(curNode.noNode.key);
                        curNode = curNode.noNode;
                    } else {
                        NodeKey_End();
                    }
                }
            } else {
                // Later in a session the new offer is saved but paused. The flag tells the next
                // OnResume not to subtract the time away from it.
                isTiming = false;
                ModulePrefs.SetInt(key_effect_offset_homepagegift, 1);
            }
            // Both branches refill the countdown to the full limit and save it with a fresh
            // timestamp. A restart then sees leftTime equal to limitTime and treats the offer as a
            // new popup.
            leftTime = homeInfo.limitTime;
            SetLeftLimitTime(leftTime);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_HomepageGiftLimitTImer, leftTime);
            ModulePrefs.SetString(key_old_time_homepage, GetDateNow().Ticks.ToString());
        }
    }

    private void NodeKey_End() {
    }

    public void OnResume() {
        if (!IsActiveTiming()) {
            return;
        }
        // With no saved timestamp the default is the current time, so offs is 0. A timestamp saved
        // 90 seconds ago gives offs 90.
        long old = long.Parse(ModulePrefs.GetString(key_old_time_homepage, GetDateNow().Ticks.ToString()));
        long now = GetDateNow().Ticks;
        TimeSpan oldTime = new TimeSpan(old);
        TimeSpan nowTime = new TimeSpan(now);
        int offs = (int)(nowTime.TotalSeconds - oldTime.TotalSeconds);
        // Stamping the time again at once keeps the same gap from being subtracted twice.
        ModulePrefs.SetString(key_old_time_homepage, GetDateNow().Ticks.ToString());

        leftTime = GetLeftLimitTime();
        // The role timer is reloaded only when this key exists in PlayerPrefs.
        if (PlayerPrefs.HasKey(RoleGift_LimitTime)) {
            roleGiftTime = GetRoleGiftTime();
        }
        if (isLog) {
            Debug.Log("leftTime,,,,,,,,,,,,,,,,,,," + leftTime + " , off , " + offs);
        }
        if (leftTime > 0) {
            // A countdown still at the full limit has never run, so it counts as a fresh offer
            // that may pop up.
            if (leftTime == homeInfo.limitTime) {
                isPopup = true;
            } else {
                isPopup = false;
            }
            nextShowTime = 0;
            if (isTiming) {
                if (ModulePrefs.GetInt(key_effect_offset_homepagegift, 0) == 0) {
                    // With 300 seconds left, being away 120 seconds leaves 180. Being away 400
                    // seconds gives -100, which is clamped to 0 and ends the offer.
                    leftTime -= offs;
                }
                if (leftTime < 0) {
                    leftTime = 0;
                }
                if (leftTime == 0) {
                    TimerOver();
                } else {
                    if (!isPopup) {
                        isPurchased = HasBuyHomePageGift_Node_Key(curNode.key);
                    } else if (curNode.key == 19 || curNode.key == 20) {
                        ModulePrefs.SetInt(key_head + "BuyHomepageGift_Node_key" + curNode.key, 0);
                    }
                }
                EventDispatcher.Instance.InvokeTrigger(EventNameList.On_HomepageGiftLimitTImer, leftTime);
            }
        } else {
            // With no offer time left the cooldown runs instead. It is shortened by the time away,
            // and once used up it starts the next offer straight away.
            isTiming = false;
            nextShowTime = ModulePrefs.GetInt(key_next_show_lefttime_homepage, 0);
            nextShowTime -= offs;
            if (nextShowTime <= 0) {
                nextShowTime = 0;
                TimerOverNextShow();
            }
        }
        // After this, TimerOverNextShow takes the paused branch, and clearing the flag lets the
        // next resume subtract time away again.
        isFirstResume = false;
        ModulePrefs.SetInt(key_effect_offset_homepagegift, 0);
    }

    /// <summary>
    /// Saves all counters with the current time so the next OnResume can subtract the time away.
    /// Nothing is saved while the offer is inactive.
    /// </summary>
    public void OnPause() {
        if (IsActiveTiming()) {
            ModulePrefs.SetString(key_old_time_homepage, GetDateNow().Ticks.ToString());
            SetLeftLimitTime(leftTime);
            SetRoleGiftTime(roleGiftTime);
            ModulePrefs.SetInt(key_next_show_lefttime_homepage, nextShowTime);
        }
    }

    /// <summary>
    /// Resets the offer to a full countdown with no cooldown left.
    /// </summary>
    public void ClearTimeInfo() {
        ModulePrefs.SetInt(HomepageGift_LimitTime, homeInfo.limitTime);
        ModulePrefs.SetInt(key_next_show_lefttime_homepage, 0);
        ModulePrefs.SetString(key_old_time_homepage, GetDateNow().Ticks.ToString());
    }

    /// <summary>
    /// Falls back to the full limit when nothing is saved, so homeInfo must already be set.
    /// </summary>
    public int GetLeftLimitTime() {
        return ModulePrefs.GetInt(HomepageGift_LimitTime, homeInfo.limitTime);
    }

    public void SetLeftLimitTime(int left) {
        ModulePrefs.SetInt(HomepageGift_LimitTime, left);
    }

    /// <summary>
    /// The value in memory is used while it is positive. The saved value is read only once it has
    /// run out, and it defaults to the gift's limitTime.
    /// </summary>
    public int GetRoleGiftTime() {
        if (roleGiftTime <= 0) {
            roleGiftTime = ModulePrefs.GetInt(RoleGift_LimitTime, homeInfo.limitTime);
        }
        return roleGiftTime;
    }

    public void SetRoleGiftTime(int time) {
        ModulePrefs.SetInt(RoleGift_LimitTime, time);
    }
    #endregion
    #region Function Tool
    /// <summary>
    /// Does nothing without a node. It records the node's id, marks the node bought (which sets
    /// isPurchased) and sets a per-id flag. It then sends 0 to timer listeners.
    /// </summary>
    public void BuyHomePageGift() {
        if (curNode == null) {
            return;
        }
        SavePurchased();
        SetBuyHomePageGift_Node(curNode.key, 1);
        ModulePrefs.SetInt(key_head + "HomepageGift_" + showID, 1);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_HomepageGiftLimitTImer, 0);
    }

    /// <summary>
    /// Appends the current node's id to the pipe-joined list, so "31" becomes "31|7". IDs are not
    /// de-duplicated.
    /// </summary>
    private void SavePurchased() {
        List<int> list = GetPurchasedIDs();
        list.Add(curNode.id);
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < list.Count; i++) {
            stringBuilder.Append(list[i]);
            if (i != list.Count - 1) {
                stringBuilder.Append("|");
            }
        }
        ModulePrefs.SetString(key_head + "purchasedIDs", stringBuilder.ToString());
        if (isLog) {
            Debug.Log("purchasedIDs : " + stringBuilder.ToString());
        }
        HomePageDataSturct.RestN_B();
        HomePageDataSturct.RestN_A();
    }

    private static void SavePurchasedID(int ID) {
        List<int> list = GetPurchasedIDs();
        list.Add(ID);
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < list.Count; i++) {
            stringBuilder.Append(list[i]);
            if (i != list.Count - 1) {
                stringBuilder.Append("|");
            }
        }
        ModulePrefs.SetString(key_head + "purchasedIDs", stringBuilder.ToString());
    }
    /// <summary>
    /// A missing or empty value gives an empty list. Each piece between pipes is parsed as an int.
    /// </summary>
    public static List<int> GetPurchasedIDs() {
        List<int> list = new List<int>();
        string ids = ModulePrefs.GetString(key_head + "purchasedIDs", string.Empty);
        if (!string.IsNullOrEmpty(ids)) {
            string[] arr = ids.Split('|');
            for (int i = 0; i < arr.Length; i++) {
                list.Add(int.Parse(arr[i]));
            }
        }
        return list;
    }
    #endregion
    #region Judge Tool
    private bool Vesion19HasBuyGift31() {
        return ModulePrefs.GetInt("HomepageGift_31", 0) == 1;
    }
    /// <summary>
    /// The button shows only for an unbought, active offer that has time left and is counting down.
    /// </summary>
    public bool IsCanShowBtn() {
        return !isPurchased &&
               IsActiveTiming() &&
               CanShowHomePageGiftLimit() &&
               isTiming && true;
    }
    public bool IsActiveTiming() {
        return isCanActive && homeInfo != null && homeInfo.isOpen && curNode != null;
    }

    public bool IsCanShowRoleGift() {
        return false;
    }
    /// <summary>
    /// Makes the same checks as IsActiveTiming and also requires that the current node is not yet
    /// bought.
    /// </summary>
    public bool IsActiveHomePageGift() {
        return isCanActive
            && homeInfo != null
            && homeInfo.isOpen
            && curNode != null
            && !HasBuyHomePageGift_Node_Key(curNode.key);
    }

    public bool CanShowHomePageGiftLimit() {
        return leftTime > 0;
    }
    #endregion
    #region NodeKey
    /// <summary>
    /// State 1 marks the offer purchased, and any other state saves curNode's no branch as the last
    /// node key. The branch comes from curNode, while key only picks which purchase flag is stored.
    /// </summary>
    private void SetBuyHomePageGift_Node(int key, int state) {
        if (curNode != null) {
            if (state == 1) {
                isPurchased = true;
            } else {
                if (curNode.noNode != null) {
                    SetLastNodeKey(curNode.noNode.key);
                } else {
                    NodeKey_End();
                }
            }
        }
        ModulePrefs.SetInt(key_head + "BuyHomepageGift_Node_key" + key, state);
    }
    private bool HasBuyHomePageGift_Node_Key(int key) {
        return ModulePrefs.GetInt(key_head + "BuyHomepageGift_Node_key" + key, 0) == 1;
    }
    /// <summary>
    /// 0 means no node has been chosen yet.
    /// </summary>
    public int GetLastNodeKey() {
        return ModulePrefs.GetInt(key_head + "LastHomepageGift_Node_Key", 0);
    }
    public void SetLastNodeKey(int key) {
        ModulePrefs.SetInt(key_head + "LastHomepageGift_Node_Key", key);
    }
    #endregion
    #region Check HomepageGift
    /// <summary>
    /// Must run before the timers and checks, because they read homeInfo.
    /// </summary>
    public void InitHomepageInfo(HomepageGiftInfo hgi) {
        this.homeInfo = hgi;
        InitData();
    }
    private bool isInitData;
    /// <summary>
    /// Runs once per instance. curNode is set only here, so the first pass always starts with
    /// showID 0.
    /// </summary>
    private void InitData() {
        if (isInitData) {
            return;
        }
        isInitData = true;

        if (showID == 0) {
            int nodeKey = GetLastNodeKey();
            if (isLog) {
                Debug.Log("nodeKey =  " + nodeKey);
            }
            if (nodeKey == 0) {///第一次进入游戏
                // A saved flag for gift 31 starts the player at node 5 and records 31 as
                // purchased. Otherwise Random.Range(0, 2) returns 0 or 1, picking node 1 or 2 with
                // equal odds.
                if (Vesion19HasBuyGift31()) {
                    nodeKey = 5;
                    SavePurchasedID(31);
                } else {///插入随机A or B 礼包
                    int randomBranch = UnityEngine.Random.Range(0, 2);
                    if (randomBranch == 0) {
                        nodeKey = 1;
                    } else {
                        nodeKey = 2;
                    }
                }
                // Saving the key at once keeps the same branch on later starts.
                SetLastNodeKey(nodeKey);
                if (isLog) {
                    Debug.Log("cur nodeKey =  " + nodeKey);
                }
            }
            if (nodeKey != 0) {//分发key
                curNode = HomePageDataSturct.GetNode(nodeKey);
            }
        }
        // If no node could be loaded, the offer is switched off, which makes IsActiveTiming false
        // from then on.
        if (showID == 0) {
            homeInfo.isOpen = false;
        }
        if (isLog) {
            Debug.Log("showID : " + showID);
            Debug.Log("curNode : " + curNode);
            Debug.Log(homeInfo);
        }
        // Calls OnResume through CheckHomepage, so saved time is applied at startup.
        CheckHomepage(true);
    }

    bool popuped = false;
    /// <summary>
    /// Pops the view at most once per instance. It needs main UI state 1, time left on the offer, a
    /// fresh popup and an unbought node. isShow is set whenever time is left in that UI state, even
    /// when no popup opens.
    /// </summary>
    public void CheckHomepage(bool isResume = false) {
        if (isShow || !IsActiveTiming()) return;
        if (isResume) {
            OnResume();
        }
        if (CanShowHomePageGiftLimit() && GameDM.MainUIState == 1) {
            if (isPopup && !HasBuyHomePageGift_Node_Key(curNode.key) && !popuped) {
                ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.SaleViewModule);
                UmengUtils.m_builder.SendMessageByID(GAEventType.Store_StarterPack_Show, showID.ToString());
                popuped = true;
            }
            isShow = true;
        }
    }


    bool popuped_GameTimes = false;

    public void CheckHomepageGameTimes() {
        // After 8 boards the offer activates for first-start players. OnResume runs for them once,
        // when they become active, because earlier calls returned early while inactive.
        if (!popuped_GameTimes && GameDM.tempBoardCount >= 8) {
            if (!isCanActive) {
                isCanActive = true;
                OnResume();
            }
            // The popup check runs one frame later through the coroutine.
            ZCoroutineController.CoroutineInit(ZCoroutineType.Box, DelayCheckHomePage());
        }
    }

    /// <summary>
    /// Repeats CheckHomepage's popup conditions after one frame but ignores isShow. A popup here
    /// also stops further checks by game count.
    /// </summary>
    IEnumerator DelayCheckHomePage() {
        yield return null;
        if (IsActiveTiming() &&
           CanShowHomePageGiftLimit() &&
           GameDM.MainUIState == 1 &&
           isPopup &&
           !popuped &&
           !HasBuyHomePageGift_Node_Key(curNode.key)) {
            ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.SaleViewModule);
            UmengUtils.m_builder.SendMessageByID(GAEventType.Store_StarterPack_Show, showID.ToString());
            popuped = true;
            popuped_GameTimes = true;
        }
    }
    #endregion
    #region implement Zentity interface
    /// <summary>
    /// 数据操作函数
    /// </summary>
    /// <param name="eventObject"></param>
    public void OperateEvent(ZEventData eventObject) {
    }

    /// <summary>
    /// 返回标识
    /// </summary>
    /// <returns></returns>
    public string GetName() {
        return DataNames.HomepageGift;
    }

    /// <summary>
    ///  将要监听通知的名字交予事件控制器管理
    /// </summary>
    /// <param name="eventSystem"></param>
    public void RegisterEvents(ZEventManager eventSystem) {
    }
    #endregion
}
