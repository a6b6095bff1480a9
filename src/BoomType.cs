/// <summary>
/// State of a cannon: empty, loaded with the player, launching.
/// </summary>
public enum BoomType
{
    EMPTY_TYPE,
    FULL_TYPE,
    LAUNCH_TYPE
}
