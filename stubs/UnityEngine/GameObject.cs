// Stand-in for Unity's GameObject (UnityEngine); see README.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal Transform m_Transform;
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        /// <summary>False for asset objects (loaded by Resources.Load): no messages, not found by Find.</summary>
        internal bool m_InScene;
        private string m_Tag = "Untagged";
        private int m_Layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            base.SetObjectName(name ?? "");
            m_InScene = inScene;
            m_Transform = Transform.CreateInternal();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (inScene)
            {
                EngineHost.AddRoot(this);
            }
        }

        public Transform transform { get { return m_Transform; } }

        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return m_Tag; }
            // Any string is stored here, and null or empty becomes "Untagged"; Unity accepts only
            // tags defined in the project and reports an error for any other.
            set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        /// <summary>
        /// This is a plain string comparison, so an undefined tag just gives false, whereas Unity
        /// reports that the tag is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public int layer
        {
            get { return m_Layer; }
            // Any int is stored here; Unity allows only layers 0 to 31 and reports an error for
            // any other value.
            set { m_Layer = value; }
        }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform t = m_Transform;
                while (t != null)
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                    t = t.m_Parent;
                }
                return true;
            }
        }

        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            EngineHost.RefreshTree(this);
        }

        // ---- Find ----

        /// <summary>Finds an active scene object by name (depth first, roots in creation order).</summary>
        public static GameObject Find(string name)
        {
            // Names are compared whole here. Unity reads a name containing '/' as a hierarchy
            // path, but here such a name matches only an object that has that literal name.
            foreach (GameObject root in EngineHost.SceneRoots())
            {
                GameObject found = FindIn(root.m_Transform, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static GameObject FindIn(Transform t, string name)
        {
            GameObject go = t.m_GameObject;
            if (go.m_Destroyed || !go.m_ActiveSelf)
            {
                return null;
            }
            if (go.name == name)
            {
                return go;
            }
            for (int i = 0; i < t.m_Children.Count; i++)
            {
                GameObject found = FindIn(t.m_Children[i], name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        // ---- Components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return EngineHost.AddComponent(this, componentType);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            for (int i = 0; i < m_Components.Count; i++)
            {
                Component c = m_Components[i];
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            CollectComponents(typeof(T), result);
            return result.ToArray();
        }

        internal void CollectComponents<T>(Type type, List<T> result)
        {
            for (int i = 0; i < m_Components.Count; i++)
            {
                Component c = m_Components[i];
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    result.Add((T)(object)c);
                }
            }
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T), false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        private Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return null;
            }
            return FindInChildren(m_Transform, type, includeInactive);
        }

        private static Component FindInChildren(Transform t, Type type, bool includeInactive)
        {
            GameObject go = t.m_GameObject;
            if (!includeInactive && !go.m_ActiveSelf)
            {
                return null;
            }
            Component c = go.GetComponent(type);
            if (c != null)
            {
                return c;
            }
            for (int i = 0; i < t.m_Children.Count; i++)
            {
                c = FindInChildren(t.m_Children[i], type, includeInactive);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                CollectInChildren(m_Transform, typeof(T), includeInactive, result);
            }
            return result.ToArray();
        }

        private static void CollectInChildren<T>(Transform t, Type type, bool includeInactive, List<T> result)
        {
            GameObject go = t.m_GameObject;
            if (!includeInactive && !go.m_ActiveSelf)
            {
                return;
            }
            go.CollectComponents(type, result);
            for (int i = 0; i < t.m_Children.Count; i++)
            {
                CollectInChildren(t.m_Children[i], type, includeInactive, result);
            }
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        private Component GetComponentInParent(Type type)
        {
            Transform t = m_Transform;
            while (t != null)
            {
                if (t.m_GameObject.activeInHierarchy)
                {
                    Component c = t.m_GameObject.GetComponent(type);
                    if (c != null)
                    {
                        return c;
                    }
                }
                t = t.m_Parent;
            }
            return null;
        }

        // ---- Messages ----

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            // options is ignored in both overloads, whereas Unity reports an error when nothing
            // receives the message unless DontRequireReceiver is given.
            EngineHost.SendMessage(this, methodName, null, false);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            EngineHost.SendMessage(this, methodName, value, true);
        }
    }

    /// <summary>
    /// Only DontRequireReceiver is defined here; Unity's enum also has RequireReceiver, which is 0.
    /// </summary>
    public enum SendMessageOptions
    {
        DontRequireReceiver = 1
    }
}
