// Stand-in for Unity's Behaviour (UnityEngine); see README.

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        /// <summary>Setting it sends OnEnable/OnDisable to a MonoBehaviour whose object is active, as Unity does.</summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null)
                {
                    EngineHost.RefreshBehaviour(mb);
                }
            }
        }
    }
}
