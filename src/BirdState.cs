/// <summary>
/// A bird's behaviour state: either idle or moving.
/// </summary>
public enum BirdState
{
    Idle, Move
}
