/// <summary>
/// Receives the ZEventManager events it registered for.
/// </summary>
public interface ZEventExecute
{
    void OperateEvent(ZEventData eventObject);
}
