// Stand-in for Unity's Component (UnityEngine); see README.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public Component()
        {
        }

        internal override string GetObjectName() { return m_GameObject != null ? m_GameObject.name : base.GetObjectName(); }

        internal override void SetObjectName(string value)
        {
            if (m_GameObject != null)
            {
                m_GameObject.name = value;
            }
            else
            {
                base.SetObjectName(value);
            }
        }

        /// <summary>Called once the component is attached to its GameObject (engine-side bookkeeping).</summary>
        internal virtual void OnAttached()
        {
        }

        /// <summary>Called when the component is destroyed (engine-side bookkeeping).</summary>
        internal virtual void OnDetached()
        {
        }

        /// <summary>
        /// Still returns the transform after destroy; Unity throws MissingReferenceException on a
        /// destroyed component.
        /// </summary>
        public Transform transform { get { return m_GameObject != null ? m_GameObject.m_Transform : null; } }

        public GameObject gameObject { get { return m_GameObject; } }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
    }
}
