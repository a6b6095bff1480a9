/// <summary>
/// One event: its id and the value it carries.
/// </summary>
public class ZEventData
{
    public int m_eventId;
    public object m_eventObject;

    public ZEventData(int eventId)
    {
        m_eventId = eventId;
    }

    public ZEventData(int eventId, object eventObject)
    {
        m_eventId = eventId;
        m_eventObject = eventObject;
    }
}
