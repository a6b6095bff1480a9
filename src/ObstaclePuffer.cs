/*
 * A puffer hazard that can be popped by a wall event or smashed by a sprinting player. Awake
 * subscribes to On_PufferDeathByWall and attaches a PufferTriggerListen to the first collider,
 * pointing it back at this obstacle. When the event's index equals pufferIndex, the first child is
 * hidden and a bubble-break effect is spawned there, detached, and returned to the pool a second
 * later, while child tweens stop. Every enable shows the first child again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ObstaclePuffer : ObstacleBase
{
	//动画控制器
    private TweenElement tweens;

    /// <summary>
    /// Compared with the integer payload of On_PufferDeathByWall; only the puffer with a matching
    /// index reacts.
    /// </summary>
    public int pufferIndex = 0;

    private Transform Effect_baozha;

    public ObstaclePuffer() { }

    public override void Awake()
    {
        
        base.Awake();
        m_IsCanCrushed = false;

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_PufferDeathByWall, OnDie);

        // Skipped when the listener already exists, so repeated setup never stacks a second
        // component.
        if (m_colliders.Length > 0 && m_colliders[0].gameObject.GetComponent<PufferTriggerListen>() == null)
        {
            m_colliders[0].gameObject.AddComponent<PufferTriggerListen>();
            m_colliders[0].GetComponent<PufferTriggerListen>().ObstaclePuffer = this;
        }
    }

    public override int GetSubType()
    {
        return (int)ObstacleType.CATEGORY_ACTIVE;
    }

    private void OnDie(object mData)
    {
        // The payload must be a boxed int for the cast.
        if (pufferIndex == ((int)mData))
        {
            Effect_baozha = PoolManager.instance.poolEffect.DoSpawn("Effect_BubbleBreaking", transform.GetChild(0));
            transform.GetChild(0).gameObject.SetActive(false);
            // Unparented right after spawning, because it was spawned under the child that was
            // just hidden and would otherwise be inactive too.
            Effect_baozha.parent = null;

            // The one-second despawn runs through ZCoroutineController instead of on this
            // component.
            ZCoroutineController.CoroutineInit(ZCoroutineType.EFFECTWAIT, DoDeSpawn());

            // Stops every child UITweener so the hidden puffer no longer animates; OnEnable does
            // not turn them back on.
            UITweener[] tweens = GetComponentsInChildren<UITweener>();
            for (int i = 0; i < tweens.Length; i++)
            {
                tweens[i].enabled = false;
            }
        }
    }

    IEnumerator DoDeSpawn()
    {
        yield return new WaitForSeconds(1.0f);
        PoolManager.instance.poolEffect.DoDeSpawn(Effect_baozha);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        Init(false);
    }

    /// <summary>
    /// Shows the first child again after OnDie hid it.
    /// </summary>
    public void Init(bool isRespawn)
    {
        transform.GetChild(0).gameObject.SetActive(true);
    }

    public override string GetModelName()
    {
        return "ObstaclePuffer";
    }

    /// <summary>
    /// With sprint on, the puffer deactivates itself and parents the break effect to its own
    /// parent; parenting it under the now inactive puffer would hide it. Otherwise the same spare
    /// checks as the poison gas apply, in the same order.
    /// </summary>
    public override void OnCollisionRegister(Collision collision)
    {
        if (ZModuleManager.GetGameDataModule().IsSpring)
        {
            this.gameObject.SetActive(false);
            GameObject effectObj = PoolManager.instance.poolEffect.DoSpawnNew(GetBoxEffect(), null, 2.0f).gameObject;
            effectObj.transform.position = this.gameObject.transform.position + new Vector3(0, 0, -1.0f);
            effectObj.transform.parent = this.gameObject.transform.parent;

            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound", 0.3f);
            return;
        }

		if (ZPlayerController.instance.m_playerType == PlayerType.JumpEmission)
        {
            return;
        }

        if (ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).IsEquipShield)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ShieldCrash, true);
            return;
        }
        ZReflexController.isReflexListen = false;
        if (ZPlayerController.instance.m_playerType == PlayerType.MAIN)
        {
            return;
        }
        // Unlike the poison gas, respawn is shown at once with PlayerType.DEATH, and there is no
        // OnRoleDeath call or delay.
        ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.ShowRespawn(PlayerType.DEATH);

        if (ZPlayerController.instance.currLevel != null)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Level_XXX_Dead.Replace("XXX", ZPlayerController.instance.currLevel.name), "1");
            if (ZModuleManager.GetGameController.m_mathchType == MatchType.Level)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Chapter_XXX_Dead.Replace("XXX", ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.ID.ToString()), "1");
                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu, ZModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_" + 1 + "_" + ZPlayerController.instance.PlayerDistance());
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu, ZModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_" + 1 + "_" + ZPlayerController.instance.PlayerDistance());

                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu_wujindu, ZModuleManager.GetLevelDataModule().CurrChapter_LevelID + "");
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu_wujindu, ZModuleManager.GetLevelDataModule().CurrChapter_LevelID + "");
            }
        }
        // GAME_LOSE is raised after the analytics, in the same call.
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.GAME_LOSE, OverType.CRASH_OVER));
    }

}
