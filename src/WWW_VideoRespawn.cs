using UnityEngine;

/// <summary>
/// The web's video respawn; added by WWW_Add.
/// </summary>
public class WWW_VideoRespawn : MonoBehaviour
{
}
