// Stand-in for Unity's GUIStyle (UnityEngine); see README. No immediate-mode GUI is drawn here.
using System;

namespace UnityEngine
{
    [Serializable]
    public sealed class GUIStyle
    {
        public GUIStyle()
        {
        }
    }
}
