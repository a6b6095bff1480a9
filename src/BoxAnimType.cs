/// <summary>
/// Animation state names of a chest model; the names are passed to the animator as text.
/// </summary>
public enum BoxAnimType
{
    Ilde,
    Bron1,
    Opening,
    Open,
    Open2,
    Open3
}
