using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// In-app purchases from the web store; added by WWW_Add. No line of the game reads the store's
/// answer, so only a failed request is reported.
/// </summary>
public class WWW_IAP : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(DoStart());
    }

    private IEnumerator DoStart()
    {
        UnityWebRequest w = UnityWebRequest.Get("https://config.example/app/master/IAP");
        yield return w.Send();
        if (!string.IsNullOrEmpty(w.error))
        {
            Debug.Log("WWW_IAP: " + w.error);
        }
    }
}
