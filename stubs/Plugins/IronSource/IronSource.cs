// Stand-in for the ironSource ads SDK agent (SDK not in the repo): a rewarded video is always ready; an interstitial loads
// while the device has network, and a shown one must be loaded again.
using UnityEngine;

public class IronSource
{
    public static readonly IronSource Agent = new IronSource();
    public static bool bannerShown;

    public void reportAppStarted() { }
    /// <summary>
    /// This returns a fixed value, whereas the SDK returns the device's advertising ID.
    /// </summary>
    public string getAdvertiserId() => "00000000-0000-0000-0000-000000000000";
    public void validateIntegration() { }
    public void setUserId(string userId) { }
    public void init(string appKey, params string[] adUnits) { }
    public void onApplicationPause(bool isPaused) { }

    bool interstitialLoaded;

    public void loadInterstitial()
    {
        interstitialLoaded = Application.internetReachability != NetworkReachability.NotReachable;
        IronSourceEvents.InterstitialLoaded(interstitialLoaded);
    }

    public bool isInterstitialReady() => interstitialLoaded;

    public void showInterstitial()
    {
        if (interstitialLoaded)
        {
            EngineLoop.Device("ad shown: interstitial");
            IronSourceEvents.InterstitialShown();
        }
        else IronSourceEvents.InterstitialShowFailed();
        interstitialLoaded = false;
    }

    /// <summary>
    /// This is always true, whereas the SDK reports true only while a rewarded video is loaded and
    /// ready.
    /// </summary>
    public bool isRewardedVideoAvailable() => true;

    public void showRewardedVideo()
    {
        EngineLoop.Device("ad shown: rewarded video");
        IronSourceEvents.RewardedVideoShown(new IronSourcePlacement("Reward", 1));
    }

    public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position)
    {
        IronSourceEvents.BannerLoaded();
    }

    public void displayBanner()
    {
        if (!bannerShown) EngineLoop.Device("banner shown");
        bannerShown = true;
    }

    public void hideBanner()
    {
        if (bannerShown) EngineLoop.Device("banner hidden");
        bannerShown = false;
    }
}

public class IronSourceConfig
{
    public static readonly IronSourceConfig Instance = new IronSourceConfig();

    public void setClientSideCallbacks(bool status) { }
}
