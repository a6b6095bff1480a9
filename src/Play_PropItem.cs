using System;
using UnityEngine;

/// <summary>
/// One prop button of the play view: its count, cooldown, and used/locked states.
/// </summary>
public class Play_PropItem : MonoBehaviour
{
    public PropsDataModule.PropType PType;

    /// <summary>
    /// Sets the button up; isStart is true when a run starts.
    /// </summary>
    public void Init(bool isStart)
    {
        throw new NotImplementedException("issue 10");
    }

    /// <summary>
    /// Whether props can be used now.
    /// </summary>
    public void OnPropEvent(bool canUse)
    {
        throw new NotImplementedException("issue 10");
    }

    /// <summary>
    /// The prop's buff started (true) or ended (false).
    /// </summary>
    public void OnUsingEvent(bool isUsing)
    {
        throw new NotImplementedException("issue 10");
    }

    public void OnLockedEvent(bool isLocked)
    {
        throw new NotImplementedException("issue 10");
    }

    public void OnRefreshCount()
    {
        throw new NotImplementedException("issue 10");
    }

    public void OnRefreshStartIcon(bool show)
    {
        throw new NotImplementedException("issue 10");
    }
}
