/// <summary>
/// Which main panel is showing: lobby, result or game.
/// </summary>
public enum PanelState
{
    Lobby, Result, Game
}
