/// <summary>
/// Holds the store this build targets, Google Play unless changed.
/// </summary>
public class GlobalSetting
{
    public static StoreMarket storeMarket = StoreMarket.GooglePlay;
}
