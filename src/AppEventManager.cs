/*
 * Each public method names one analytics event and passes its values to Send as alternating name
 * and value arguments. Send turns them into a string dictionary, logs the event name and hands
 * both to AppsFlyer.trackRichEvent. Values that describe a session or round are read from the
 * static m_TempBox, so other code must write them there before the matching send;
 * SendAppEventGameStarted resets only isHighScore. Funnel steps are recorded as PlayerPrefs keys
 * made from InitialFunnelStep plus the step number.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends the analytics events through AppsFlyer. The launch funnel is sent only for the first
/// install, each step once; sent steps are remembered in PlayerPrefs.
/// </summary>
public class AppEventManager : MonoSingleton<AppEventManager>
{
    /// <summary>
    /// Enum values are sent through ToString, so their member names are the texts that arrive as
    /// event values; renaming a member changes what is sent.
    /// </summary>
    public enum SessionStartedAs { First_Launch, Relaunched, Resumed }
    public enum InitialLaunchFunnelParameter { Null, Upgrade }
    // Funnel steps of their own beside the numbered steps 0-3, 5 and 7-10.
    public enum InitialLaunchFunnelEvent { Result_Press_Yes = 4, Result_Press_NO = 6 }
    public enum PowerRange { Low, Medium, High, Full }
    public enum AngleRange { Lower, Middle, Upper }
    public enum CostType { Coin, AD }

    /// <summary>
    /// Values written during a session and a round, sent with the events that describe them.
    /// </summary>
    public class TempBox
    {
        public int sessionGamePlayCount;
        public int countBoostUsed;
        public PowerRange powerRange;
        public AngleRange angleRange;
        public bool isAutoRelease;
        public bool isHighScore;
        public AdRewardType adPlacement;
        public int interstitialShowCountForInitialFunnel;
    }

    /// <summary>
    /// One static instance shared by every caller; it is not saved, so its values start fresh with
    /// each run.
    /// </summary>
    public static TempBox m_TempBox = new TempBox();

    /// <summary>
    /// The step number is appended to form the key, for example step 3 gives "InitialFunnelStep3".
    /// </summary>
    const string funnelStepKey = "InitialFunnelStep";

    public void SendAppEventPlayerSessionStart(int hours, SessionStartedAs startedAs)
    {
        Send("session_start", "hours_away", hours, "started_as", startedAs);
    }

    public void SendAppEventInitialLaunchFunnel(int step, InitialLaunchFunnelParameter parameter, int value)
    {
        // Nothing is stored or sent unless this is the first install and the step has not been
        // recorded yet.
        if (MonoSingleton<GameDataManager>.Instance.IsFirstAppInstall == false || CheckContainInitialFunnelStep(step))
            return;

        // The step is marked before sending, so a second call with the same step sends nothing.
        PlayerPrefs.SetInt(funnelStepKey + step, 1);
        Send("initial_launch_funnel", "step", step, "parameter", parameter, "value", value);
    }

    public bool CheckContainInitialFunnelStep(int step)
    {
        // A key that was never written reads as 0, so an unsent step returns false.
        return PlayerPrefs.GetInt(funnelStepKey + step, 0) == 1;
    }

    public void SendAppEventGameStarted()
    {
        // The flag is cleared at each round start so that game_ended reports only a high score
        // reached in that round.
        m_TempBox.isHighScore = false;
        Send("game_started", "session_play_count", m_TempBox.sessionGamePlayCount, "total_play_count", GameDataManager.totalPlayCount);
    }

    public void SendAppEventGameEnded(int coin, bool isAd)
    {
        // All round values come from m_TempBox as they stand when this is called.
        Send("game_ended", "coin", coin, "is_ad", isAd, "power_range", m_TempBox.powerRange, "angle_range", m_TempBox.angleRange,
            "auto_release", m_TempBox.isAutoRelease, "high_score", m_TempBox.isHighScore, "boost_used", m_TempBox.countBoostUsed,
            "session_play_count", m_TempBox.sessionGamePlayCount);
    }

    public void SendAppEventBoosterUsed(int step)
    {
        Send("booster_used", "step", step, "count", m_TempBox.countBoostUsed);
    }

    public void SendAppEventUpgradeCompleted(int upgradeIndex, CostType costType)
    {
        Send("upgrade_completed", "upgrade", upgradeIndex, "cost_type", costType);
    }

    public void SendAppEventGumChanged(int from, int to)
    {
        Send("gum_changed", "from", from, "to", to);
    }

    public void SendAppEventAdRewardWatchingCompleted()
    {
        Send("ad_reward_watching_completed", "placement", m_TempBox.adPlacement);
    }

    public void SendAppEventInterstitialWatchingStarted()
    {
        Send("interstitial_watching_started", "count", m_TempBox.interstitialShowCountForInitialFunnel);
    }

    public void SendAppEventInterstitialWatchingCompleted()
    {
        Send("interstitial_watching_completed", "count", m_TempBox.interstitialShowCountForInitialFunnel);
    }

    // Takes the event values as name, value pairs.
    void Send(string eventName, params object[] pairs)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        // Arguments are read two at a time as name, value. An odd count makes pairs[i + 1] throw
        // IndexOutOfRangeException, and a null value throws on ToString. A repeated name keeps its
        // last value.
        for (int i = 0; i < pairs.Length; i += 2)
        {
            // Values become text through ToString: enums by member name, bools as True or False,
            // and numbers in the current culture.
            values[(string)pairs[i]] = pairs[i + 1].ToString();
        }

        Debug.Log("AppEvent / " + eventName);
        // The event name is logged before the send, so it appears in the log even if
        // trackRichEvent fails.
        AppsFlyer.trackRichEvent(eventName, values);
    }
}
