// Stand-in for Unity's animation types (UnityEngine): Animator, Animation, AnimationState, TrackedReference;
// see README. Nothing is animated: each keeps what is set on it (the state played, speed, parameters).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private float m_Speed = 1f;
        private string m_CurrentState;
        private readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        public float speed { get { return m_Speed; } set { m_Speed = value; } }

        /// <summary>Not Unity API: the last state given to Play (null before any).</summary>
        public string CurrentState { get { return m_CurrentState; } }

        public void Play(string stateName)
        {
            m_CurrentState = stateName;
        }

        public void Play(string stateName, int layer)
        {
            m_CurrentState = stateName;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_CurrentState = stateName;
        }

        public void SetTrigger(string name) { m_Parameters[name] = true; }
        public void ResetTrigger(string name) { m_Parameters.Remove(name); }
        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }

        public bool GetBool(string name)
        {
            object v;
            return m_Parameters.TryGetValue(name, out v) && v is bool && (bool)v;
        }

        public int GetInteger(string name)
        {
            object v;
            return m_Parameters.TryGetValue(name, out v) && v is int ? (int)v : 0;
        }

        public float GetFloat(string name)
        {
            object v;
            return m_Parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f;
        }
    }

    public class TrackedReference
    {
        protected TrackedReference()
        {
        }
    }

    public sealed class AnimationState : TrackedReference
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

    public sealed class Animation : Behaviour, IEnumerable
    {
        private readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        private string m_Playing;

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

        public bool isPlaying { get { return m_Playing != null; } }

        public bool Play()
        {
            return m_Playing != null;
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            s.enabled = true;
            s.time = 0f;
            m_Playing = animation;
            return true;
        }

        public bool IsPlaying(string name) { return m_Playing == name; }

        public void Stop()
        {
            m_Playing = null;
        }

        public IEnumerator GetEnumerator()
        {
            return m_States.Values.GetEnumerator();
        }
    }

    public sealed class ParticleSystem : Component
    {
        private bool m_IsPlaying;
        private float m_Duration = 5f;

        public bool isPlaying { get { return m_IsPlaying; } }

        public bool isStopped { get { return !m_IsPlaying; } }

        public float duration { get { return m_Duration; } }

        public void Play() { m_IsPlaying = true; }
        public void Play(bool withChildren) { m_IsPlaying = true; }
        public void Stop() { m_IsPlaying = false; }
        public void Stop(bool withChildren) { m_IsPlaying = false; }
        public void Pause() { m_IsPlaying = false; }
        public void Clear()
        {
        }
    }
}
