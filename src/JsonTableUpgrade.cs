using System;

/// <summary>
/// Price of a level is A0 + level * (2 * B0 + (level - 1) * D) / 2; the increment is the value
/// gained per level.
/// </summary>
[Serializable]
public class JsonTableUpgrade
{
    public int ScaleUpgradeCostA0;
    public int ScaleUpgradeCostB0;
    public int ScaleUpgradeCostD;
    public float ScaleUpgradeIncrement;

    public int PowerUpgradeCostA0;
    public int PowerUpgradeCostB0;
    public int PowerUpgradeCostD;
    public float PowerUpgradeIncrement;

    public int CoinUpgradeCostA0;
    public int CoinUpgradeCostB0;
    public int CoinUpgradeCostD;
    public float CoinUpgradeIncrement;
}
