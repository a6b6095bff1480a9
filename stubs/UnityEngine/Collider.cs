// Stand-in for Unity's Collider, BoxCollider, SphereCollider and Collision (UnityEngine); see README.
// PhysicsStep (below) finds overlapping world-space boxes once per frame and sends the contact messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal static readonly List<Collider> s_All = new List<Collider>();

        private bool m_Enabled = true;
        private bool m_IsTrigger;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        /// <summary>World-space box: centred on the position, size * |lossyScale|, rotation ignored.</summary>
        internal Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 scale = t.lossyScale;
                Vector3 abs = new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z));
                return new Bounds(t.position, Vector3.Scale(LocalSize, abs));
            }
        }

        internal virtual Vector3 LocalSize { get { return Vector3.zero; } }

        internal override void OnAttached() { s_All.Add(this); }
        internal override void OnDetached() { s_All.Remove(this); }

        internal bool IsLive
        {
            get
            {
                GameObject go = m_GameObject;
                return !m_Destroyed && m_Enabled && go != null && !go.m_Destroyed && go.m_InScene && go.activeInHierarchy;
            }
        }
    }

    public class BoxCollider : Collider
    {
        private Vector3 m_Size = Vector3.one;

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        /// <summary>
        /// Unity's BoxCollider also has a center offset; here the box always sits on the
        /// transform's position.
        /// </summary>
        internal override Vector3 LocalSize { get { return m_Size; } }
    }

    public class SphereCollider : Collider
    {
        private float m_Radius = 0.5f;

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        /// <summary>
        /// Tested as a cube of side twice the radius, scaled per axis, while Unity collides a true
        /// sphere whose radius scales by the largest absolute scale component.
        /// </summary>
        internal override Vector3 LocalSize { get { return new Vector3(m_Radius * 2f, m_Radius * 2f, m_Radius * 2f); } }
    }

    /// <summary>What OnCollisionEnter receives: the other collider's object.</summary>
    public class Collision
    {
        /// <summary>
        /// Unity's Collision also carries contacts, the collider, the rigidbody and the relative
        /// velocity; only the other collider is kept here.
        /// </summary>
        private readonly Collider m_Collider;

        internal Collision(Collider other)
        {
            m_Collider = other;
        }

        public GameObject gameObject { get { return m_Collider.gameObject; } }
    }

    /// <summary>One physics step per frame: overlap test by a sweep on x, contact pairs tracked between steps.</summary>
    internal static class PhysicsStep
    {
        private struct Pair
        {
            public Collider A;
            public Collider B;
            public bool Trigger;
        }

        private static Dictionary<long, Pair> s_Contacts = new Dictionary<long, Pair>();

        /// <summary>
        /// Unity raises these messages only when one of the pair has a Rigidbody, and also sends
        /// OnTriggerStay, OnCollisionStay and OnCollisionExit; this step needs no Rigidbody and
        /// sends only enter messages and trigger exits.
        /// </summary>
        internal static void Step()
        {
            List<Collider> live = new List<Collider>();
            foreach (Collider c in Collider.s_All)
            {
                if (c.IsLive)
                {
                    live.Add(c);
                }
            }
            int n = live.Count;
            Bounds[] boxes = new Bounds[n];
            Vector3[] mins = new Vector3[n];
            Vector3[] maxs = new Vector3[n];
            int[] order = new int[n];
            for (int i = 0; i < n; i++)
            {
                boxes[i] = live[i].bounds;
                mins[i] = boxes[i].min;
                maxs[i] = boxes[i].max;
                order[i] = i;
            }
            Array.Sort(order, (p, q) => mins[p].x != mins[q].x ? mins[p].x.CompareTo(mins[q].x) : p.CompareTo(q));

            Dictionary<long, Pair> current = new Dictionary<long, Pair>();
            List<int> active = new List<int>();
            foreach (int i in order)
            {
                active.RemoveAll(j => maxs[j].x <= mins[i].x);
                foreach (int j in active)
                {
                    if (mins[i].y < maxs[j].y && mins[j].y < maxs[i].y && mins[i].z < maxs[j].z && mins[j].z < maxs[i].z)
                    {
                        Collider a = live[j];
                        Collider b = live[i];
                        if (ReferenceEquals(a.m_GameObject, b.m_GameObject))
                        {
                            continue;
                        }
                        if (a.GetInstanceID() > b.GetInstanceID())
                        {
                            Collider tmp = a;
                            a = b;
                            b = tmp;
                        }
                        long key = ((long)a.GetInstanceID() << 32) ^ (uint)b.GetInstanceID();
                        current[key] = new Pair { A = a, B = b, Trigger = a.isTrigger || b.isTrigger };
                    }
                }
                active.Add(i);
            }

            Dictionary<long, Pair> previous = s_Contacts;
            s_Contacts = current;
            foreach (KeyValuePair<long, Pair> kv in current)
            {
                if (previous.ContainsKey(kv.Key))
                {
                    continue;
                }
                Pair p = kv.Value;
                if (p.Trigger)
                {
                    EngineHost.SendToAll(p.A.m_GameObject, "OnTriggerEnter", p.B);
                    EngineHost.SendToAll(p.B.m_GameObject, "OnTriggerEnter", p.A);
                }
                else
                {
                    EngineHost.SendToAll(p.A.m_GameObject, "OnCollisionEnter", new Collision(p.B));
                    EngineHost.SendToAll(p.B.m_GameObject, "OnCollisionEnter", new Collision(p.A));
                }
            }
            foreach (KeyValuePair<long, Pair> kv in previous)
            {
                if (current.ContainsKey(kv.Key))
                {
                    continue;
                }
                Pair p = kv.Value;
                if (p.Trigger && p.A.IsLive && p.B.IsLive)
                {
                    EngineHost.SendToAll(p.A.m_GameObject, "OnTriggerExit", p.B);
                    EngineHost.SendToAll(p.B.m_GameObject, "OnTriggerExit", p.A);
                }
            }
        }
    }
}
