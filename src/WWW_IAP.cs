using UnityEngine;

/// <summary>
/// In-app purchases from the web store; added by WWW_Add. No line of the game reads the store's
/// answer, so nothing is asked for.
/// </summary>
public class WWW_IAP : MonoBehaviour
{
}
