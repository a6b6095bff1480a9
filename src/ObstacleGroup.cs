/*
 * A group container whose model name is always "Group".
 */
using UnityEngine;

public class ObstacleGroup : GroupBase
{

    public ObstacleGroup() { }

    protected string GetModelNameUnity()
    {
        return "Group";
    }

    public override string GetModelName()
    {
        return GetModelNameUnity();
    }

}
