using UnityEngine;

/// <summary>
/// The web's video respawn switch; added by WWW_Add. No line of the game reads the answer, so
/// nothing is asked for.
/// </summary>
public class WWW_VideoRespawn : MonoBehaviour
{
}
