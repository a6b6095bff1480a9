// Stand-in for NGUI's EventDelegate (NGUI plugin); see README.
using System.Collections.Generic;

/// <summary>A callback kept in a list (UIButton.onClick, UIToggle.onChange, UITweener.onFinished); one set in a
/// layout names a method of a target (with at most one parameter) and is called by reflection.</summary>
[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;
    [UnityEngine.SerializeField] UnityEngine.MonoBehaviour mTarget;
    [UnityEngine.SerializeField] string mMethodName;
    [UnityEngine.SerializeField] UnityEngine.Object mParameter;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public bool Execute()
    {
        if (mCallback == null && mTarget != null)
        {
            System.Reflection.MethodInfo method = mTarget.GetType().GetMethod(mMethodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            method.Invoke(mTarget, method.GetParameters().Length == 0 ? null : new object[] { mParameter });
            return true;
        }
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return mCallback == null;
        if (obj is Callback) return mCallback == (Callback)obj;
        EventDelegate other = obj as EventDelegate;
        return other != null && mCallback == other.mCallback;
    }

    public override int GetHashCode()
    {
        return mCallback != null ? mCallback.GetHashCode() : 0;
    }

    /// <summary>Runs every delegate of the list in order. A delegate may change the list while it runs.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate del = list[i];
            if (del != null) del.Execute();
        }
    }

    /// <summary>Adds the callback unless the list already has it; returns its entry.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate del = list[i];
            if (del != null && del.Equals(callback)) return del;
        }
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null || ev == null) return;
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate del = list[i];
            if (del != null && del.Equals(ev)) return;
        }
        list.Add(ev);
    }

    /// <summary>Replaces everything in the list with the one callback.</summary>
    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        EventDelegate ed = new EventDelegate(callback);
        list.Clear();
        list.Add(ed);
        return ed;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null) return;
        list.Clear();
        list.Add(del);
    }
}
