using UnityEngine;

/// <summary>
/// Loads the game's JSON data from the web; added by WWW_Add.
/// </summary>
public class WWW_JsonData : MonoBehaviour
{
}
