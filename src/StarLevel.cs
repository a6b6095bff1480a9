/// <summary>
/// Stars a star pickup is worth: ObstacleGold awards (int)starLevel.
/// </summary>
public enum StarLevel
{
    one = 1,
    two = 2,
    three = 3
}
