/// <summary>
/// What a flying reward effect shows.
/// </summary>
public enum FlyEffType
{
    Star,
    Diamon
}
