using System;
using UnityEngine;

/// <summary>
/// The warning popup. Registered under ViewNames.WarningViewModule.
/// </summary>
public class WarningViewModule : IZViewInterface, ZEventExecute
{
    public string GetName()
    {
        return ViewNames.WarningViewModule;
    }

    public GameObject ViewInit()
    {
        throw new NotImplementedException("issue 8");
    }

    public void ViewOpen()
    {
        throw new NotImplementedException("issue 8");
    }

    public void ViewClose()
    {
        throw new NotImplementedException("issue 8");
    }

    public void ViewDestory()
    {
        throw new NotImplementedException("issue 8");
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        throw new NotImplementedException("issue 8");
    }

    public void OperateEvent(ZEventData eventObject)
    {
        throw new NotImplementedException("issue 8");
    }

    /// <summary>
    /// Shows the warning that the player is out of fatigue points.
    /// </summary>
    public void DoOpenFatigue()
    {
        throw new NotImplementedException("issue 8");
    }
}
