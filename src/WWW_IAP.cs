using UnityEngine;

/// <summary>
/// In-app purchases from the web store; added by WWW_Add.
/// </summary>
public class WWW_IAP : MonoBehaviour
{
}
