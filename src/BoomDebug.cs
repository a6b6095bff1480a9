using UnityEngine;

/// <summary>
/// Debug helper that ZSBoomAbstract adds to a loaded cannon when debug cannons are on.
/// </summary>
public class BoomDebug : MonoBehaviour
{
    /// <summary>
    /// Set while the cannon launches or explodes; cleared when it is loaded again.
    /// </summary>
    public bool cantUpdate;
}
