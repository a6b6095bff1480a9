/// <summary>
/// ZEventManager id of the star total (EventID.GAME_STAR_COUNT).
/// </summary>
public enum ZEventId
{
    UpdatePlayerScoreEvent = 21,
}
