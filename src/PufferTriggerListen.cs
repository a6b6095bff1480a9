/*
 * Any collision on this object raises the puffer wall-death event with the linked ObstaclePuffer's
 * index.
 */
using KEngine;
using UnityEngine;

/// <summary>
/// 喷气装置碰墙事件
/// </summary>
public class PufferTriggerListen : MonoBehaviour
{
    public ObstaclePuffer ObstaclePuffer;
    void OnCollisionEnter(Collision collision)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PufferDeathByWall, ObstaclePuffer.pufferIndex);
    }
}
