using UnityEngine;

/// <summary>
/// A view that the tutorial points into: the play view (a prop's button) and the props view (a prop's slot).
/// </summary>
public interface ITutorialView
{
    GameObject ViewRootObj { get; }

    /// <summary>
    /// Readies the prop that the running tutorial points at: gives it up to the tutorial's itemCount.
    /// </summary>
    void SetTutorialItemData();
}
