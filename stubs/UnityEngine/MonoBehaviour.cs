// Stand-in for Unity's MonoBehaviour (UnityEngine); see README.
// Messages (Awake, OnEnable, Start, Update, ...) are found by name and sent by EngineHost.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        /// <summary>True while enabled on an active scene object (OnEnable sent, OnDisable not yet).</summary>
        internal bool m_Live;

        public MonoBehaviour()
        {
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            EngineHost.StopCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            EngineHost.StopAllCoroutines(this);
        }

        public void Invoke(string methodName, float time)
        {
            EngineHost.AddInvoke(this, methodName, time, 0f, false);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.AddInvoke(this, methodName, time, repeatRate, true);
        }

        public void CancelInvoke()
        {
            EngineHost.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            EngineHost.CancelInvoke(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return EngineHost.IsInvoking(this, methodName);
        }
    }
}
