/// <summary>
/// App stores a build can target, as set in GlobalSetting.storeMarket.
/// </summary>
public enum StoreMarket
{
    GooglePlay, AppStore, AmazonStore, OneStore
}
