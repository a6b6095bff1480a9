/// <summary>
/// An object registered with EventRegistrar; it gets each event as a ZEventData.
/// </summary>
public interface IEventObject
{
    void OnTriggerEvent(object mValue);
}
