/*
 * Each registered object is wrapped in its own listener delegate, which is handed to
 * EventDispatcher and kept here by id and object. Removal needs that same delegate, so
 * registration and removal must go through this class and not through EventDispatcher directly.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Registers IEventObjects for EventDispatcher triggers. A registered object gets each trigger of its
/// id through OnTriggerEvent, as a ZEventData holding the id and the trigger's value.
/// </summary>
public class EventRegistrar
{
    private static EventRegistrar m_builder;
    public static EventRegistrar Builder
    {
        get
        {
            if (m_builder == null)
            {
                m_builder = new EventRegistrar();
            }
            return m_builder;
        }
    }

    /// <summary>
    /// Per id, the delegate given to the dispatcher for each object. RemoveListenerTrigger matches
    /// by delegate, and a new lambda would not match, so this map is what lets RemoveObject take
    /// the listener off again.
    /// </summary>
    private Dictionary<int, Dictionary<IEventObject, Action<object>>> m_objectDic = new Dictionary<int, Dictionary<IEventObject, Action<object>>>();

    public void RegistrarObject(int eventId, IEventObject eventObject)
    {
        Dictionary<IEventObject, Action<object>> objects;
        if (!m_objectDic.TryGetValue(eventId, out objects))
        {
            objects = new Dictionary<IEventObject, Action<object>>();
            m_objectDic[eventId] = objects;
        }
        // A second registration for the same id is ignored, so the object still gets each trigger
        // once.
        if (objects.ContainsKey(eventObject))
        {
            return;
        }
        Action<object> listener = (object value) => eventObject.OnTriggerEvent(new ZEventData(eventId, value));
        objects[eventObject] = listener;
        EventDispatcher.Instance.AddListenerTrigger(eventId, listener);
    }

    /// <summary>
    /// An id or object never registered is skipped and nothing changes.
    /// </summary>
    public void RemoveObject(int eventId, IEventObject eventObject)
    {
        Dictionary<IEventObject, Action<object>> objects;
        Action<object> listener;
        if (m_objectDic.TryGetValue(eventId, out objects) && objects.TryGetValue(eventObject, out listener))
        {
            objects.Remove(eventObject);
            EventDispatcher.Instance.RemoveListenerTrigger(eventId, listener);
        }
    }
}
