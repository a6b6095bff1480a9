using System;

/// <summary>
/// The level entry view where props are picked before a level (ViewNames.CustomspassUI).
/// </summary>
public class CustomspassViewModule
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
}
