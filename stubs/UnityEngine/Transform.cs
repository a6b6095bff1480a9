// Stand-in for Unity's Transform (UnityEngine); see README.
// Keeps local position/rotation/scale and the parent/children tree; world values are derived from them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        protected Transform()
        {
        }

        internal static Transform CreateInternal()
        {
            return new Transform();
        }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_Parent))
            {
                return;
            }
            if (parent != null)
            {
                if (parent.IsChildOf(this))
                {
                    Debug.LogError("Cannot make a transform a child of itself or of one of its children.");
                    return;
                }
                if (parent.m_GameObject.m_InScene != m_GameObject.m_InScene)
                {
                    Debug.LogError("Setting the parent of a transform which resides in a Prefab Asset is disabled to prevent data corruption (GameObject: '" + name + "').");
                    return;
                }
            }
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            SetParentRaw(parent);
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                if (m_Parent != null)
                {
                    Vector3 ps = m_Parent.lossyScale;
                    m_LocalScale = new Vector3(SafeDiv(worldScale.x, ps.x), SafeDiv(worldScale.y, ps.y), SafeDiv(worldScale.z, ps.z));
                }
                else
                {
                    m_LocalScale = worldScale;
                }
            }
            EngineHost.RefreshTree(m_GameObject);
        }

        /// <summary>Re-links the tree (and the scene's root list) without touching local values or sending messages.</summary>
        internal void SetParentRaw(Transform parent)
        {
            Transform old = m_Parent;
            if (old != null)
            {
                old.m_Children.Remove(this);
            }
            else if (m_GameObject.m_InScene)
            {
                EngineHost.RemoveRoot(m_GameObject);
            }
            m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(this);
            }
            else if (m_GameObject.m_InScene && !m_GameObject.m_Destroyed)
            {
                EngineHost.AddRoot(m_GameObject);
            }
        }

        private static float SafeDiv(float a, float b)
        {
            return Math.Abs(b) < 1E-12f ? a : a / b;
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_Parent != null)
                {
                    t = t.m_Parent;
                }
                return t;
            }
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return m_Children[index];
        }

        public bool IsChildOf(Transform parent)
        {
            Transform t = this;
            while (t != null)
            {
                if (ReferenceEquals(t, parent))
                {
                    return true;
                }
                t = t.m_Parent;
            }
            return false;
        }

        /// <summary>Finds a direct child by name, or follows a path "a/b" of direct children; inactive ones included.</summary>
        public Transform Find(string n)
        {
            if (n == null)
            {
                return null;
            }
            string[] parts = n.Split('/');
            Transform cur = this;
            foreach (string part in parts)
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                for (int i = 0; i < cur.m_Children.Count; i++)
                {
                    Transform c = cur.m_Children[i];
                    if (c.m_GameObject.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                cur = next;
            }
            return cur;
        }

        public IEnumerator GetEnumerator()
        {
            return new Enumerator(this);
        }

        /// <summary>Walks the children by index, as Unity's enumerator does.</summary>
        private sealed class Enumerator : IEnumerator
        {
            private readonly Transform m_Outer;
            private int m_CurrentIndex = -1;

            internal Enumerator(Transform outer) { m_Outer = outer; }

            public object Current { get { return m_Outer.GetChild(m_CurrentIndex); } }

            public bool MoveNext()
            {
                int childCount = m_Outer.childCount;
                return ++m_CurrentIndex < childCount;
            }

            public void Reset() { m_CurrentIndex = -1; }
        }

        // ---- local values ----

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        // ---- world values ----

        public Vector3 position
        {
            get { return m_Parent != null ? m_Parent.TransformPoint(m_LocalPosition) : m_LocalPosition; }
            set { m_LocalPosition = m_Parent != null ? m_Parent.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return m_Parent != null ? m_Parent.rotation * m_LocalRotation : m_LocalRotation; }
            set { m_LocalRotation = m_Parent != null ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
        }

        /// <summary>
        /// This property has only a getter here; in Unity, eulerAngles can also be set to change
        /// the world rotation.
        /// </summary>
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        /// <summary>World scale, ignoring the skew a rotated parent would add.</summary>
        public Vector3 lossyScale
        {
            get { return m_Parent != null ? Vector3.Scale(m_Parent.lossyScale, m_LocalScale) : m_LocalScale; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 v = m_LocalRotation * Vector3.Scale(m_LocalScale, position) + m_LocalPosition;
            return m_Parent != null ? m_Parent.TransformPoint(v) : v;
        }

        public Vector3 TransformPoint(float x, float y, float z)
        {
            return TransformPoint(new Vector3(x, y, z));
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 v = m_Parent != null ? m_Parent.InverseTransformPoint(position) : position;
            v = Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition);
            return new Vector3(SafeDiv(v.x, m_LocalScale.x), SafeDiv(v.y, m_LocalScale.y), SafeDiv(v.z, m_LocalScale.z));
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Quaternion.Inverse(rotation) * direction;
        }
    }
}
