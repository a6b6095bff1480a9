/*
 * Sprint lasts three seconds plus any extra time and sets GameDataModule's sprint flag while it
 * runs. When it is cancelled with the flag still set and the scene controller enabled, it calls
 * OnCloseSprint and then sends UPDATE_CANNON with the lowest cannon of the last map, so that
 * cannon takes the player.
 */
using UnityEngine;

/// <summary>
/// Sprint: the player smashes through walls, puffers, crates and cannons (GameDataModule.IsSpring);
/// when it ends a fresh section (6000) is put above and its lowest cannon catches the player.
/// </summary>
public class BuffSprint : BuffBase
{
    public override void Initialization(float mAdditionalTime)
    {
        buffType = BuffType.sprint;
        propType = PropObstacleType.sprint;
        max_BuffTime = 3 + mAdditionalTime;
        buffTime = max_BuffTime;
        buffIcon = "jineng_chongci";
        buffIcon_bg = "jineng_chongci_2";
        base.Initialization(mAdditionalTime);
    }

    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        ZModuleManager.GetGameDataModule().SetIsSpring(true);
    }

    protected override void CancellationBuff()
    {
        base.CancellationBuff();
        // The flag is read before it is cleared, so the hand-off below only happens for a sprint
        // that was still running.
        bool sprinting = ZModuleManager.GetGameDataModule().IsSpring;
        ZModuleManager.GetGameDataModule().SetIsSpring(false);
        if (sprinting && ZSceneController.instance.enabled)
        {
            ZSceneController.instance.OnCloseSprint();
            // The map is taken after OnCloseSprint, so it is the last entry of m_maps once that
            // call has run.
            GameObject map = ZSceneController.instance.m_maps[ZSceneController.instance.m_maps.Count - 1];
            ZSBoomAbstract catcher = null;
            foreach (ZSBoomAbstract cannon in map.GetComponentsInChildren<ZSBoomAbstract>())
            {
                // The lowest cannon by world y wins; if the map has no cannon, the event carries
                // null.
                if (catcher == null || cannon.transform.position.y < catcher.transform.position.y)
                {
                    catcher = cannon;
                }
            }
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.UPDATE_CANNON, catcher));
        }
    }
}
