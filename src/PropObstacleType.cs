/// <summary>
/// What a star pickup gives. The names are part of prefab paths
/// ("Prefabs/GamePre/GameObs/Prop_" + name), so they must stay as they are.
/// </summary>
public enum PropObstacleType
{
    star,
    doubleStar,
    doubleScore,
    shiled,
    sprint,
    Line
}
