/*
 * Derives economy numbers from table data held by DataManager and from the player's upgrade levels
 * in GameDataManager: gum prices and names, upgrade costs, upgrade effects, idle coin rewards and
 * per-object coin rewards. The three upgrade slots are addressed by index (0 scale, 1 power, 2
 * coin), and each has a cost formula and an effect formula keyed on the current level. Coin
 * amounts are multiplied by ConstantCoinScalingFactor and truncated to int. Upgrade spends coins
 * and raises a level, which changes what the price and value getters return afterwards.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class SpecDataManager : MonoBehaviour
{
    public static int getGumPrice(int index)
    {
        // The index is zero-based while the gum table is keyed from 1; a missing entry falls back
        // to 100 before scaling, so a factor of 1.5 gives 150.
        int price = 100;

        if (MonoSingleton<DataManager>.Instance.DBDatas.dicGums.ContainsKey(index + 1))
        {
            price = MonoSingleton<DataManager>.Instance.DBDatas.dicGums[index + 1].Price;
        }

        return (int) (price * MonoSingleton<DataManager>.Instance.DBDatas.header.ConstantCoinScalingFactor);
    }

    public static string GetGumName(int index)
    {
        string name = "No Name";

        if (MonoSingleton<DataManager>.Instance.DBDatas.dicGums.ContainsKey(index + 1))
        {
            name = MonoSingleton<DataManager>.Instance.DBDatas.dicGums[index + 1].Name;
        }

        return name;
    }

    public static void Upgrade(int upgradeIndex)
    {
        // App events fire before the coin change, and the funnel step is fixed at 7.
        MonoSingleton<AppEventManager>.Instance.SendAppEventInitialLaunchFunnel(7,
            AppEventManager.InitialLaunchFunnelParameter.Upgrade, upgradeIndex);
        MonoSingleton<AppEventManager>.Instance.SendAppEventUpgradeCompleted(upgradeIndex,
            AppEventManager.CostType.Coin);
        // The price is taken at the level before the increment below. No balance check happens
        // here; CheckCoinBalance compares against the same price.
        GameDataManager.coin -= GetUpgradePriceLogic(upgradeIndex, GameDataManager.upgradeLevels[upgradeIndex]);
        GameDataManager.upgradeLevels[upgradeIndex]++;
    }

    public static void UpgradeThroughAd(int upgradeIndex)
    {
        MonoSingleton<AppEventManager>.Instance.SendAppEventUpgradeCompleted(upgradeIndex, AppEventManager.CostType.AD);
        // Raises the level without spending any coins.
        GameDataManager.upgradeLevels[upgradeIndex]++;
    }

    public static bool CheckCoinBalance(int upgradeIndex)
    {
        if (GameDataManager.coin >= GetUpgradePriceLogic(upgradeIndex, GameDataManager.upgradeLevels[upgradeIndex]))
        {
            return true;
        }

        return false;
    }


    public static int GetUpgradePrice(int upgradeIndex)
    {
        return GetUpgradePriceLogic(upgradeIndex, GameDataManager.upgradeLevels[upgradeIndex]);
    }

    private static int GetUpgradePriceLogic(int upgradeIndex, int level)
    {
        int ret = 0;
        int a0 = 10;
        int b0 = 10;
        int d = 5;

        switch (upgradeIndex)
        {
            case 0:
                a0 = MonoSingleton<DataManager>.Instance.DBDatas.upgrade.ScaleUpgradeCostA0;
                b0 = MonoSingleton<DataManager>.Instance.DBDatas.upgrade.ScaleUpgradeCostB0;
                d = MonoSingleton<DataManager>.Instance.DBDatas.upgrade.ScaleUpgradeCostD;
                // Adds a0 to the sum of an arithmetic series of level terms that starts at b0 and
                // steps by d, using integer division: a0=10, b0=10, d=5, level 3 gives 10 +
                // 3*(20+10)/2 = 55.
                ret = a0 + (level * (2 * b0 + (level - 1) * d)) / 2;
                break;
            case 1:
                a0 = MonoSingleton<DataManager>.Instance.DBDatas.upgrade.PowerUpgradeCostA0;
                b0 = MonoSingleton<DataManager>.Instance.DBDatas.upgrade.PowerUpgradeCostB0;
                d = MonoSingleton<DataManager>.Instance.DBDatas.upgrade.PowerUpgradeCostD;
                ret = a0 + (level * (2 * b0 + (level - 1) * d)) / 2;
                break;
            case 2:
                a0 = MonoSingleton<DataManager>.Instance.DBDatas.upgrade.CoinUpgradeCostA0;
                b0 = MonoSingleton<DataManager>.Instance.DBDatas.upgrade.CoinUpgradeCostB0;
                d = MonoSingleton<DataManager>.Instance.DBDatas.upgrade.CoinUpgradeCostD;
                ret = a0 + (level * (2 * b0 + (level - 1) * d)) / 2;
                break;
        }

        // An index outside 0 to 2 leaves ret at 0, so the price is 0.
        return (int) (ret * MonoSingleton<DataManager>.Instance.DBDatas.header.ConstantCoinScalingFactor);
    }

    public static float GetCoinAddRatio()
    {
        return GetUpgradeValue(2);
    }

    public static float GetBoostAddFactor()
    {
        return GetUpgradeValue(0);
    }

    public static float GetMaxPower()
    {
        return GetUpgradeValue(1);
    }

    public static float GetMinPower()
    {
        // Minimum power is a fixed fraction of the upgraded maximum.
        return GetMaxPower() * MonoSingleton<DataManager>.Instance.DBDatas.header.ConstantMinSpitPowerRatio;
    }

    public static int GetRewardCoin()
    {
        int gap = MonoSingleton<TimeManager>.Instance.GetGapTimeSec(TimeType.CoinBonus);

        // Absences shorter than MinTimeCoinEarnAway count as zero, and longer ones are capped at
        // MaxTimeCoinEarnAway.
        if (gap < MonoSingleton<DataManager>.Instance.DBDatas.header.MinTimeCoinEarnAway)
        {
            gap = 0;
        }
        else if (gap > MonoSingleton<DataManager>.Instance.DBDatas.header.MaxTimeCoinEarnAway)
        {
            gap = MonoSingleton<DataManager>.Instance.DBDatas.header.MaxTimeCoinEarnAway;
        }

        // A flat 10 coins is always paid. For example, a gap of 100 s at 0.5 coins per second,
        // with coin ratio 1 and scale 1, gives 10 + 50 = 60.
        return 10 +
               (int) (gap * MonoSingleton<DataManager>.Instance.DBDatas.header.InitialCoinPerSecondAway *
                      GetUpgradeValue(2) *
                      MonoSingleton<DataManager>.Instance.DBDatas.header.ConstantCoinScalingFactor);
    }

    public static float GetUpgradeValue(int upgradeIndex)
    {
        return GetUpgradeValueLogic(upgradeIndex, GameDataManager.upgradeLevels[upgradeIndex]);
    }

    private static float GetUpgradeValueLogic(int upgradeIndex, int level)
    {
        float ret = 0;

        switch (upgradeIndex)
        {
            case 0:
                float defaultValue = 1.0f;
                // The scale value shrinks linearly from 1.0 at level 1 and is floored at 0.1; an
                // increment of 0.1 at level 4 gives 0.7.
                ret = Mathf.Max(0.1f,
                    defaultValue - MonoSingleton<DataManager>.Instance.DBDatas.upgrade.ScaleUpgradeIncrement *
                    (level - 1));
                break;
            case 1:
                float power = MonoSingleton<DataManager>.Instance.DBDatas.header.InitialSpitPower;
                // Power grows by a fraction of the base for each level above 1, so level 1 returns
                // InitialSpitPower unchanged.
                ret = power + power * MonoSingleton<DataManager>.Instance.DBDatas.upgrade.PowerUpgradeIncrement *
                    (level - 1);
                break;
            case 2:
                float defaultCoin = 1.0f;
                ret = defaultCoin +
                      defaultCoin * MonoSingleton<DataManager>.Instance.DBDatas.upgrade.CoinUpgradeIncrement *
                      (level - 1);
                break;
        }

        // Unknown indices return 0.
        return ret;
    }

    public static int GetBirdEarnCoin(int zeroBasedBirdIndex, int count)
    {
        int basicCoin = 0;

        if (MonoSingleton<DataManager>.Instance.DBDatas.dicObjects.ContainsKey(zeroBasedBirdIndex + 1))
        {
            // Objects are also keyed from 1; a missing entry earns 0 coins whatever the count.
            basicCoin = MonoSingleton<DataManager>.Instance.DBDatas.dicObjects[zeroBasedBirdIndex + 1].CoinBonus;
        }

        return (int) (basicCoin * count * MonoSingleton<DataManager>.Instance.DBDatas.header.ConstantCoinScalingFactor);
    }
}
