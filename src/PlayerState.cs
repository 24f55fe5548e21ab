/// <summary>
/// Player phases, running from the lobby through chewing and aiming to flight and destruction.
/// </summary>
public enum PlayerState
{
    Lobby, BeforeGum, ChewingGum, Aiming, FireSlow, Fly, Destroy
}
