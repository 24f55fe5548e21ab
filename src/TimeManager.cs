/*
 * Keeps the Unix timestamp of the last coin bonus in ObscuredPrefs under "CoinBonusTick" and
 * reports the seconds elapsed since then. Init writes the current time when nothing is stored yet
 * and then loads it, so the first gap is near zero. StartTimeData resets the mark and saves it.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class TimeManager : MonoSingleton<TimeManager>
{
    int lastCoinBonus;
    private TimeSpan gapTimeSpan = new TimeSpan();

    public override void Init()
    {
        base.Init();

        CheckFirstTimeData();
        LoadTimeData();
    }

    public void StartTimeData(TimeType type)
    {
        Debug.Log("StartTimeData");

        switch (type)
        {
            case TimeType.CoinBonus:
                lastCoinBonus = GameUtils.ConvertToTimestamp(DateTime.UtcNow);
                break;
        }

        SaveTimeData(type);
    }

    public void CheckFirstTimeData()
    {
        if (!ObscuredPrefs.HasKey("CoinBonusTick"))
        {
            lastCoinBonus = GameUtils.ConvertToTimestamp(DateTime.UtcNow);
            SaveTimeData(TimeType.CoinBonus);
        }
    }

    private void SaveTimeData(TimeType type)
    {
        switch (type)
        {
            case TimeType.CoinBonus:
                ObscuredPrefs.SetInt("CoinBonusTick", lastCoinBonus);
                break;
        }
    }

    private void LoadTimeData()
    {
        lastCoinBonus = ObscuredPrefs.GetInt("CoinBonusTick", GameUtils.ConvertToTimestamp(DateTime.UtcNow));
    }

    public int GetGapTimeSec(TimeType type)
    {
        switch (type)
        {
            case TimeType.CoinBonus:
                // The stored timestamp is converted back to a UTC DateTime before subtracting.
                gapTimeSpan = DateTime.UtcNow - GameUtils.UnixTimeStampToDateTime(lastCoinBonus);
                break;
        }

        // Clamped at 0 so that a clock set backwards yields no negative gap.
        return Mathf.Max(0, (int) gapTimeSpan.TotalSeconds);
    }
}
