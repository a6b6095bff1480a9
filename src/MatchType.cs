/// <summary>
/// The kind of run being played (ZGameController.m_mathchType). ladderscore is the endless run's
/// name where the map and the league markers read it (ZSceneController), Infinite where it is set.
/// </summary>
public enum MatchType
{
    Normal,
    Level,
    Infinite,
    FastMatch,
    ladderscore = Infinite
}
