using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Loads the game's JSON data from the web; added by WWW_Add. The starter pack's settings
/// (HomepageGiftInfo) come from the server, or from the copy the game ships with when the
/// server cannot be reached.
/// </summary>
public class WWW_JsonData : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(DoStart());
    }

    private IEnumerator DoStart()
    {
        UnityWebRequest w = UnityWebRequest.Get("https://config.example/app/master/HomepageGift");
        yield return w.Send();
        string json = string.IsNullOrEmpty(w.error) ? w.downloadHandler.text : Resources.Load<TextAsset>("JsonData/HomepageGift").text;
        ZEntity<ZDataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift).InitHomepageInfo(JsonMapper.ToObject<HomepageGiftInfo>(json));
    }
}
