using UnityEngine;

/// <summary>
/// Effect shown on a gold pickup while double gold is on (added by ObstacleGold): the pickup's
/// actionDoubleGold turns its pooled Effect_Gold_Double on and off.
/// </summary>
public class Effect_DoubleGold : MonoBehaviour
{
    private Transform m_effect;

    void Start()
    {
        ObstacleGold gold = GetComponentInParent<ObstacleGold>();
        gold.actionDoubleGold = Show;
        Show(ZModuleManager.GetGameDataModule().IsDoubleGold);
    }

    private void Show(bool show)
    {
        if (show && m_effect == null)
        {
            m_effect = PoolManager.instance.poolEffect.DoSpawn("Effect_Gold_Double", transform);
        }
        else if (!show && m_effect != null)
        {
            PoolManager.instance.poolEffect.DoDeSpawn(m_effect);
            m_effect = null;
        }
    }
}
