/// <summary>
/// Cannon kind written to map data as an int (ZSBoomAbstract.GetSubType).
/// </summary>
public enum CannonDataType
{
    Fixed = 0,
    Fixed_Tween = 1,
    Rotate = 2,
    Rotate_Tween = 3
}
