/// <summary>
/// How a gum skin is paid for: either coins or an ad.
/// </summary>
public enum GumItemPayType
{
    Coin, Ad
}
