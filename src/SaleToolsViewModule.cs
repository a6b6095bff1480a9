/*
 * Shows the tools pack offer and buys it through ShopDataModule.BuyItem. ViewOpen closes the view
 * again at once when HomepageGiftDataModule says the pack can't be shown. Otherwise it fills the
 * price and starts listening for RechargeSucess, which ViewClose stops. A click logs the tap and
 * buys only when ViewTools.ShowConnectTips returns false. The matching RechargeSucess logs the
 * purchase and reports it to HomepageGiftDataModule.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tools pack of HomepageGiftDataModule: shop entries 51 to 54, one after another as each is
/// bought, through ShopDataModule.BuyItem.
/// </summary>
public class SaleToolsViewModule : IZViewInterface
{
    private UILabel lbl_Price;

    /// <summary>
    /// Looked up on each access rather than cached; toolsGiftID is read through it on open, on
    /// click and on success.
    /// </summary>
    private HomepageGiftDataModule HomePageDM
    {
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift); }
    }

    public string GetName()
    {
        return ViewNames.SaleToolsViewModule;
    }

    public GameObject ViewInit()
    {
        GameObject root = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UISaleToolsUIView"));
        Dictionary<string, GameObject> dic = ViewTools.collectAllGameObjects(root);
        lbl_Price = dic["lbl_Price"].GetComponent<UILabel>();
        UIEventListener.Get(dic["btn_Buy"]).onClick = OnClickBuy;
        UIEventListener.Get(dic["btn_Close"]).onClick = go => ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
        return root;
    }

    public void ViewOpen()
    {
        if (!HomePageDM.IsCanShowToolsGift())
        {
            ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
            // Returns before the price and the listener are set, so a pack that can't be shown
            // never answers RechargeSucess.
            return;
        }
        // The price takes two lookups: shop entry to its pointID, then that Z_Shop_Point row's
        // price, formatted by GetPriceLanguage (e.g. 1.99 gives "$1.99").
        int pointID = ZModuleManager.GetShopDataModule().GetShopConfigByID(HomePageDM.toolsGiftID).pointID;
        lbl_Price.text = ShopDataModule.GetPriceLanguage(ShopDataModule.GetShopPointByID(pointID).price);
        UmengUtils.m_builder.SendMessageByID(GAEventType.Store_ItemPack_Show, HomePageDM.toolsGiftID.ToString());
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RechargeSucess, OnRechargeSucess);
    }

    public void ViewClose()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.RechargeSucess, OnRechargeSucess);
    }

    public void ViewDestory()
    {
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    private void OnClickBuy(GameObject go)
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.Store_ItemPack_Tap, HomePageDM.toolsGiftID.ToString());
        if (!ViewTools.ShowConnectTips())
        {
            ZModuleManager.GetShopDataModule().BuyItem(HomePageDM.toolsGiftID);
        }
    }

    private void OnRechargeSucess(object obj)
    {
        // ShopDataModule.OnPaid sends the entry ID for entries not of type Gift and
        // eRechargeType.礼包 for gift entries, so only the former can match here.
        if ((int)obj == HomePageDM.toolsGiftID)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Store_ItemPack_Buy, HomePageDM.toolsGiftID.ToString());
            HomePageDM.BuyToolsGiftSucess();
        }
    }
}
