/// <summary>
/// Sub-types returned by the obstacles' GetSubType(). Walls, reflectors and level ends return 0,
/// SwitchTrigger 5 and RocketItem 6, so these take 1 to 4.
/// </summary>
public enum ObstacleType
{
    OBSTACLE_BOX = 1,
    OBSTACLE_GOLD = 2,
    OBSTACLE_POISONGAS = 3,
    CATEGORY_ACTIVE = 4
}
