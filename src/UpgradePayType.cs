/// <summary>
/// How an upgrade is bought: none, coins, an ad, or AdDisconnected.
/// </summary>
public enum UpgradePayType
{
    None, Coin, Ad, AdDisconnected
}
