/*
 * Shows the starter pack named by HomepageGiftDataModule.showID with its localized name, price and
 * time left, and buys it through ShopDataModule.BuyItem. While open it follows
 * On_HomepageGiftLimitTImer for the countdown and RechargeSucess for the purchase, and ViewClose
 * removes both listeners. A click logs the buy and calls BuyItem only when
 * ViewTools.ShowConnectTips returns false. The matching RechargeSucess logs the purchase, records
 * it in HomepageGiftDataModule and closes the view.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using UnityEngine;

/// <summary>
/// The starter-pack offer of HomepageGiftDataModule: its shop entry, price and time left, bought
/// through ShopDataModule.BuyItem.
/// </summary>
public class SaleViewModule : IZViewInterface
{
    private UILabel lbl_Name;
    private UILabel lbl_Price;
    private UILabel lbl_Time;

    private HomepageGiftDataModule HomePageDM
    {
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift); }
    }

    public string GetName()
    {
        return ViewNames.SaleViewModule;
    }

    public GameObject ViewInit()
    {
        GameObject root = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UISaleUIView"));
        Dictionary<string, GameObject> dic = ViewTools.collectAllGameObjects(root);
        lbl_Name = dic["lbl_Name"].GetComponent<UILabel>();
        lbl_Price = dic["lbl_Price"].GetComponent<UILabel>();
        lbl_Time = dic["lbl_Time"].GetComponent<UILabel>();
        UIEventListener.Get(dic["btn_Buy"]).onClick = OnClickBuy;
        UIEventListener.Get(dic["btn_Close"]).onClick = go => ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
        return root;
    }

    public void ViewOpen()
    {
        Z_Shop_Config config = ZModuleManager.GetShopDataModule().GetShopConfigByID(HomePageDM.showID);
        lbl_Name.text = ZLanguageManager.GetInfoByID(config.nameIndex);
        lbl_Price.text = ShopDataModule.GetPriceLanguage(ShopDataModule.GetShopPointByID(config.pointID).price);
        // Fills the countdown at once from the data module, so the label is right before the first
        // timer event arrives.
        OnTimer(HomePageDM.GetLeftLimitTime());
        // Each open adds this pair of listeners and the matching close removes it, so a closed
        // view's labels are not written by later ticks or purchases.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_HomepageGiftLimitTImer, OnTimer);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RechargeSucess, OnRechargeSucess);
    }

    public void ViewClose()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_HomepageGiftLimitTImer, OnTimer);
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

    private void OnTimer(object obj)
    {
        // obj is whole seconds. TimeSpan prints hh:mm:ss, e.g. 3725 gives "01:02:05", and puts
        // days in front from 86400 on, e.g. 90000 gives "1.01:00:00".
        lbl_Time.text = new System.TimeSpan(0, 0, (int)obj).ToString();
    }

    private void OnClickBuy(GameObject go)
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Store_StarterPack_Buy, HomePageDM.showID.ToString());
        if (!ViewTools.ShowConnectTips())
        {
            ZModuleManager.GetShopDataModule().BuyItem(HomePageDM.showID);
        }
    }

    private void OnRechargeSucess(object obj)
    {
        if ((int)obj == HomePageDM.showID)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Store_StarterPack, HomePageDM.showID.ToString());
            // The gift is recorded before the view closes; closing then runs ViewClose, which
            // drops both listeners.
            HomePageDM.BuyHomePageGift();
            ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
        }
    }
}
