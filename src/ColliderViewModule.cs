/*
 * A view with no behaviour of its own that only blocks taps, opened and closed by name through the
 * static Show and Hide. Its prefab is instantiated in ViewInit, and its open, close and event
 * hooks are left empty.
 */
using UnityEngine;

/// <summary>
/// View that blocks taps while the level path plays (ViewNames.ColliderUI).
/// </summary>
public class ColliderViewModule : IZViewInterface
{
    public static void Show()
    {
        // Callers use this static method and need no view instance.
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.ColliderUI);
    }

    public static void Hide()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.ColliderUI);
    }

    public string GetName()
    {
        return ViewNames.ColliderUI;
    }

    public GameObject ViewInit()
    {
        return GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UIColliderUIView"));
    }

    public void ViewOpen()
    {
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
