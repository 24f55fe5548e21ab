/// <summary>
/// Two states an ad reward button can be shown in.
/// </summary>
public enum AdButtonStatus
{
    Available, Unavailable
}
