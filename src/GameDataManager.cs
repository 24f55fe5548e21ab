using System;
using UnityEngine;

/// <summary>
/// The play state shared by the scripts. LocalDataManager loads into and saves from the static
/// fields, so the arrays are allocated here at their final sizes.
/// </summary>
public class GameDataManager : MonoSingleton<GameDataManager>
{
    public static long coin;
    public static float highDistance;
    public static float distance;
    public static int earnedCoin;

    // One slot per bird kind, as many as UIManager.catchedBirdCounts.
    public static int[] checkBirdNoticed = new int[24];
    // Scale, Power and Coin bonus levels.
    public static int[] upgradeLevels = new int[3];
    public static int[] gumPossessArr = new int[6];
    public static int[] gumActiveArr = new int[6];
    public static int[] gumAdRemainCountArr = new int[6];
    public static int gumEquipIndex;

    public static int totalPlayCount;
    public static int boostTutorialShown;
    public static bool isSoundOn = true;
    public static int playCountAfterAd;
    public static int playCountAfterInterstitialAd;
    public static bool isAfterGameReward;
    public static int birdCountForBoost;
    // -1 means no upgrade is offered for an ad.
    public static int upgradeAdIndex = -1;

    public static int debugCatchedBirdCount;
    public static bool isAutoAiming;

    public bool IsFirstAppInstall;
    public bool IsFirstSession = true;

    const string sessionStartKey = "SessionStartDateTime";
    const string sessionEndKey = "SessionEndDateTime";

    public static string GetSessionStartDateTimeString()
    {
        return PlayerPrefs.GetString(sessionStartKey, string.Empty);
    }

    public static void SetSessionStartDateTimeString()
    {
        PlayerPrefs.SetString(sessionStartKey, DateTime.Now.ToString());
    }

    public static string GetSessionEndDateTimeString()
    {
        return PlayerPrefs.GetString(sessionEndKey, string.Empty);
    }

    public static void SetSessionEndDateTimeString()
    {
        PlayerPrefs.SetString(sessionEndKey, DateTime.Now.ToString());
    }
}
