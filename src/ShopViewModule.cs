/*
 * Three NGUI view modules. ShopViewModule builds the shop's gift, diamond and remove-ad sections
 * from ShopDataModule configs. It reuses pooled item objects and stacks the sections downward with
 * one running vertical offset. Clicks store the config ID in selectShopConfigID and go to
 * ShopDataModule.BuyItem. SurprisViewModule is a popup that lists rewards and a price, and its buy
 * button calls back into ShopViewModule.BuySelectItem, which buys whatever ID was stored last.
 * ViewInit must run before ViewOpen or RefreshMenu, because those use the containers it looks up.
 */
using System;
using System.Collections.Generic;
using LocalModels.Bean;
using UnityEngine;
using KEngine;


/// <summary>
/// Lifecycle: ViewInit binds the section containers once, ViewOpen reparents the view, reloads
/// configs and rebuilds, and ViewClose detaches the two dispatcher listeners that ViewOpen added.
/// </summary>
public class ShopViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    private GameObject m_gameobject;
    /// <summary>
    /// Maps child object names to objects, and ViewInit reads it by exact key, so a renamed child
    /// in the shop UI throws KeyNotFoundException there.
    /// </summary>
    private Dictionary<string, UnityEngine.GameObject> m_gameobjectDic;

    private ShopGiftView giftView;//礼包
    private ShopGiftView removeADView;//移除广告
    private ShopDiamonView diamonView;//钻石
    private ShopGiftView surpriseView;//惊喜宝箱
    /// <summary>
    /// Pools of item objects that persist across rebuilds; surplus entries are deactivated by
    /// SetObjState instead of destroyed, so each list only grows.
    /// </summary>
    List<Shop_Gift_Item> giftItemList = new List<Shop_Gift_Item>();
    List<Shop_Gift_Item> removeItemList = new List<Shop_Gift_Item>();
    List<Shop_Diamon_Item> diamonItemList = new List<Shop_Diamon_Item>();
    List<Shop_Gift_Item> surpriseItemList = new List<Shop_Gift_Item>();

    /// <summary>
    /// Replaced through out parameters on every ViewOpen, then sorted in place by RefreshMenu.
    /// </summary>
    List<Z_Shop_Config> giftData = new List<Z_Shop_Config>();
    List<Z_Shop_Config> removeData = new List<Z_Shop_Config>();
    List<Z_Shop_Config> diamonData = new List<Z_Shop_Config>();
    List<Z_Shop_Config> surpriseData = new List<Z_Shop_Config>();



    /// <summary>
    /// Written by every shop or surprise click and read later by BuySelectItem, so the popup's buy
    /// button always acts on the most recent click.
    /// </summary>
    int selectShopConfigID;
    /// <summary>
    /// Set to the clicked button's world position inside the SetBtnFun handler, before the click
    /// action runs.
    /// </summary>
    Vector3 effStartPos;
    Vector3 effEndPos;

    TweenElement tweenEle;
    /// <summary>
    /// Keeps the entry tween to a single play for the lifetime of this module instance, however
    /// often the menu is rebuilt.
    /// </summary>
    bool isPlayedTween = false;

    UIScrollView scrollview;


    public ShopViewModule()
    {
    }
    /// <summary>
    /// Looked up from the data system on every access rather than cached.
    /// </summary>
    public ShopDataModule ShopDM
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<ShopDataModule>(DataNames.ShopDataModule);
        }
    }
    public GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    private LocalModels.LocalModelManager localModelM
    {
        get
        {
            return ZEntity<LocalModels.LocalModelManager>.GetEntity();
        }
    }
    public string GetName()
    {
        return ViewNames.ShopUI;
    }
    /// <summary>
    /// Uses the launcher's existing shop object instead of instantiating a prefab, so there is only
    /// one shop UI.
    /// </summary>
    public GameObject ViewInit()
    {
        m_gameobject = ZGameLauncher.instance.shopUI;
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        giftView = m_gameobjectDic["Container_Gift"].GetComponent<ShopGiftView>();
        removeADView = m_gameobjectDic["Container_ADS"].GetComponent<ShopGiftView>();
        diamonView = m_gameobjectDic["Container_Diamond"].GetComponent<ShopDiamonView>();
        surpriseView = m_gameobjectDic["Container_Surprise"].GetComponent<ShopGiftView>();
        scrollview = m_gameobjectDic["ScrollView"].GetComponent<UIScrollView>();
        // Each call adds another subscription, so ViewInit must run only once per module or drag
        // reports repeat.
        scrollview.onDragStarted += onDragStarted;
        return m_gameobject;
    }

    public void ViewDestory()
    {

    }
    public void ViewOpen()
    {
        // Moves the shared shop object under the start view's shop holder and resets its local
        // transform so it sits at the holder's origin.
        m_gameobject.transform.parent = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetShopView().transform;
        m_gameobject.transform.localPosition = Vector3.zero;
        m_gameobject.transform.localEulerAngles = Vector3.zero;
        m_gameobject.transform.localScale = Vector3.one;
        // The out parameters come in the order gift, diamond, remove, surprise, which differs from
        // the field declaration order.
        ShopDM.GetShopConfigs(out giftData, out diamonData, out removeData, out surpriseData);

        RefreshMenu();

        RefreshStar();
        // Paired with the removals in ViewClose; an open without a matching close would register
        // the handlers twice and rebuild twice per event.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_ShopGiftLimitTImer, On_ShopGiftLimitTImer);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RechargeSucess, OnRechargeSucess);
    }

    public void ViewClose()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_ShopGiftLimitTImer, On_ShopGiftLimitTImer);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.RechargeSucess, OnRechargeSucess);
    }
    public void RegisterEvents(ZEventManager eventSystem)
    {
        eventSystem.EventRegister((uint)ZEventId.UpdatePlayerScoreEvent, (ZEventExecute)this);
    }
    public void OperateEvent(ZEventData eventObject)
    {
        // Events can arrive before ViewInit has run, when there is still no view to refresh.
        if (m_gameobject == null)
            return;
        switch (eventObject.m_eventId)
        {
            case (int)ZEventId.UpdatePlayerScoreEvent:
                RefreshStar();
                break;
        }
    }
    private void onDragStarted()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Slide_Store);
    }
    #region Event
    void On_ShopGiftLimitTImer(System.Object obj)
    {
        // The payload must be a boxed int or the cast throws; only state 0 triggers a rebuild.
        int state = (int)obj;
        if (state == 0)
        {
            RefreshMenu();
        }
    }

    void OnGetStar(object obj)
    {
    }
    void OnGetDiamon(object obj)
    {
    }

    void OnRechargeSucess(System.Object data)
    {
        // Only gift-type recharges rebuild the menu; other recharge types are ignored here.
        int sucessType = (int)data;
        if (sucessType == (int)eRechargeType.礼包)
        {
            RefreshMenu();
        }
    }


    void RefreshDiamon(System.Object data)
    {
    }
    void RefreshStar()
    {
    }
    #endregion

    /// <summary>
    /// Grows the pool lazily: when index equals list.Count a clone of the template is added.
    /// Example: with 2 pooled items, index 2 instantiates one, the count becomes 3, and list[2] is
    /// returned active. Callers walk indexes upward from 0, so each call adds at most one item; an
    /// index further past the end would throw.
    /// </summary>
    private T GetObjT<T>(List<T> list, int index, T template, Transform parent) where T : MonoBehaviour
    {
        if (index >= list.Count)
        {
            // With a null parent the clone keeps the template's default placement and is not
            // reset.
            T item = GameObject.Instantiate(template);
            if (parent != null)
            {
                item.transform.SetParent(parent);
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
            }
            list.Add(item);
        }
        list[index].gameObject.SetActive(true);
        return list[index];
    }

    /// <summary>
    /// Sets each delay to the template's base plus the offset rather than adding to the current
    /// value, so repeated rebuilds never accumulate delay. delay_list needs at least as many
    /// entries as the clone has tweens, in the same component order as the template.
    /// </summary>
    void SetTweenDelay(UITweener[] tweens_clone, List<float> delay_list,float delay)
    {
        for (int i = 0; i < tweens_clone.Length; i++)
        {
            tweens_clone[i].delay = delay_list[i]+ delay;
        }
    }

    public void RefreshMenu()
    {
        // All sections stack downward from offfsetY; each block shifts it by its own height before
        // the next section is placed.
        int bgHeight = 60;
        int gridBottomHeight = 30;
        List<float> initDelayList = new List<float>();
        float forwordTime = 0.1f;
        float offfsetY = -80;

        //礼包
        giftView.transform.localPosition = new Vector3(0, offfsetY, 0);
        var giftListCount = giftData.Count;
        giftView.shopItem.gameObject.SetActive(false);
        // Descending by sortIndex, so sortIndex 5 is listed before 2.
        giftData.Sort((x, y) => { return -x.sortIndex.CompareTo(y.sortIndex); });//排序奖品 倒序
        initDelayList.Clear();
        // Base delays are read from the hidden template, so each clone's delay is recomputed from
        // the same starting values.
        UITweener[] templateTweens = giftView.shopItem.GetComponents<UITweener>();
        for (int t = 0; t < templateTweens.Length; t++) { initDelayList.Add(templateTweens[t].delay); }
        SetObjState(giftItemList, giftListCount);
        for (int i = 0; i < giftListCount; i++)
        {
            var item = GetObjT(giftItemList, i, giftView.shopItem, giftView.grid.transform);
            // Reverse stagger: with 4 gifts, i=0 gets 0.3 extra and i=3 gets 0, so the bottom item
            // animates first.
            SetTweenDelay(item.GetComponents<UITweener>(), initDelayList, forwordTime * (giftListCount - i - 1));
            var data = giftData[i];
            item.group_bargain.SetActive(data.isSuper == 1);
            item.icon.spriteName = data.icon;
            // The getWay branches below overwrite this text; for any other getWay value it stays
            // as cost, with the label layout left from the previous fill.
            item.numPriceLabel.text = giftData[i].cost.ToString();

            item.nameLabel.text = ZLanguageManager.GetInfoByID(data.nameIndex);
            if (data.isSuper == 1)
            {
                item.picBg.spriteName = "shop_005";
                item.picRoleIconBg.spriteName = "shop_007";
                item.picSuperIcon.gameObject.SetActive(true);
                item.lblSuperLabel.gameObject.SetActive(true);
                item.lblSuperLabelNum.text = ZLanguageManager.GetInfoByID(data.descIndex);
            }
            else
            {
                item.picBg.spriteName = "shop_004";
                item.picRoleIconBg.spriteName = "shop_006";
                item.picSuperIcon.gameObject.SetActive(false);
                item.lblSuperLabel.gameObject.SetActive(false);
            }

            // Both branches set width, pivot and x position, because a pooled item may have been
            // laid out for the other payment way before.
            switch (data.getWay)
            {
                case 1://获取方式 1 点击money  2 点击点券
                    Z_Shop_Point point = ShopDataModule.GetShopPointByID(data.pointID);
                    item.numPriceLabel.width = 160;
                    item.numPriceLabel.pivot = UIWidget.Pivot.Center;
                    item.numPriceLabel.transform.localPosition = new Vector3(-21f, item.numPriceLabel.transform.localPosition.y, item.numPriceLabel.transform.localPosition.z);
                    item.numPriceLabel.text = ZLanguageManager.GetInfoByID(point.priceIndex);
                    item.numPriceLabel.gameObject.SetActive(true);
                    item.objMoneyIcon.SetActive(false);
                    break;
                case 2:
                    item.numPriceLabel.width = 100;
                    item.numPriceLabel.pivot = UIWidget.Pivot.Right;
                    item.numPriceLabel.transform.localPosition = new Vector3(0f, item.numPriceLabel.transform.localPosition.y, item.numPriceLabel.transform.localPosition.z);
                    item.numPriceLabel.gameObject.SetActive(true);
                    item.numPriceLabel.text = data.cost.ToString();
                    item.objMoneyIcon.SetActive(true);                    
                    break;
            }
            List<Z_Shop_Reward> listReward = ShopDM.GetShopRewards(data.rewardID);
            // Reward 0 becomes the headline icon and count; the rest fill the child grid.
            if (listReward.Count > 0)
            {
                Z_Item_Award award = ShopDM.GetItem_AwardByID(listReward[0].ItemID);
                item.picFirstItemIcon.gameObject.SetActive(true);
                item.picFirstItemIcon.spriteName = award.icon;
                item.lblFirstItemCount.text = listReward[0].num.ToString();
            }
            else
            {
                item.picFirstItemIcon.gameObject.SetActive(false);
            }
            // Cells left from a fill with more rewards are hidden.
            SetObjState(item.childItemList, listReward.Count - 1);
            // Child slot j-1 holds reward j; for 3 rewards, slots 0 and 1 are filled.
            for (int j = 1; j < listReward.Count; j++)
            {
                var childItem = GetObjT(item.childItemList, j - 1, item.childItem, item.itemGrid.transform);
                Z_Item_Award award = ShopDM.GetItem_AwardByID(listReward[j].ItemID);
                childItem.icon.spriteName = award.icon;
                childItem.numLabel.text = listReward[j].num.ToString();
                if (data.isSuper == 1)
                {
                    childItem.picBg.spriteName = "shop_008";
                }
                else
                {
                    childItem.picBg.spriteName = "shop_009";
                }
            }
            // Clears NGUI's own click delegates before SetBtnFun assigns the listener, so an item
            // reused from the pool carries no earlier callbacks.
            item.btn.onClick.Clear();
            SetBtnFun(item.btn.gameObject, OnClickShopItem, data.ID);
        }
        // Example: cellHeight 200 and 3 gifts give 3*200+30 = 630.
        giftView.bg.height = (int)(giftView.grid.cellHeight * giftListCount) + gridBottomHeight;
        giftView.grid.enabled = true;
        giftView.grid.Reposition();
        giftView.gameObject.SetActive(giftListCount != 0);
        // An empty gift section leaves the offset where it was; otherwise it moves down by all
        // rows plus 20.
        offfsetY -= giftListCount == 0 ? 0 : giftListCount * giftView.grid.cellHeight + 20;


        //钻石
        diamonView.transform.localPosition = new Vector3(0, offfsetY, 0);
        var diamonListCount = diamonData.Count;
        diamonView.shopItem.gameObject.SetActive(false);
        diamonData.Sort((x, y) => { return -x.sortIndex.CompareTo(y.sortIndex); });
        initDelayList.Clear();
        templateTweens = diamonView.shopItem.GetComponents<UITweener>();
        for (int t = 0; t < templateTweens.Length; t++) { initDelayList.Add(templateTweens[t].delay); }
        SetObjState(diamonItemList, diamonListCount);
        for (int i = 0; i < diamonListCount; i++)
        {
            var item = GetObjT(diamonItemList, i, diamonView.shopItem, diamonView.grid.transform);
            // Forward stagger, unlike gifts: item i waits an extra i*0.1 seconds.
            SetTweenDelay(item.GetComponents<UITweener>(), initDelayList, forwordTime * (i));
            var data = diamonData[i];
            item.icon.spriteName = data.icon;
            Z_Shop_Point point = ShopDataModule.GetShopPointByID(data.pointID);
            item.numPriceLabel.text = ShopDataModule.GetPriceLanguage(point.price);
            List<Z_Shop_Reward> listReward = ShopDM.GetShopRewards(data.rewardID);
            Z_Item_Award award = ShopDM.GetItem_AwardByID(listReward[0].ItemID);
            item.numGetLabel.text = listReward[0].num.ToString();
            SetBtnFun(item.btn.gameObject, OnClickShopItem, data.ID);
        }
        // Rows of three, using integer division: 7 items give (6/3)+1 = 3 rows. C# truncates -1/3
        // to 0, so an empty list still sizes for one row.
        diamonView.bg.height = (int)(((diamonListCount - 1) / 3 + 1) * diamonView.grid.cellHeight) + gridBottomHeight;
        diamonView.grid.enabled = true;
        diamonView.grid.Reposition();
        diamonView.gameObject.SetActive(diamonListCount != 0);
        // A fixed step, regardless of how many diamond rows were built.
        offfsetY -= 220;

        //惊喜宝箱
        var surpriseListCount = surpriseData.Count;
        var removeListCount = removeData.Count;
        removeADView.shopItem.gameObject.SetActive(false);
        // The whole remove-ad block is built only when the game data allows it; otherwise its
        // pooled items keep their previous state.
        if (GameDataModule.IsShowRemoveAD())
        {
            // Leaves room for rows of two surprise cells: 5 cells give (4/2)+1 = 3 rows times
            // cellHeight.
            offfsetY -= (int)(((surpriseListCount - 1) / 2 + 1) * surpriseView.grid.cellHeight);
            removeADView.transform.localPosition = new Vector3(0, offfsetY, 0);
            removeData.Sort((x, y) => { return -x.sortIndex.CompareTo(y.sortIndex); });
            SetObjState(removeItemList, removeListCount);
            for (int i = 0; i < removeListCount; i++)
            {
                var item = GetObjT(removeItemList, i, removeADView.shopItem, removeADView.grid.transform);
                var data = removeData[i];
                item.group_bargain.SetActive(data.isSuper == 1);
                item.numPriceLabel.text = removeData[i].cost.ToString();

                switch (data.getWay)
                {
                    case 1://获取方式 1 点击money  2 点击点券
                        Z_Shop_Point point = ShopDataModule.GetShopPointByID(data.pointID);
                        item.numPriceLabel.width = 160;
                        item.numPriceLabel.pivot = UIWidget.Pivot.Center;
                        item.numPriceLabel.transform.localPosition = new Vector3(0f, item.numPriceLabel.transform.localPosition.y, item.numPriceLabel.transform.localPosition.z);
                        item.numPriceLabel.gameObject.SetActive(true);
                        item.objMoneyIcon.SetActive(false);
                        item.numPriceLabel.text = ShopDataModule.GetPriceLanguage(point.price);
                        break;
                    case 2:
                        item.numPriceLabel.width = 100;
                        item.numPriceLabel.transform.localPosition = new Vector3(18f, item.numPriceLabel.transform.localPosition.y, item.numPriceLabel.transform.localPosition.z);
                        item.numPriceLabel.pivot = UIWidget.Pivot.Right;
                        item.numPriceLabel.gameObject.SetActive(true);
                        item.numPriceLabel.text = data.cost.ToString();
                        item.objMoneyIcon.SetActive(true);
                        break;
                }

                item.btn.onClick.Clear();
                SetBtnFun(item.btn.gameObject, OnClickShopItem, data.ID);
            }
            removeADView.bg.height = (int)(removeADView.grid.cellHeight * removeListCount);
            removeADView.grid.enabled = true;
            removeADView.grid.Reposition();
        }
        // Visibility is set outside the block, so the section is hidden when the flag is off or
        // there are no entries.
        removeADView.gameObject.SetActive((GameDataModule.IsShowRemoveAD()) && removeListCount != 0);
        // Dragging is enabled only when the stacked content reaches below -300.
        scrollview.enabled = offfsetY < -300;

        // Plays only while the game is showing the store view, so a rebuild done elsewhere leaves
        // the tween for a later visit.
        if (isPlayedTween == false && GetGameDataModule().curViewState == GameStartViewModule.ViewState.StoreView)
        {
            isPlayedTween = true;
            tweenEle = ViewTools.PlayTweenElement(tweenEle, m_gameobject.transform, TweentriggerType.NON);
        }
    }

    /// <summary>
    /// Activates the first count items and hides the rest; a count of zero or less hides every
    /// item.
    /// </summary>
    void SetObjState<T>(List<T> list, int count) where T : MonoBehaviour
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].gameObject.SetActive(i < count);
        }
    }
    /// <summary>
    /// Assigns, not adds, the listener's onClick, so repeated rebuilds replace the handler instead
    /// of stacking it. The handler records the click position and sets the fly type before running
    /// the action.
    /// </summary>
    void SetBtnFun(GameObject go, Action<System.Object> action, System.Object arg)
    {
        UIEventListener.Get(go).onClick = (obb) =>
          {
              effStartPos = go.transform.position;
              ViewTools.SetFlyForType(GetType());
              if (action != null)
              {
                  action(arg);
              }
          };

    }

    void OnClickShopItem(System.Object obj)
    {
        // The argument is the config ID boxed by SetBtnFun.
        var id = (int)obj;
        selectShopConfigID = id;
        // The purchase is sent only when ShowConnectTips returns false.
        if (!ViewTools.ShowConnectTips())
        {
            ShopDM.BuyItem(id);
        }
    }

    void OnClickSurpriseItem(System.Object obj)
    {
        var id = (int)obj;
        // Stored so the popup's buy button later buys this same config through BuySelectItem.
        selectShopConfigID = id;

        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.SurprisViewModule);
        Z_Shop_Config config = ZModuleManager.GetShopDataModule().GetShopConfigByID(selectShopConfigID);
        // Passes the weighted reward list for the config's rewardID together with the config,
        // which SetReward uses for the price display.
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<SurprisViewModule>(ViewNames.SurprisViewModule).SetReward(ShopDM.GetWeightShopRewards(config.rewardID), config);
    }

    //点选弹窗上的按钮
    public void BuySelectItem()
    {
        // Uses selectShopConfigID from the most recent click and goes through the same
        // ShowConnectTips check as a direct purchase.
        if (!ViewTools.ShowConnectTips())
        {
            ShopDM.BuyItem(selectShopConfigID);
        }
    }

    public void OnLanguageChange()
    {
    }
    /// <summary>
    /// A full rebuild reloads every localized name, description and price string.
    /// </summary>
    public void OnLanguageChange(LanguageType languageType)
    {
        RefreshMenu();

    }
}



