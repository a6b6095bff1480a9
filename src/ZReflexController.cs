using UnityEngine;

/// <summary>
/// Reflection of the player off a reflector (ObstacleReflex): sits on the player (role layouts) and
/// turns its flight direction by the pad's type when it flies into one.
/// </summary>
public class ZReflexController : MonoBehaviour
{
    /// <summary>
    /// Whether a reflection is being listened for; a death turns it off.
    /// </summary>
    public static bool isReflexListen;

    void OnTriggerEnter(Collider other)
    {
        ObstacleReflex pad = other.GetComponentInParent<ObstacleReflex>();
        ZPlayerController player = GetComponent<ZPlayerController>();
        if (pad == null || player.m_playerType != PlayerType.EMISSION)
        {
            return;
        }
        isReflexListen = true;
        player.Direction = Reflect(pad, player.Direction);
        player.isReflecting = true;
        pad.PlayReflex();
    }

    /// <summary>
    /// h mirrors across the pad's side (x turns), s across its top (y turns), n along its diagonal
    /// (x and y swap), z sends the player along the pad's up, f straight back.
    /// </summary>
    public static Vector3 Reflect(ObstacleReflex pad, Vector3 direction)
    {
        switch (pad.refType)
        {
            case ReflexType.h:
                return new Vector3(-direction.x, direction.y, direction.z);
            case ReflexType.s:
                return new Vector3(direction.x, -direction.y, direction.z);
            case ReflexType.n:
                return new Vector3(direction.y, direction.x, direction.z);
            case ReflexType.z:
                return pad.transform.up;
            default:
                return -direction;
        }
    }
}
