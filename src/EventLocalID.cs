/// <summary>
/// ZEventManager id: a role unlocked by a video (int role id).
/// </summary>
public enum EventLocalID
{
    UNLOCK_ROLE_VIDEO = 18,
}