/// <summary>
/// A popup built from its own prefab; it holds no selection itself and sends purchases back to
/// ShopViewModule.
/// </summary>
public class SurprisViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    private UIGrid uiGrid;
    private UILabel priceLabelPoint, numPriceLabel;
    private GameObject m_gameobject;
    private Dictionary<string, UnityEngine.GameObject> m_gameobjectDic;
    /// <summary>
    /// Cells spawned from the effect pool; each one is returned to that pool by ClearList before
    /// new cells are spawned.
    /// </summary>
    List<Transform> listReward = new List<Transform>();

    public string GetName()
    {
       return ViewNames.SurprisViewModule;
    }
    public void ViewDestory()
    {

    }

    public GameObject ViewInit()
    {
        // Each ViewInit call creates a new copy of the popup prefab.
        m_gameobject = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UISurprisUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        uiGrid = m_gameobjectDic["Grid_Sp"].GetComponent<UIGrid>();
        // Both buttons are wired once here, so the popup's buttons work from ViewInit on, with no
        // set-up in ViewOpen.
        m_gameobjectDic["btn_Buy"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Buy));
        m_gameobjectDic["btn_Close"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Close));
        priceLabelPoint = m_gameobjectDic["lbl_NumLabel_Money"].GetComponent<UILabel>();
        numPriceLabel = m_gameobjectDic["lbl_NumLabel"].GetComponent<UILabel>();
        return m_gameobject;
    }
    public void ViewOpen()
    {
    }

    public void ViewClose()
    {
    }

    /// <summary>
    /// Rebuilds the reward cells from scratch and then sets the price. getWay 1 shows the localized
    /// price text, getWay 2 shows the numeric cost, and any other value leaves both labels as they
    /// were.
    /// </summary>
    public void SetReward(List<Z_Shop_Reward> rewards,Z_Shop_Config config)
    {
        
        ClearList();
        for (int i = 0; i < rewards.Count; i++)
        {
            // Cells are found by child path, so the pooled prefab must contain Center/pic_icon and
            // Center/lbl_num.
            Transform cell = PoolManager.instance.poolEffect.DoSpawn("UIItemEffect_Surpris", uiGrid.transform);
            cell.localPosition = Vector3.zero;
            Z_Item_Award award = ZModuleManager.GetShopDataModule().GetItem_AwardByID(rewards[i].ItemID);
            cell.Find("Center/pic_icon").GetComponent<UISprite>().spriteName = award.icon;
            cell.Find("Center/lbl_num").GetComponent<UILabel>().text = rewards[i].num.ToString();
            listReward.Add(cell);
        }
        switch (config.getWay)
        {
            case 1://获取方式 1 点击money  2 点击点券
                Z_Shop_Point point = ShopDataModule.GetShopPointByID(config.pointID);
                priceLabelPoint.text = ZLanguageManager.GetInfoByID(point.priceIndex);
                priceLabelPoint.gameObject.SetActive(true);
                numPriceLabel.gameObject.SetActive(false);
                break;
            case 2:
                numPriceLabel.text = config.cost.ToString();
                numPriceLabel.gameObject.SetActive(true);
                priceLabelPoint.gameObject.SetActive(false);
                break;
        }
        uiGrid.repositionNow = true;
        // One frame after requesting repositioning, the grid is turned off and on again.
        KAsync.Start().WaitForFrames(1).Then(() =>
        {
            uiGrid.gameObject.SetActive(false);
            uiGrid.gameObject.SetActive(true);
        });
    }

    /// <summary>
    /// Returns every live cell to the pool; null entries are skipped, and the final Clear empties
    /// the list for the next SetReward.
    /// </summary>
    private void ClearList()
    {
        for (int i = 0; i < listReward.Count; i++)
        {
            if (listReward[i] != null)
            {
                PoolManager.instance.poolEffect.DoDeSpawn(listReward[i]);
                listReward[i] = null;
            }
        }
        listReward.Clear();
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }
    public void OperateEvent(ZEventData eventObject)
    {

    }


    #region Event

    private void OnClick_Buy()
    {
        // Fetches the shop module so the purchase uses the ID the shop stored on the click that
        // opened this popup.
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<ShopViewModule>(ViewNames.ShopUI).BuySelectItem();
    }

    private void OnClick_Close()
    {
        // Closes by view name through the view manager; the spawned cells stay until the next
        // SetReward clears them.
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.SurprisViewModule);
    }
    #endregion

    public void OnLanguageChange()
    {
    }
    public void OnLanguageChange(LanguageType languageType)
    {

    }
}

/// <summary>
/// 测试专用
/// </summary>
public class TestViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    private GameObject m_gameobject;
    private Dictionary<string, UnityEngine.GameObject> m_gameobjectDic;

    public string GetName()
    {
        // Registers under the ladder view name even though it loads the score view prefab.
        return ViewNames.LadderUI;
    }
    public void ViewDestory()
    {

    }

    public GameObject ViewInit()
    {
        // Instantiates the score view prefab and indexes its children by name; no further wiring
        // is done.
        m_gameobject = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UIScoreUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        return m_gameobject;
    }
    public void ViewOpen()
    {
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

    public void OnLanguageChange()
    {
    }
    public void OnLanguageChange(LanguageType languageType)
    {

    }
}
