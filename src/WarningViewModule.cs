/*
 * The fatigue warning popup. ViewInit builds it once from its prefab and wires the close button.
 * ViewOpen shows the current fatigue points against the maximum and starts listening for cooldown
 * ticks, and ViewClose stops listening. DoOpenFatigue opens it through the view manager.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The warning popup. Registered under ViewNames.WarningViewModule.
/// </summary>
public class WarningViewModule : IZViewInterface, ZEventExecute
{
    private GameObject m_gameObject;
    private UILabel lbl_FatigueNum;
    private UILabel lbl_FatigueTime;

    public string GetName()
    {
        return ViewNames.WarningViewModule;
    }

    public GameObject ViewInit()
    {
        m_gameObject = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UIWarningUIView"));
        Dictionary<string, GameObject> dic = ViewTools.collectAllGameObjects(m_gameObject);
        // The prefab must hold objects named lbl_FatigueNum, lbl_FatigueTime and btn_Close; if one
        // is missing, the dictionary lookup throws KeyNotFoundException.
        lbl_FatigueNum = dic["lbl_FatigueNum"].GetComponent<UILabel>();
        lbl_FatigueTime = dic["lbl_FatigueTime"].GetComponent<UILabel>();
        UIEventListener.Get(dic["btn_Close"]).onClick = go => ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
        return m_gameObject;
    }

    public void ViewOpen()
    {
        lbl_FatigueNum.text = string.Format("{0}/{1}", ZModuleManager.GetGameDataModule().FatiguePoint, GameDefine.MaxFatiguePoint);
        // The time label stays empty until the first cooldown tick arrives.
        lbl_FatigueTime.text = string.Empty;
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RefreshFatigueCoolDown, OnCoolDown);
    }

    public void ViewClose()
    {
        // Undoes the listener added in ViewOpen, so the closed view no longer receives cooldown
        // ticks.
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.RefreshFatigueCoolDown, OnCoolDown);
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

    private void OnCoolDown(object mObject)
    {
        // The payload is the seconds left as a boxed int. For example, 125 shows as 02:05
        // (125/60=2, 125%60=5); minutes above 99 print with more digits.
        int left = (int)mObject;
        lbl_FatigueTime.text = string.Format("{0:d2}:{1:d2}", left / 60, left % 60);
    }

    /// <summary>
    /// Shows the warning that the player is out of fatigue points.
    /// </summary>
    public void DoOpenFatigue()
    {
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(GetName());
    }
}
