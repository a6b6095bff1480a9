/// <summary>
/// Result of a rewarded video, sent with EventNameList.OnViewVideo.
/// </summary>
public enum VideoCallBack
{
    Reward,
    Close,
}
