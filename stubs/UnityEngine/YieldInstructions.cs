// Stand-in for Unity's coroutine yield types (UnityEngine): YieldInstruction, Coroutine, WaitForSeconds,
// WaitForEndOfFrame, AsyncOperation; see README. EngineHost runs the coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum WaitKind
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            Child
        }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal bool m_Done;
        internal int m_LastFrame;
        internal int m_Tick;
        internal WaitKind m_Wait;
        internal double m_ResumeTime;
        internal Coroutine m_Child;
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>What UnityWebRequest.Send returns; a coroutine yielding it resumes the next frame.</summary>
    public class AsyncOperation : YieldInstruction
    {
    }
}
