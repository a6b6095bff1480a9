using System.Collections.Generic;
using Umeng;
using Facebook.Unity;
#if UNITY_IOS
using UnityEngine.iOS;
#endif

public class UmengUtils : UnityEngine.MonoBehaviour
{

    public string app_bundleVersion;
    private string m_appKey = "YOUR_UMENG_APP_KEY";
    public ChannelType m_channel;

    public static UmengUtils m_builder = null;

    void Awake()
    {
        m_builder = this;

    }

    void Start()
    {
        Analytics.Start();
        Analytics.SetLogEnabled(false);
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
    }

    public void SendFirstMessageByID(string eventId)
    {
        if(!UnityEngine.PlayerPrefs.HasKey("UmengFirst_"+eventId+app_bundleVersion))
        {
            UnityEngine.PlayerPrefs.SetInt("UmengFirst_"+eventId+app_bundleVersion, 1);
            Umeng.Analytics.Event(eventId);
            FlurryTools.m_instance.FlurryLogEvent(eventId);
        }
    }


    public void SendFirstMessageByID(string eventId, string value)
    {
        if (!UnityEngine.PlayerPrefs.HasKey("UmengFirst_" + eventId + value + app_bundleVersion))
        {
            UnityEngine.PlayerPrefs.SetInt("UmengFirst_" + eventId + value + app_bundleVersion, 1);
            Umeng.Analytics.Event(eventId, value);
            FlurryTools.m_instance.FlurryLogEvent(eventId, value);
        }
    }

    /******* 发送统计信息 *******/

    //发送事件，消息
    public void SendMessageByID(string eventId)
    {
        Umeng.Analytics.Event(eventId);
        FlurryTools.m_instance.FlurryLogEvent(eventId);
    }

    public void SendMessageByID(string eventId, string value)
    {
        Umeng.Analytics.Event(eventId, value);
        FlurryTools.m_instance.FlurryLogEvent(eventId, value);
    }



    //带参数的消息
    public void SendMessageByID(string eventId, Dictionary<string, string> attributes)
    {
        Umeng.Analytics.Event(eventId, attributes);
    }

    //带参数的消息 自定义统计时使用
    public void SendMessageByID(string eventId, Dictionary<string, string> attributes, int value)
    {
        Umeng.Analytics.Event(eventId, attributes, value);
    }

    // 支付
    public void Pay(double cash, GA.PaySource source, string item, int amount, double price)
    {
        Umeng.GA.Pay(cash, source, item, amount, price);
    }

}
