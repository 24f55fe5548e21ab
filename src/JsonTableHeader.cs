/*
 * A serializable set of global tuning values: ad switches stored as ints, spit power and air
 * physics, coin scaling and per-distance rates, the feet-per-unit conversion, and the time limits
 * and rate for coins earned while away.
 */
using System;

[Serializable]
public class JsonTableHeader
{
    public int DataVersion;

    public int EnableBanner;
    public int EnableRewardAd;
    public int EnableInterstitial;
    public int EnableGdprNotice;

    public float InitialSpitPower;
    public float ConstantMinSpitPowerRatio;
    public float GravityScale;
    public float MinAirResistancePoint;
    public float AirResistanceFactor;

    public float ConstantCoinScalingFactor;
    public float ConstantCoinPerDistance;
    public int ConstantFeetPerUnity;
    public int ConstantGridCountNoObject;

    public int MinTimeCoinEarnAway;
    public int MaxTimeCoinEarnAway;
    public float InitialCoinPerSecondAway;
}
