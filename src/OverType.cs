/// <summary>
/// How the player crashed (EventID.PLAYER_CRASH). A wall also sends CRASH_OVER on the player-state
/// event (EventsType.BasicEvent), which reads it as a PlayerType: it carries DEATH's number.
/// </summary>
public enum OverType
{
    CRASH_OVER = PlayerType.DEATH,
    DELAY_OVER
}
