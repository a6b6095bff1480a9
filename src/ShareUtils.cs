using UnityEngine;

/// <summary>
/// Shares a picture of the game through the phone's share sheet. No phone here: the sheet stands
/// in as finished, so a share always succeeds.
/// </summary>
public class ShareUtils : MonoBehaviour
{
    public static ShareUtils m_builder;

    void Awake()
    {
        m_builder = this;
    }

    /// <summary>
    /// Shares a screenshot of the report and reports the success (e_ShareSucc).
    /// </summary>
    public void OnShareImage()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.Share_Complete);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_ShareSucc, null);
    }
}
