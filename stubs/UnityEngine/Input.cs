// Stand-in for Unity's Input (UnityEngine); see README.
// No keyboard or touch here: EngineHost.Tap() presses mouse button 0 for one frame and releases it the next;
// EngineHost.Drag() presses it, moves it over a few frames and releases it.

namespace UnityEngine
{
    public static class Input
    {
        // One entry a frame: the button's phase (0 idle, 1 went down, 2 held, 3 went up) and where the finger is.
        private struct Sample
        {
            public int phase;
            public Vector3 position;
        }

        private static readonly System.Collections.Generic.Queue<Sample> s_Queued = new System.Collections.Generic.Queue<Sample>();
        private static Sample s_Current = new Sample { position = Centre };

        private static Vector3 Centre
        {
            get { return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f); }
        }

        /// <summary>A tap: the button goes down in one frame and up in the next, at the centre of the screen.</summary>
        internal static void QueueTap()
        {
            QueueDrag(Vector3.zero, 0);
        }

        /// <summary>A drag from the centre by delta: down, held while it moves over the given frames, up.</summary>
        internal static void QueueDrag(Vector3 delta, int moveFrames)
        {
            s_Queued.Enqueue(new Sample { phase = 1, position = Centre });
            for (int i = 1; i <= moveFrames; i++)
            {
                s_Queued.Enqueue(new Sample { phase = 2, position = Centre + delta * ((float)i / moveFrames) });
            }
            s_Queued.Enqueue(new Sample { phase = 3, position = Centre + delta });
        }

        internal static void NextFrame()
        {
            s_Current = s_Queued.Count > 0 ? s_Queued.Dequeue() : new Sample { position = s_Current.position };
        }

        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Current.phase == 1; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Current.phase == 3; }
        public static bool GetMouseButton(int button) { return button == 0 && (s_Current.phase == 1 || s_Current.phase == 2); }

        public static Vector3 mousePosition
        {
            get { return s_Current.position; }
        }

        public static bool GetKeyDown(KeyCode key) { return false; }
    }

    public enum KeyCode
    {
        I = 105,
        U = 117
    }
}
