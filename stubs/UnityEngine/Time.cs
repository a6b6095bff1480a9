// Stand-in for Unity's Time (UnityEngine); see README. Game time, advanced by EngineHost.RunFrame.

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        internal static double s_UnscaledTime;
        private static float s_DeltaTime;
        private static float s_UnscaledDeltaTime;
        private static float s_TimeScale = 1f;
        private static int s_FrameCount;

        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float realtimeSinceStartup { get { return (float)s_UnscaledTime; } }
        public static int frameCount { get { return s_FrameCount; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float dt)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = dt;
            s_UnscaledTime += dt;
            // The frame's dt is scaled as given, without Unity's Time.maximumDeltaTime cap, so one
            // long frame gives an equally long deltaTime.
            s_DeltaTime = dt * s_TimeScale;
            s_Time += s_DeltaTime;
        }
    }
}
