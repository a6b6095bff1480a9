/// <summary>
/// Camera zoom states.
/// </summary>
public enum CameraSizeType
{
    START,
    ENLARGE_Player,
    NARROW_Player,
    ENLARGE,
    NARROW,
    OVER
}
