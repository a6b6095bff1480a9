// Stand-in for Unity's UnityEngine.Events, UnityEngine.SceneManagement and UnityEngine.UI namespaces; see README.
// The game names these namespaces in `using` lines but uses none of their types, so each holds one
// internal marker type only, enough for the namespace to exist.

namespace UnityEngine.Events
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.SceneManagement
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.UI
{
    internal static class NamespaceMarker
    {
    }
}
