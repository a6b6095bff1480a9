using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level entry view where props are picked before a level. A view module under
/// ViewNames.CustomspassUI: CustomspassItem gets it with GetViewModule and closes it with CloseView.
/// </summary>
public class CustomspassViewModule : IZViewInterface, ITutorialView
{
    /// <summary>
    /// Props may be bought with stars straight from their slot.
    /// </summary>
    public static bool isCostStarUseTools = true;

    private static Action<bool> m_callback;
    private static int m_levelID;

    private GameObject m_gameObject;
    private UILabel lbl_LevelName;
    private UILabel lbl_ItemName;
    private CustomspassItem[] m_items;

    /// <summary>
    /// Opens the view for a level; the callback answers whether the level is entered.
    /// </summary>
    public static void Show(Action<bool> callback, int levelID)
    {
        m_callback = callback;
        m_levelID = levelID;
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.CustomspassUI);
    }

    /// <summary>
    /// Shows the name of the prop picked; a cancelled pick passes "" and true.
    /// </summary>
    public void SetItemName(string varName, bool isCancel)
    {
        lbl_ItemName.text = varName;
    }

    public string GetName()
    {
        return ViewNames.CustomspassUI;
    }

    public GameObject ViewInit()
    {
        m_gameObject = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UICustomspassUIView"));
        Dictionary<string, GameObject> dic = ViewTools.collectAllGameObjects(m_gameObject);
        lbl_LevelName = dic["lbl_LevelName"].GetComponent<UILabel>();
        lbl_ItemName = dic["lbl_ItemName"].GetComponent<UILabel>();
        m_items = m_gameObject.GetComponentsInChildren<CustomspassItem>(true);
        foreach (CustomspassItem item in m_items)
        {
            CustomspassItem slot = item;
            UIEventListener.Get(slot.Sprite_Icon.gameObject).onClick = go => slot.OnClickCheck();
        }
        UIEventListener.Get(dic["btn_Start"]).onClick = go => Close(true);
        UIEventListener.Get(dic["btn_Close"]).onClick = go => Close(false);
        return m_gameObject;
    }

    /// <summary>
    /// Start takes the star-paid props (one stock each, used at the run's start); Close gives their stars back.
    /// </summary>
    private void Close(bool start)
    {
        foreach (CustomspassItem item in m_items)
        {
            item.ToCheckStarCost(start);
        }
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
        ZTutorialManager.instance.closeTutorial();
        m_callback(start);
        if (start)
        {
            ZTutorialManager.instance.StartPropTutorial(ViewNames.PLAY_VIEW, m_levelID);
        }
    }

    public GameObject ViewRootObj
    {
        get { return m_gameObject; }
    }

    /// <summary>
    /// Gives the prop of the tutorial's slot up to the tutorial's count, so that the slot can be picked.
    /// </summary>
    public void SetTutorialItemData()
    {
        ZTutorialManager.TutorialItem tutorial = ZTutorialManager.instance.GetTutorialItem;
        foreach (CustomspassItem item in m_items)
        {
            if (item.name == tutorial.stepList[0].PointToObjName)
            {
                int count = PropsDataModule.GetInstance.GetPropCount(item.PType);
                if (count < tutorial.itemCount)
                {
                    PropsDataModule.GetInstance.SetPropCount(item.PType, tutorial.itemCount - count);
                }
                item.Init();
            }
        }
    }

    public void ViewOpen()
    {
        lbl_LevelName.text = ZLanguageManager.GetInfoByID(1123).Replace("XXXX", m_levelID.ToString());
        SetItemName(string.Empty, true);
        foreach (CustomspassItem item in m_items)
        {
            item.Init();
        }
        ZTutorialManager.instance.StartPropTutorial(GetName(), m_levelID);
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
