using UnityEngine;

/// <summary>
/// A view module, registered with ZViewSystemManager under GetName().
/// </summary>
public interface IZViewInterface
{
    string GetName();
    /// <summary>Builds the view once, on its first open, and returns its root object.</summary>
    GameObject ViewInit();
    void ViewOpen();
    void ViewClose();
    void ViewDestory();
    /// <summary>Called once, when the module is registered.</summary>
    void RegisterEvents(ZEventManager eventSystem);
    void OperateEvent(ZEventData eventObject);
}
