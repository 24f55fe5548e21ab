/// <summary>
/// Timer kinds, of which the coin bonus is the only one.
/// </summary>
public enum TimeType
{
    CoinBonus
}
