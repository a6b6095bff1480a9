using System.Collections.Generic;

/// <summary>
/// Event system of the data and view modules: an event goes to every executor registered for its id,
/// in the order they registered.
/// </summary>
public class ZEventManager
{
    private Dictionary<int, List<ZEventExecute>> m_executeDic = new Dictionary<int, List<ZEventExecute>>();

    public void EventRegister(int eventId, ZEventExecute execute)
    {
        List<ZEventExecute> list;
        if (!m_executeDic.TryGetValue(eventId, out list))
        {
            list = new List<ZEventExecute>();
            m_executeDic[eventId] = list;
        }
        list.Add(execute);
    }

    public void EventRegister(uint eventId, ZEventExecute execute)
    {
        EventRegister((int)eventId, execute);
    }

    public void EventDistribute(ZEventData eventData)
    {
        List<ZEventExecute> list;
        if (!m_executeDic.TryGetValue(eventData.m_eventId, out list))
        {
            return;
        }
        // A copy, so that an executor may register others while the event is delivered.
        ZEventExecute[] executes = list.ToArray();
        for (int i = 0; i < executes.Length; i++)
        {
            executes[i].OperateEvent(eventData);
        }
    }
}
