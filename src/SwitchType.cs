/// <summary>
/// Kinds of SwitchTrigger: a Time switch counts down while away from its start state.
/// </summary>
public enum SwitchType
{
    Time
}
