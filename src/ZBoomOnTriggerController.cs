using System;
using UnityEngine;

/// <summary>
/// Sits on a collider's object and hands its collision and trigger enters to the owner
/// (a cannon or an obstacle) while IsListen is on. Only the player's enters are handed on, as
/// the layers keep the map's pieces from touching each other.
/// </summary>
public class ZBoomOnTriggerController : MonoBehaviour
{
    public Action<Collision> CollisionEnterBack;
    public Action<Collider> TriggerEnterBack;
    public bool IsListen = true;

    /// <summary>
    /// The controller on gameObject, added if it has none.
    /// </summary>
    public static ZBoomOnTriggerController Instance(GameObject gameObject)
    {
        ZBoomOnTriggerController controller = gameObject.GetComponent<ZBoomOnTriggerController>();
        if (controller == null)
        {
            controller = gameObject.AddComponent<ZBoomOnTriggerController>();
        }
        return controller;
    }

    void OnTriggerEnter(Collider other)
    {
        if (IsListen && TriggerEnterBack != null && other.GetComponentInParent<ZPlayerController>() != null)
        {
            TriggerEnterBack(other);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (IsListen && CollisionEnterBack != null && collision.gameObject.GetComponentInParent<ZPlayerController>() != null)
        {
            CollisionEnterBack(collision);
        }
    }
}
