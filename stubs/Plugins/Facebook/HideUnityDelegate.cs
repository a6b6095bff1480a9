// Stand-in for the Facebook SDK for Unity's HideUnityDelegate (Facebook.Unity). See README.
namespace Facebook.Unity
{
    public delegate void HideUnityDelegate(bool isUnityShown);
}
