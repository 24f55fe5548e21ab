// Stand-in for the ironSource ads SDK's events (SDK not in the repo): raised on the engine's loop by the IronSource stand-in.
using System;
using UnityEngine;

public static class IronSourceEvents
{
    public static event Action onRewardedVideoAdOpenedEvent, onRewardedVideoAdClosedEvent, onRewardedVideoAdStartedEvent;
    /// <summary>
    /// This stub never raises this event or onRewardedVideoAdStartedEvent; the SDK raises them when
    /// availability changes and when a video starts.
    /// </summary>
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

    public static event Action onInterstitialAdReadyEvent, onInterstitialAdShowSucceededEvent, onInterstitialAdClickedEvent,
        onInterstitialAdOpenedEvent, onInterstitialAdClosedEvent;
    public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent, onInterstitialAdShowFailedEvent;

    public static event Action onBannerAdLoadedEvent, onBannerAdClickedEvent, onBannerAdScreenPresentedEvent,
        onBannerAdScreenDismissedEvent, onBannerAdLeftApplicationEvent;
    public static event Action<IronSourceError> onBannerAdLoadFailedEvent;

    /// <summary>
    /// This stub always raises opened, rewarded and closed in that order, whereas with the SDK the
    /// rewarded event may arrive after closed.
    /// </summary>
    internal static void RewardedVideoShown(IronSourcePlacement placement)
    {
        EngineLoop.Post(() => onRewardedVideoAdOpenedEvent?.Invoke());
        EngineLoop.Post(() => onRewardedVideoAdRewardedEvent?.Invoke(placement));
        EngineLoop.Post(() => onRewardedVideoAdClosedEvent?.Invoke());
    }

    internal static void InterstitialLoaded(bool loaded) => EngineLoop.Post(() =>
    {
        if (loaded) onInterstitialAdReadyEvent?.Invoke();
        else onInterstitialAdLoadFailedEvent?.Invoke(new IronSourceError(520, "No internet connection"));
    });

    internal static void InterstitialShowFailed() =>
        EngineLoop.Post(() => onInterstitialAdShowFailedEvent?.Invoke(new IronSourceError(509, "No ads to show")));

    internal static void InterstitialShown()
    {
        EngineLoop.Post(() => onInterstitialAdOpenedEvent?.Invoke());
        EngineLoop.Post(() => onInterstitialAdShowSucceededEvent?.Invoke());
        EngineLoop.Post(() => onInterstitialAdClosedEvent?.Invoke());
    }

    internal static void BannerLoaded() => EngineLoop.Post(() => onBannerAdLoadedEvent?.Invoke());
}
