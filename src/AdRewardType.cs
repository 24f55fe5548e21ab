/// <summary>
/// Ad placement kinds; TempBox.adPlacement holds one for reward events.
/// </summary>
public enum AdRewardType
{
    TimeDoubleCoin, GameDoubleCoin, Upgrade, GumShop
}
