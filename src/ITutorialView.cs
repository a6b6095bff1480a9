using UnityEngine;

/// <summary>
/// A view that the tutorial points into.
/// </summary>
public interface ITutorialView
{
    GameObject ViewRootObj { get; }
    void SetTutorialItemData();
    void SetLadderInfoDepth(int mDepth);
    void OpenCannonRotateGuide(ZSBoomAbstract cannon, int index);
    void CloseCannonRotateGuide();
}
