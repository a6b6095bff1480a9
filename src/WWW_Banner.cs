/*
 * Fetches a remote banner setting over HTTP: Awake stores the component in a static field, and
 * ReuestBanner starts a coroutine that downloads the text and checks it for the character "1".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class WWW_Banner : MonoBehaviour
{

    /// <summary>
    /// Null until an Awake has run; a later Awake overwrites it.
    /// </summary>
    public static WWW_Banner instance;

    void Awake()
    {
        instance = this;
    }
    public void ReuestBanner()
    {
        StartCoroutine(DoStart());
    }

    private IEnumerator DoStart()
    {
        //先暂停 否则Ios会出问题
        yield return new WaitForSeconds(0.01f);
        //连接服务器
        UnityWebRequest request = UnityWebRequest.Get("https://config.example/app/master/Banner");
        // Yielding here resumes only after the request completes, so error and text are ready
        // below.
        yield return request.Send();

        //如果链接无错误
        if (string.IsNullOrEmpty(request.error))
        {
            //如果文件里出现 1
            if (request.downloadHandler.text.Contains("1"))
            {
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
