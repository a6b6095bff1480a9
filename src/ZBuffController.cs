using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The buffs active on the player during a run (props and pickups).
/// </summary>
public class ZBuffController : MonoBehaviour
{
    public static ZBuffController instance;

    private List<BuffBase> m_buffs = new List<BuffBase>();

    /// <summary>
    /// Adds the controller to the player's object and makes it the instance.
    /// </summary>
    public static ZBuffController Building(GameObject gameObject)
    {
        instance = gameObject.AddComponent<ZBuffController>();
        return instance;
    }

    public bool HaveBuff(BuffType buffType)
    {
        return m_buffs.Exists(buff => buff.buffType == buffType);
    }

    /// <summary>
    /// Picks the prop a star pickup turns into in a fast match.
    /// </summary>
    public PropObstacleType DoRandomProp()
    {
        throw new System.NotImplementedException("issue 10");
    }

    public void DestroyLocal()
    {
        Destroy(this);
    }
}
