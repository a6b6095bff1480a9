/// <summary>
/// Kind of map element.
/// </summary>
public enum ElementObjectType
{
    Cannon
}
