// Stand-in for Unity's animation types (UnityEngine): Animator, Animation, AnimationState, ParticleSystem;
// see README. Nothing is animated: each keeps what is set on it (the state played, speed).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private float m_Speed = 1f;

        public float speed { get { return m_Speed; } set { m_Speed = value; } }

        public void Play(string stateName)
        {
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
        }
    }

    public sealed class AnimationState
    {
        private readonly string m_Name;

        internal AnimationState(string name)
        {
            m_Name = name;
            speed = 1f;
        }

        public string name { get { return m_Name; } }
        public float speed { get; set; }
        public float time { get; set; }
        public bool enabled { get; set; }
    }

    public sealed class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

        /// <summary>The state of that name (created on first use: the clips themselves are not here).</summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!m_States.TryGetValue(name, out s))
                {
                    s = new AnimationState(name);
                    m_States[name] = s;
                }
                return s;
            }
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            s.enabled = true;
            s.time = 0f;
            return true;
        }
    }

    public sealed class ParticleSystem : Component
    {
        private float m_Duration = 5f;

        public float duration { get { return m_Duration; } }

        public void Play() { }
        public void Stop() { }
    }
}
