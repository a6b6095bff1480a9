/// <summary>
/// Phase of a run.
/// </summary>
public enum GameType
{
    LOAD,
    STARUP,
    RESPAWN,
    ENDING,
    OVER
}
