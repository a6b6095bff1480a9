/*
 * Forwards each particle collision to the poison-gas death event, passing the GameObject the
 * particles hit.
 */
using UnityEngine;

/// <summary>
/// 通过粒子碰撞事件让角色受到毒气伤害
/// </summary>
public class ParticleCollisionEvent : MonoBehaviour
{
    private void OnParticleCollision(GameObject other)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RoleDeathByPoisonGas, other);
    }
}
