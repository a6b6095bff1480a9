using System;
using UnityEngine;

/// <summary>
/// The level entry view where props are picked before a level. A view module under
/// ViewNames.CustomspassUI: CustomspassItem gets it with GetViewModule and closes it with CloseView.
/// </summary>
public class CustomspassViewModule : IZViewInterface
{
    /// <summary>
    /// Props may be bought with stars straight from their slot.
    /// </summary>
    public static bool isCostStarUseTools;

    /// <summary>
    /// Opens the view for a level; the callback answers whether the level is entered.
    /// </summary>
    public static void Show(Action<bool> callback, int levelID)
    {
        throw new NotImplementedException("issue 11");
    }

    /// <summary>
    /// Shows the name of the prop picked; a cancelled pick passes "" and true.
    /// </summary>
    public void SetItemName(string varName, bool isCancel)
    {
        throw new NotImplementedException("issue 11");
    }

    public string GetName()
    {
        return ViewNames.CustomspassUI;
    }

    public GameObject ViewInit()
    {
        throw new NotImplementedException("issue 11");
    }

    public void ViewOpen()
    {
        throw new NotImplementedException("issue 11");
    }

    public void ViewClose()
    {
        throw new NotImplementedException("issue 11");
    }

    public void ViewDestory()
    {
        throw new NotImplementedException("issue 11");
    }

    /// <summary>
    /// The view listens to no numbered events until issue 11 gives it some.
    /// </summary>
    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public void OperateEvent(ZEventData eventObject)
    {
        throw new NotImplementedException("issue 11");
    }
}
