using UnityEngine;

public class WWW_Add : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // All three components live on this GameObject and are destroyed with it.
        gameObject.AddComponent<WWW_VideoRespawn>();   //Add网站视频复活
        gameObject.AddComponent<WWW_JsonData>();       //Add加载json
        gameObject.AddComponent<WWW_IAP>();            //Add加载内购
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
