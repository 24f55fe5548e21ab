/// <summary>
/// The kinds of popup window that can be opened.
/// </summary>
public enum PopupType
{
    Reward, Gdpr, Rating, Info, GameReward, CrossPromotion, Credit
}
