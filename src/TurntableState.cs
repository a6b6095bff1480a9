/// <summary>
/// State of the wheel in TurntableViewModule.
/// </summary>
public enum TurntableState
{
    idle,
    turnning
}
