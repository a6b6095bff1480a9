using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The web's video respawn switch; added by WWW_Add. No line of the game reads the answer, so
/// only a failed request is reported.
/// </summary>
public class WWW_VideoRespawn : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(DoStart());
    }

    private IEnumerator DoStart()
    {
        UnityWebRequest w = UnityWebRequest.Get("https://config.example/app/master/VideoRespawn");
        yield return w.Send();
        if (!string.IsNullOrEmpty(w.error))
        {
            Debug.Log("WWW_VideoRespawn: " + w.error);
        }
    }
}
