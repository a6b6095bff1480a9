using System;
using UnityEngine;

/// <summary>
/// The ranking list of the main menu. Registered under ViewNames.m_RankingViewModule.
/// </summary>
public class RankingViewModule : IZViewInterface, ZEventExecute
{
    public string GetName()
    {
        return ViewNames.m_RankingViewModule;
    }

    public GameObject ViewInit()
    {
        throw new NotImplementedException("issue 15");
    }

    public void ViewOpen()
    {
        throw new NotImplementedException("issue 15");
    }

    public void ViewClose()
    {
        throw new NotImplementedException("issue 15");
    }

    public void ViewDestory()
    {
        throw new NotImplementedException("issue 15");
    }

    /// <summary>
    /// The view listens to no numbered events until issue 15 gives it some.
    /// </summary>
    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public void OperateEvent(ZEventData eventObject)
    {
        throw new NotImplementedException("issue 15");
    }

    /// <summary>
    /// Scrolls the list smoothly to the player's row.
    /// </summary>
    public void SmoothGrid()
    {
        throw new NotImplementedException("issue 15");
    }
}
