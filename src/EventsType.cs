/// <summary>
/// ZEventManager id of the player's state (EventID.UPDATE_PLAYERTYPE).
/// </summary>
public enum EventsType
{
    BasicEvent = 3,
}
