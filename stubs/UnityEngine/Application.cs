// Stand-in for Unity's Application (UnityEngine); see README.

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The phone has a connection; the servers behind it are what cannot be reached.</summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }
}
