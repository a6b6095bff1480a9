/// <summary>
/// The kind of run being played (ZGameController.m_mathchType).
/// </summary>
public enum MatchType
{
    Normal,
    Level,
    Infinite,
    FastMatch,
    ladderscore
}
