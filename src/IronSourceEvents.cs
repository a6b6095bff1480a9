using UnityEngine;

/// <summary>
/// The game's link to the IronSource ads SDK. A rewarded video's result reaches the game as the
/// trigger EventNameList.OnViewVideo with VideoCallBack.Reward (the reward was earned) and then
/// VideoCallBack.Close (the video was closed).
/// </summary>
public class IronSourceEvents : MonoBehaviour
{
    public static IronSourceEvents Instance;

    void Awake()
    {
        Instance = this;
        IronSource.Agent.onRewardedVideoAdRewardedEvent += OnRewardedVideoAdRewarded;
        IronSource.Agent.onRewardedVideoAdClosedEvent += OnRewardedVideoAdClosed;
    }

    void OnDestroy()
    {
        IronSource.Agent.onRewardedVideoAdRewardedEvent -= OnRewardedVideoAdRewarded;
        IronSource.Agent.onRewardedVideoAdClosedEvent -= OnRewardedVideoAdClosed;
    }

    public bool isReadyVideoAd()
    {
        return IronSource.Agent.isRewardedVideoAvailable();
    }

    public void showVideoAD()
    {
        IronSource.Agent.showRewardedVideo();
    }

    public void LoadInterstitial()
    {
        IronSource.Agent.loadInterstitial();
    }

    public void DisPlayBanner()
    {
        IronSource.Agent.displayBanner();
    }

    private void OnRewardedVideoAdRewarded()
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnViewVideo, VideoCallBack.Reward);
    }

    private void OnRewardedVideoAdClosed()
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnViewVideo, VideoCallBack.Close);
    }
}
