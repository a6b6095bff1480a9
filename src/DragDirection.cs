/// <summary>
/// Direction of a drag gesture.
/// </summary>
public enum DragDirection
{
    None,
    Left,
    Right,
    Up,
    Down
}
