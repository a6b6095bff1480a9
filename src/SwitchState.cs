/// <summary>
/// State of a SwitchTrigger.
/// </summary>
public enum SwitchState
{
    OFF,
    ON
}
