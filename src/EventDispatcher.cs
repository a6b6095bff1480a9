using System;
using System.Collections.Generic;

/// <summary>
/// Triggers by EventNameList id: InvokeTrigger calls every listener added for the id, in the order
/// they were added, with the value given.
/// </summary>
public class EventDispatcher
{
    private static EventDispatcher m_instance;
    public static EventDispatcher Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new EventDispatcher();
            }
            return m_instance;
        }
    }

    private Dictionary<int, List<Action<object>>> m_listenerDic = new Dictionary<int, List<Action<object>>>();

    public void AddListenerTrigger(int eventId, Action<object> listener)
    {
        List<Action<object>> list;
        if (!m_listenerDic.TryGetValue(eventId, out list))
        {
            list = new List<Action<object>>();
            m_listenerDic[eventId] = list;
        }
        list.Add(listener);
    }

    public void RemoveListenerTrigger(int eventId, Action<object> listener)
    {
        List<Action<object>> list;
        if (m_listenerDic.TryGetValue(eventId, out list))
        {
            list.Remove(listener);
        }
    }

    public void InvokeTrigger(int eventId, object value)
    {
        List<Action<object>> list;
        if (!m_listenerDic.TryGetValue(eventId, out list))
        {
            return;
        }
        // A copy, so that a listener may add or remove listeners while the trigger runs.
        Action<object>[] listeners = list.ToArray();
        for (int i = 0; i < listeners.Length; i++)
        {
            listeners[i](value);
        }
    }
}
