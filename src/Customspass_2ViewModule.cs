/*
 * Lets the player buy the prop whose slot was tapped, which is read from PlayerPrefs each time the
 * view opens. One button buys at the price of the prop's current tier and then calls SetPropTimes
 * on success. The other buys at the shop price. Either result goes through OnBought, which shows a
 * prompt on failure and refreshes the count and both prices. Close returns to the CustomspassUI
 * view.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Buys the prop of the slot tapped before the level (PlayerPrefs CustomspassItem.KEY_CUSSELECTEDID):
/// at this run's price tier or at the shop price. Closing goes back to the props view
/// (ViewNames.CustomspassUI_2).
/// </summary>
public class Customspass_2ViewModule : IZViewInterface
{
    private GameObject m_gameObject;
    private Dictionary<string, GameObject> m_dic;
    private PropsDataModule.PropType m_type;

    private PropsDataModule Props
    {
        get { return PropsDataModule.GetInstance; }
    }

    public string GetName()
    {
        return ViewNames.CustomspassUI_2;
    }

    public GameObject ViewInit()
    {
        m_gameObject = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UICustomspass_2UIView"));
        m_dic = ViewTools.collectAllGameObjects(m_gameObject);
        // SetPropTimes runs only after a successful buy, and before the cost type for OnBought is
        // read from the tier price.
        UIEventListener.Get(m_dic["btn_Buy"]).onClick = go => Props.BuyProp(m_type, ok =>
        {
            if (ok)
            {
                Props.SetPropTimes(m_type);
            }
            OnBought(ok, Props.GetPropPrice(m_type, Props.GetPropTimes(m_type)).Type);
        });
        UIEventListener.Get(m_dic["btn_BuyShop"]).onClick = go => Props.BuyProp_Shop(m_type, ok => OnBought(ok, Props.GetShopCType(m_type)));
        UIEventListener.Get(m_dic["btn_Close"]).onClick = go =>
        {
            ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
            // Closing this view opens the level entry view again, so the player goes back to the
            // prop list.
            ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.CustomspassUI);
        };
        return m_gameObject;
    }

    public void ViewOpen()
    {
        // The prop is read on every open, so a slot tapped since the last open is picked up.
        m_type = (PropsDataModule.PropType)PlayerPrefs.GetInt(CustomspassItem.KEY_CUSSELECTEDID);
        m_dic["lbl_PropName"].GetComponent<UILabel>().text = ViewTools.GetPropName(m_type);
        Refresh();
    }

    private void Refresh()
    {
        m_dic["Label_Count"].GetComponent<UILabel>().text = "x" + Props.GetPropCount(m_type);
        // The tier price and the shop price are read again on each refresh, so they follow a
        // change of tier after a buy.
        m_dic["lbl_Price"].GetComponent<UILabel>().text = Props.GetPropPrice(m_type, Props.GetPropTimes(m_type)).Number.ToString();
        m_dic["lbl_ShopPrice"].GetComponent<UILabel>().text = Props.GetShopCNumber(m_type).ToString();
    }

    private void OnBought(bool ok, PropsDataModule.CostType costType)
    {
        if (!ok)
        {
            // A star price that fails shows text 1253; any other cost type shows 1040.
            ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(costType == PropsDataModule.CostType.Star ? 1253 : 1040));
        }
        Refresh();
    }

    public void ViewClose()
    {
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
}
