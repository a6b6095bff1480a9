// Stand-in for Unity's Input (UnityEngine); see README.
// No keyboard or touch here: EngineHost.Tap() presses mouse button 0 for one frame and releases it the next.

namespace UnityEngine
{
    public static class Input
    {
        private static int s_QueuedTaps;
        // 0 = idle, 1 = button 0 went down this frame, 2 = button 0 went up this frame
        private static int s_Phase;

        internal static void QueueTap()
        {
            s_QueuedTaps++;
        }

        internal static void NextFrame()
        {
            if (s_Phase == 1)
            {
                s_Phase = 2;
                return;
            }
            s_Phase = 0;
            if (s_QueuedTaps > 0)
            {
                s_QueuedTaps--;
                s_Phase = 1;
            }
        }

        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Phase == 1; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Phase == 2; }
        public static bool GetMouseButton(int button) { return button == 0 && s_Phase == 1; }

        public static Vector3 mousePosition
        {
            get { return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f); }
        }

        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKey(KeyCode key) { return false; }

        public static int touchCount { get { return 0; } }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }
}
