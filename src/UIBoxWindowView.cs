/*
 * Builds the window once in ViewInit, fills its label from the static m_text on each ViewOpen, and
 * closes it from its OK button, so m_text must be set before the view opens, as OpenBoxWindUI
 * does.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A message about a chest (ViewTools.OpenBoxWindUI). Closing it raises EventNameList.OnCloseBoxWindow.
/// </summary>
public class UIBoxWindowView : IZViewInterface
{
    /// <summary>
    /// Text the next open shows.
    /// </summary>
    public static string m_text;

    private UILabel lbl_Text;

    public string GetName()
    {
        return ViewNames.BoxWindowUI;
    }

    public GameObject ViewInit()
    {
        GameObject root = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UIBoxWindowView"));
        Dictionary<string, GameObject> dic = ViewTools.collectAllGameObjects(root);
        // The prefab must hold objects named lbl_Text and btn_OK, or the dictionary lookup throws.
        lbl_Text = dic["lbl_Text"].GetComponent<UILabel>();
        UIEventListener.Get(dic["btn_OK"]).onClick = go => ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
        return root;
    }

    public void ViewOpen()
    {
        // Read on each open, so a text set while the window shows appears only on the next open.
        lbl_Text.text = m_text;
    }

    public void ViewClose()
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnCloseBoxWindow, null);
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
