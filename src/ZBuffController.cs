using System;
using UnityEngine;

/// <summary>
/// The buffs active on the player during a run (props and pickups).
/// </summary>
public class ZBuffController : MonoBehaviour
{
    public static ZBuffController instance;

    /// <summary>
    /// Adds the controller to the player's object and makes it the instance.
    /// </summary>
    public static ZBuffController Building(GameObject gameObject)
    {
        throw new NotImplementedException("issue 9");
    }

    public bool HaveBuff(BuffType buffType)
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// Picks the prop a star pickup turns into in a fast match.
    /// </summary>
    public PropObstacleType DoRandomProp()
    {
        throw new NotImplementedException("issue 9");
    }

    public void DestroyLocal()
    {
        throw new NotImplementedException("issue 9");
    }
}
