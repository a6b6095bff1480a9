using System;
using UnityEngine;

/// <summary>
/// Sits on a collider's object and hands its collision and trigger enters to the owner
/// (a cannon or an obstacle) while IsListen is on.
/// </summary>
public class ZBoomOnTriggerController : MonoBehaviour
{
    public Action<Collision> CollisionEnterBack;
    public Action<Collider> TriggerEnterBack;
    public bool IsListen;

    /// <summary>
    /// The controller on gameObject, added if it has none.
    /// </summary>
    public static ZBoomOnTriggerController Instance(GameObject gameObject)
    {
        throw new NotImplementedException("issue 9");
    }
}
