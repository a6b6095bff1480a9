// Stand-in for Unity's Application (UnityEngine); see README.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string s_PersistentDataPath;

        public static bool isPlaying { get { return true; } }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static bool isMobilePlatform { get { return true; } }

        /// <summary>A folder under the temp directory, created on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "UnityPersistentData");
                    Directory.CreateDirectory(s_PersistentDataPath);
                }
                return s_PersistentDataPath;
            }
        }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>The phone has a connection; the servers behind it are what cannot be reached.</summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static void Quit()
        {
            EngineHost.Quit();
        }
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }
}
