/*
 * Wraps the IronSource SDK in a singleton that survives scene loads and turns ad results into game
 * rewards. Start sets up the SDK, subscribes to its IronSourceEvents and preloads an interstitial,
 * plus a bottom banner when the data header enables banners. For a rewarded show, the reward type
 * and an optional callback are cached in fields. The SDK's rewarded, closed or failed callbacks
 * then pass through HandleShowResult, which clears the showing flags and, only for Rewarded, runs
 * the callback and the matching OnReward method. Interstitials follow a separate path:
 * CheckAndShowInterstitialAd gates them on a play counter, and the closed handler reports
 * analytics and loads the next one.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class AdManager : MonoSingleton<AdManager> 
{
    public static string appKey =  "YOUR_IRONSOURCE_APP_KEY";

    /// <summary>
    /// Callback passed to ShowRewardAVIAd. RewardedDone runs it before granting the reward, so it
    /// fires only when the SDK reports a reward, not when the ad is closed early or fails.
    /// </summary>
    private Action eventAdClose;
    /// <summary>
    /// Set by ShowInterstitialAd. It is cleared by the interstitial closed and show-failed
    /// handlers, and also by HandleShowResult for any rewarded-video result.
    /// </summary>
    public static bool isInterstitialAdShowing = false;
    /// <summary>
    /// Holds the reward type between ShowRewardAVIAd and the later SDK callback; RewardedDone reads
    /// it to pick the reward. It is static, so a second show before the first result replaces it.
    /// </summary>
    static AdRewardType currentAdRewardType = AdRewardType.GameDoubleCoin;      

    /// <summary>
    /// Set on application quit so that OnDestroy skips unsubscribing while the app shuts down.
    /// </summary>
    private bool isQuit = false;

    
    /// <summary>
    /// True from ShowRewardAVIAd until HandleShowResult receives a rewarded, closed or failed
    /// result.
    /// </summary>
    public static bool isRewardAdShowing = false;

    /// <summary>
    /// Read by OnRewardUpgrade when the reward arrives, so callers must set it before showing an
    /// Upgrade reward ad.
    /// </summary>
    public static int tempZeroBasedUpgradeIndex;

    #region MonoSingleton

    /// <summary>
    /// DontDestroyOnLoad keeps this object and its SDK event subscriptions alive across scene
    /// changes.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    #endregion
	
    /// <summary>
    /// Client-side callbacks are switched on before init, and the device unique identifier becomes
    /// the IronSource user id. Handlers are attached before loadInterstitial and loadBanner, so the
    /// ready and loaded results of those first loads reach this object.
    /// </summary>
    void Start ()                                                 
	{
        IronSource.Agent.reportAppStarted();

        IronSourceConfig.Instance.setClientSideCallbacks(true);

        string advertisingId = IronSource.Agent.getAdvertiserId();
        Debug.Log("IronSource.Agent.getAdvertiserId : " + advertisingId);
        
        IronSource.Agent.validateIntegration();
        
        IronSource.Agent.setUserId(SystemInfo.deviceUniqueIdentifier);
        IronSource.Agent.init(appKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.BANNER);

        //Add Rewarded Video Events
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
        
        // Add Interstitial Events
        IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
        IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;

        IronSource.Agent.loadInterstitial();

        // Banner handlers are attached only when EnableBanner is 1, and OnDestroy checks the same
        // flag to detach them, so the header value must be loaded before Start runs.
        if (DataManager.Instance.DBDatas.header.EnableBanner == 1)
        {
            // Add Banner Events
            IronSourceEvents.onBannerAdLoadedEvent += BannerAdLoadedEvent;
            IronSourceEvents.onBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;
            IronSourceEvents.onBannerAdClickedEvent += BannerAdClickedEvent;
            IronSourceEvents.onBannerAdScreenPresentedEvent += BannerAdScreenPresentedEvent;
            IronSourceEvents.onBannerAdScreenDismissedEvent += BannerAdScreenDismissedEvent;
            IronSourceEvents.onBannerAdLeftApplicationEvent += BannerAdLeftApplicationEvent;

            IronSource.Agent.loadBanner(IronSourceBannerSize.SMART_BANNER, IronSourceBannerPosition.BOTTOM);
        }
    }

    void OnApplicationQuit()
    {
        isQuit = true;
    }

    /// <summary>
    /// Outside shutdown, this removes each handler added in Start. The static IronSourceEvents
    /// would otherwise keep delegates bound to the destroyed instance.
    /// </summary>
    void OnDestroy()
    {
        if (isQuit)
            return;

            //Unregister to Rewarded Video events
            IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
            IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
            IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= RewardedVideoAvailabilityChangedEvent;
            IronSourceEvents.onRewardedVideoAdStartedEvent -= RewardedVideoAdStartedEvent;
            IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;
        
            // Unregister to Interstitial events
            IronSourceEvents.onInterstitialAdReadyEvent -= InterstitialAdReadyEvent;
            IronSourceEvents.onInterstitialAdLoadFailedEvent -= InterstitialAdLoadFailedEvent;
            IronSourceEvents.onInterstitialAdShowSucceededEvent -= InterstitialAdShowSucceededEvent;
            IronSourceEvents.onInterstitialAdShowFailedEvent -= InterstitialAdShowFailedEvent;
            IronSourceEvents.onInterstitialAdClickedEvent -= InterstitialAdClickedEvent;
            IronSourceEvents.onInterstitialAdOpenedEvent -= InterstitialAdOpenedEvent;
            IronSourceEvents.onInterstitialAdClosedEvent -= InterstitialAdClosedEvent;

            if (DataManager.Instance.DBDatas.header.EnableBanner == 1)
            {
                // Unregister to Banner events
                IronSourceEvents.onBannerAdLoadedEvent -= BannerAdLoadedEvent;
                IronSourceEvents.onBannerAdLoadFailedEvent -= BannerAdLoadFailedEvent;
                IronSourceEvents.onBannerAdClickedEvent -= BannerAdClickedEvent;
                IronSourceEvents.onBannerAdScreenPresentedEvent -= BannerAdScreenPresentedEvent;
                IronSourceEvents.onBannerAdScreenDismissedEvent -= BannerAdScreenDismissedEvent;
                IronSourceEvents.onBannerAdLeftApplicationEvent -= BannerAdLeftApplicationEvent;
            }
    }
    
    /// <summary>
    /// Passes pause and resume to the SDK, which its lifecycle handling needs.
    /// </summary>
    void OnApplicationPause(bool isPaused) 
    {                
        IronSource.Agent.onApplicationPause(isPaused);
    }


    #region Banner

    /// <summary>
    /// Does nothing when the header has EnableBanner 0; otherwise displays the banner loaded in
    /// Start.
    /// </summary>
    public void ShowBanner()
    {
        if(DataManager.Instance.DBDatas.header.EnableBanner == 0)
            return;

        IronSource.Agent.displayBanner();
    }
	
    public void HideBanner() 
	{
        if(DataManager.Instance.DBDatas.header.EnableBanner == 0)
            return;

        IronSource.Agent.hideBanner();
    }

    #endregion

    #region Full AD

    /// <summary>
    /// Returns false when the header has EnableRewardAd 0, whatever the SDK reports; otherwise it
    /// returns whether the SDK has a rewarded video ready.
    /// </summary>
    public bool IsEnableFullAVIAd()
    {
        if(DataManager.Instance.DBDatas.header.EnableRewardAd == 0)
            return false;

        return IronSource.Agent.isRewardedVideoAvailable();
    }

	/// <summary>
	/// The flag is set before the SDK call, and readiness is only logged, not checked.
	/// CheckAndShowInterstitialAd is the caller that checks readiness first.
	/// </summary>
	public void ShowInterstitialAd()
	{
        isInterstitialAdShowing = true;
        Debug.Log(">>>> ShowInterstitialAd / IronSource.Agent.isInterstitialReady() / " + IronSource.Agent.isInterstitialReady());
        IronSource.Agent.showInterstitial();
	}

    /// <summary>
    /// When the ad is disabled or unavailable, this returns without calling closeHandler, so the
    /// caller gets no signal at all. Otherwise the type and handler are cached for the SDK
    /// callbacks that arrive later.
    /// </summary>
    public void ShowRewardAVIAd(AdRewardType adRewardType, Action closeHandler = null)
    {
        if (!IsEnableFullAVIAd())
            return;
        
        // Stores the placement on AppEventManager's shared temp box so that later analytics events
        // can report it.
        AppEventManager.m_TempBox.adPlacement = adRewardType;

        // Caching and Sending
        currentAdRewardType = adRewardType;
        eventAdClose = closeHandler;

        isRewardAdShowing = true;
        IronSource.Agent.showRewardedVideo();
    }

    #endregion

    #region FULL AD

    /// <summary>
    /// Both flags are cleared for every result. Only Rewarded grants anything, so a close without a
    /// reward or a failure gives the player nothing.
    /// </summary>
    private void HandleShowResult(AdNetworkState result)
    {
        isRewardAdShowing = false;
        isInterstitialAdShowing = false;

		switch (result)
		{
			case AdNetworkState.Rewarded:
				Debug.Log("The ad was successfully shown.");
				RewardedDone();
				break;
			case AdNetworkState.Closed:
				break;
			case AdNetworkState.Failed:
				Debug.Log("The ad failed to be shown.");
				break;
		}
    }

    /// <summary>
    /// Runs the cached callback first, then the reward for the cached type; for example, Upgrade
    /// leads to OnRewardUpgrade. GumShop grants nothing here beyond the callback.
    /// </summary>
    private void RewardedDone()
    {
        Debug.Log("RewardedDone");

        if (eventAdClose != null)
            eventAdClose();        

        switch (currentAdRewardType)
        {
            case AdRewardType.TimeDoubleCoin:
                OnRewardDoubleCoin();
                break;

            case AdRewardType.GameDoubleCoin:
                OnRewardGameDoubleCoin();
                break;

            case AdRewardType.Upgrade:
                OnRewardUpgrade();
                break;

            case AdRewardType.GumShop:
                break;
        }        
    }

     #region AD EVENT HANDLER METHOD

    /************* RewardedVideo AFD API *************/
    void RewardedVideoAvailabilityChangedEvent(bool canShowAd)
    {
        Debug.Log("I got RewardedVideoAvailabilityChangedEvent, value = " + canShowAd);
    }
    //Invoked when the user completed the video and should be rewarded. 
    //If using server-to-server callbacks you may ignore this events and wait for the ServerSideCallback or rewardedVideoOnAdClosed events.
    void RewardedVideoAdRewardedEvent(IronSourcePlacement ssp)
    {
        // Sends the watch-completed analytics event and stores a persistent flag that the player
        // has watched a reward ad, then grants the reward.
        MonoSingleton<AppEventManager>.Instance.SendAppEventAdRewardWatchingCompleted();
        ObscuredPrefs.SetBool("DID_PLAYER_EVER_WATCH_REWARD_AD", true);

        Debug.Log("I got RewardedVideoAdRewardedEvent, amount = " + ssp.getRewardAmount() + " name = " + ssp.getRewardName());
        HandleShowResult(AdNetworkState.Rewarded);
    }

    //Invoked when the video overlay is dismissed.
    void RewardedVideoAdClosedEvent()
    {
        Debug.Log("I got RewardedVideoAdClosedEvent");
        HandleShowResult(AdNetworkState.Closed);
    }
	
    //Invoked when the video ad starts playing. Invoked once even when the ad repeats playback.
    void RewardedVideoAdStartedEvent()
    {
        Debug.Log("I got RewardedVideoAdStartedEvent");
    }
	
    //Invoked when the video ad fails to show.
    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        Debug.Log("I got RewardedVideoAdShowFailedEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
        // A show failure goes through HandleShowResult, which clears the showing flags and grants
        // no reward.
        HandleShowResult(AdNetworkState.Failed);
    }

    //Invoked when the video ad was opened.
    void RewardedVideoAdOpenedEvent()
    {
        Debug.Log("I got RewardedVideoAdOpenedEvent");
    }  

    void InterstitialAdLoadFailedEvent(IronSourceError error)
    {
        Debug.Log("InterstitialAdLoadFailedEvent / " + error);
    }

    void InterstitialAdShowSucceededEvent()
    {
        Debug.Log("InterstitialAdShowSucceededEvent");
    }

    void InterstitialAdShowFailedEvent(IronSourceError error)
    {
        Debug.Log("InterstitialAdShowFailedEvent / " + error);
        // Clears the flag so the interstitial no longer counts as showing after a failed show.
        isInterstitialAdShowing = false;
    }

    void InterstitialAdClickedEvent()
    {
        Debug.Log("InterstitialAdClickedEvent");
    }

    void InterstitialAdOpenedEvent()
    {
        Debug.Log("InterstitialAdOpenedEvent");
    }

    /// <summary>
    /// Counts the interstitial for the initial launch funnel, sends funnel step 8 and the
    /// completion event, then starts loading the next interstitial so a later
    /// CheckAndShowInterstitialAd can find one ready.
    /// </summary>
    void InterstitialAdClosedEvent()
    {
        Debug.Log("InterstitialAdClosedEvent");
        isInterstitialAdShowing = false;

        AppEventManager.m_TempBox.interstitialShowCountForInitialFunnel++; 
        MonoSingleton<AppEventManager>.Instance.SendAppEventInitialLaunchFunnel(8, AppEventManager.InitialLaunchFunnelParameter.Null, 0);


        MonoSingleton<AppEventManager>.Instance.SendAppEventInterstitialWatchingCompleted();

        IronSource.Agent.loadInterstitial();
    }

    void InterstitialAdReadyEvent()
    {
        Debug.Log("InterstitialAdReadyEvent");
    }

    #endregion

    #region Banner Event Handlers

    void BannerAdLoadedEvent()
    {
        Debug.Log("BannerAdLoadedEvent");
        // Shows the banner as soon as it loads, through the same EnableBanner check that
        // ShowBanner uses.
        ShowBanner();
    }

    void BannerAdLoadFailedEvent(IronSourceError error)
    {
        Debug.Log("BannerAdLoadFailedEvent / " + error);
    }

    void BannerAdClickedEvent()
    {
    }

    void BannerAdScreenPresentedEvent()
    {
    }

    void BannerAdScreenDismissedEvent()
    {
    }

    void BannerAdLeftApplicationEvent()
    {
    }

    #endregion

    #endregion

    #region Show GAME AD Method

    public void CheckAndShowInterstitialAd()
    {
        // EnableInterstitial 0 in the header turns off every automatic interstitial.
        if(DataManager.Instance.DBDatas.header.EnableInterstitial == 0)
            return ;   

        // Shows an interstitial only after at least 5 plays, and never right after a game reward
        // was taken; the counter is reset before the ad is shown. With none ready, a new load
        // starts and the counter stays, so a later play shows it.
        if( GameDataManager.playCountAfterInterstitialAd >= 5 && GameDataManager.isAfterGameReward == false)
        {
            if (!IronSource.Agent.isInterstitialReady())
            {
                IronSource.Agent.loadInterstitial();
                return;
            }

            // For example, when the count is 7 and an ad is ready, the count becomes 0 here and a
            // new run of 5 plays starts.
            GameDataManager.playCountAfterInterstitialAd = 0;

            // Send Event
            MonoSingleton<AppEventManager>.Instance.SendAppEventInterstitialWatchingStarted();

            // Show Ad
            ShowInterstitialAd();  
        }
    }
    
    #endregion

    #region Reward Ad 

    /// <summary>
    /// Resets the play counter and sets isAfterGameReward, so CheckAndShowInterstitialAd skips the
    /// next interstitial. The coin effect and the game-ended event both use twice the popup reward;
    /// for example, rewardCoin 40 gives 80. It then sends funnel step 5.
    /// </summary>
    public void OnRewardGameDoubleCoin()
    {
        GameDataManager.playCountAfterAd = 0;
        GameDataManager.isAfterGameReward = true;

        MonoSingleton<EffectManager>.Instance.SpawnAllCoinEffs(PopupGameReward.rewardCoin * 2, true);

        //Send Event
        MonoSingleton<AppEventManager>.Instance.SendAppEventGameEnded(PopupGameReward.rewardCoin * 2, true);


        // Send Funnel
        MonoSingleton<AppEventManager>.Instance.SendAppEventInitialLaunchFunnel(5, AppEventManager.InitialLaunchFunnelParameter.Null, 0);
    }

    /// <summary>
    /// Grants twice PopupReward.rewardCoin through the coin effect, then starts the CoinBonus timer
    /// in TimeManager.
    /// </summary>
    public void OnRewardDoubleCoin()
    {
        GameDataManager.playCountAfterAd = 0;

        MonoSingleton<EffectManager>.Instance.SpawnAllCoinEffs(PopupReward.rewardCoin * 2, true);
        
        MonoSingleton<TimeManager>.Instance.StartTimeData(TimeType.CoinBonus);
    }

    /// <summary>
    /// Sets upgradeAdIndex to -1 and applies the upgrade at tempZeroBasedUpgradeIndex. It then
    /// refreshes the upgrade buttons so they show the new level.
    /// </summary>
    public void OnRewardUpgrade()
    {
        GameDataManager.upgradeAdIndex = -1;
        GameDataManager.playCountAfterAd = 0;

        SpecDataManager.UpgradeThroughAd(tempZeroBasedUpgradeIndex);

        MonoSingleton<UIManager>.Instance.RefreshUpgradeButtons();
    }

    #endregion
}
