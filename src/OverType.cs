/// <summary>
/// How a run ended when the player crashed (sent with EventID.PLAYER_CRASH).
/// </summary>
public enum OverType
{
    CRASH_OVER,
    DELAY_OVER
}
