/// <summary>
/// A data module, registered with ZDataSystemController under GetName().
/// </summary>
public interface IZDataInterface
{
    string GetName();
    /// <summary>Called once, when the module is registered.</summary>
    void RegisterEvents(ZEventManager eventSystem);
    void OperateEvent(ZEventData eventObject);
}
