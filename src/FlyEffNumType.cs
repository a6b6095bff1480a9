/// <summary>
/// Amount style of a flying reward effect.
/// </summary>
public enum FlyEffNumType
{
    Normal
}
