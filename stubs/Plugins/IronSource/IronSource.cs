// Stand-in for the IronSource mediation SDK's IronSource (global; IronSource.Agent). See README.
using System;

/// <summary>
/// No ad is shown here. Banners do nothing; interstitials only keep their state. A rewarded video is always
/// available, and showing one completes on the next frame: onRewardedVideoAdRewardedEvent, then
/// onRewardedVideoAdClosedEvent, are raised (the game's own IronSourceEvents listens to them).
/// </summary>
public class IronSource
{
    private static IronSource s_agent;

    private bool m_interstitialReady;

    private IronSource()
    {
    }

    public static IronSource Agent
    {
        get
        {
            if (s_agent == null)
            {
                s_agent = new IronSource();
            }
            return s_agent;
        }
    }

    /// <summary>Raised when a shown rewarded video has been watched to the end.</summary>
    public event Action onRewardedVideoAdRewardedEvent;

    /// <summary>Raised when a shown rewarded video closes, after onRewardedVideoAdRewardedEvent.</summary>
    public event Action onRewardedVideoAdClosedEvent;

    /// <summary>Loads a banner, which the SDK then shows at the position.</summary>
    public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position)
    {
    }

    public void hideBanner()
    {
    }

    public void displayBanner()
    {
    }

    public void loadInterstitial()
    {
        m_interstitialReady = true;
    }

    public bool isInterstitialReady()
    {
        return m_interstitialReady;
    }

    /// <summary>Shows the loaded interstitial, which uses it up; without one, nothing is shown.</summary>
    public void showInterstitial()
    {
        m_interstitialReady = false;
    }

    public bool isRewardedVideoAvailable()
    {
        return true;
    }

    public void showRewardedVideo()
    {
        PluginRunner.OnNextUpdate(() =>
        {
            if (onRewardedVideoAdRewardedEvent != null)
            {
                onRewardedVideoAdRewardedEvent();
            }
            if (onRewardedVideoAdClosedEvent != null)
            {
                onRewardedVideoAdClosedEvent();
            }
        });
    }
}
