/*
 * Wall obstacle that cannot be crushed and kills the player on contact unless some state protects
 * them. GetModelName picks a model name from the child mesh and first material names, or from a
 * child sprite name, and falls back to ObstacleWallEmpty. On collision, the spring state breaks
 * the wall with an effect instead. Invincibility, jump emission, a shield or a player already dead
 * also stop the crash. Otherwise, a rocket ride first gets an explosion and a death by wall. The
 * respawn prompt, analytics and the CRASH_OVER event follow, with the event delayed one second in
 * the rocket case.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;





/// <summary>
/// 策划数据中的type=7,subType=0,modelName=ObstacleWallEmpty
/// </summary>
public class ObstacleWall : ObstacleBase   
{
    public override void Awake()
    {
        base.Awake();
        // Walls are marked as not crushable once the base Awake has run.
        m_IsCanCrushed = false;
    }
    public override int GetSubType()
    {
        return 0;
    }
    protected string GetModelNameUnity()
    {
        MeshFilter meshFilter = GetComponentInChildren<MeshFilter>();
        // The mesh path and the sprite path exclude each other: sprite names are checked only when
        // no child MeshFilter exists.
        if (meshFilter != null)
        {
            if (meshFilter.sharedMesh != null)
            {
                MeshRenderer meshRenderer = this.gameObject.GetComponentInChildren<MeshRenderer>();
                if (meshRenderer != null && meshRenderer.sharedMaterials.Length>0)
                {
                    // Each branch pairs a mesh name with the first shared material's name, and a
                    // match on only one of them falls through to the default. Any exception here
                    // is logged and also ends in the default name.
                    try
                    {
                        if (meshFilter.sharedMesh.name.Equals("zhuan01")&& meshRenderer.sharedMaterials[0].name.Equals("dapaoxuedi"))
                        {
                            return "ObsW1";
                        }
                        else if (meshFilter.sharedMesh.name.Equals("zhuan02") && meshRenderer.sharedMaterials[0].name.Equals("dapaoxuedi"))
                        {
                            return "ObsW2";
                        }
                        else if (meshFilter.sharedMesh.name.Equals("zhuan03") && meshRenderer.sharedMaterials[0].name.Equals("dapaoxuedi"))
                        {
                            return "ObsW3";
                        }
                        else if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_002"))
                        {
                            return "ObstacleGear";
                        }
                        else if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("guandao_003"))
                        {
                            return "ObstaclePipeline1";
                        }
                        else if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("guandao_001"))
                        {
                            return "ObstaclePipeline2";
                        }
                        else if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("guandao_002"))
                        {
                            return "ObstaclePipeline3";
                        }
                        else if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_001"))
                        {
                            return "ObstacleReinforcement";
                        }
                        else if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_002_2"))
                        {
                            return "ObstacleSaw";
                        }
                        else if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_005"))
                        {
                            return "ObsW4";
                        }
                        else if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_007"))
                        {
                            return "ObsW5";
                        }
                        else if (meshFilter.sharedMesh.name.Equals("Cube") && meshRenderer.sharedMaterials[0].name.Equals("shexian_0001"))
                        {
                            return "ObstacleLaser";
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.ToString());
                    }
                }
            }
        }
        else
        {
            // WallL and WallR sprites map to the left and right wall models; any other sprite
            // name, or no SpriteRenderer, gets the default.
            SpriteRenderer _spriteRenderer = GetComponentInChildren<SpriteRenderer>();
            if (_spriteRenderer != null)
            {
                if (_spriteRenderer.sprite.name == "WallL")
                {
                    return "WallLobj_left";
                }
                else if (_spriteRenderer.sprite.name == "WallR")
                {
                    return "WallRobj_right";
                }
            }
        }
        return "ObstacleWallEmpty";
    }
    public override string GetModelName()
    {
        return GetModelNameUnity();
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void OnCollisionRegister(Collision collision)
    {
        // In the spring state the wall is hidden and a pooled effect is placed at the wall's
        // position with z lowered by 1, under the wall's parent; no death handling follows.
        if (ZModuleManager.GetGameDataModule().IsSpring)
        {
            gameObject.SetActive(false);

            GameObject effectObj= PoolManager.instance.poolEffect.DoSpawnNew(GetBoxEffect()).gameObject;
            effectObj.transform.position = gameObject.transform.position + new Vector3(0, 0, -1);
            effectObj.transform.parent = gameObject.transform.parent;
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound", 0.3f);
            return;
        }

        // These early returns are checked in order before any death handling: switch-trigger
        // invincibility first, then the JumpEmission state that BuffJump sends.
        if (ZPlayerController.isSwitchTriggerInvincible) return;
        if (ZPlayerController.instance.m_playerType == PlayerType.JumpEmission) return;

        //盾牌
        if (ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).IsEquipShield)
        {
            // A shield raises the shield-crash refresh and the player survives.
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ShieldCrash, true);
            return;
        }
        // Reflex listening is turned off only after the shield check, so a shielded hit leaves it
        // as it was.
        ZReflexController.isReflexListen = false;
        // A player already in DEATH is not killed a second time.
        if (ZPlayerController.instance.m_playerType == PlayerType.DEATH)
        {
            return;
        }

        bool isRocket = false;
        // Any of the three rocket states counts as riding; the player controller is reached again
        // through the game state on each use.
        if (ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.m_playerType == PlayerType.RocketExit ||
           ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.m_playerType == PlayerType.RocketReady ||
            ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.m_playerType == PlayerType.RocketStay)
        {
            isRocket = true;
        }

        if (isRocket)
        {
            PoolManager.instance.poolEffect.DoSpawn("Effect_Boom", ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.transform);

            PoolManager.instance.poolEffect.DoDeSpawn(ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.Effect_weiyan);

            ViewTools.setGameObjectActive(ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.main_Rocket, false);

            // Stores the parent MapElement's index on the player before OnRoleDeathByWall, so this
            // wall must sit under a MapElement.
            ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.m_currentElementName = GetComponentInParent<MapElement>().m_Index;

            ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.OnRoleDeathByWall(this);
        }

        // ShowRespawn runs in both the rocket case and the normal case.
        ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.ShowRespawn(PlayerType.DEATH);

        // Analytics need a current level object. The chapter counters below are sent only in the
        // Level match type.
        if (ZPlayerController.instance.currLevel != null)
        {
            // XXX in the event name is replaced with the current level object's name.
            UmengUtils.m_builder.SendMessageByID(GAEventType.Level_XXX_Dead.Replace("XXX", ZPlayerController.instance.currLevel.name), "1");
            if (ZModuleManager.GetGameController.m_mathchType == MatchType.Level)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Chapter_XXX_Dead.Replace("XXX", ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.ID.ToString()), "1");
                // The chapter-level id, the fixed text _1_ and the player's distance are joined
                // into one string; for example id 5 and distance 120 give 5_1_120.
                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu, ZModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_1_" + ZPlayerController.instance.PlayerDistance());
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu, ZModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_1_" + ZPlayerController.instance.PlayerDistance());
                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu_wujindu, ZModuleManager.GetLevelDataModule().CurrChapter_LevelID);
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu_wujindu, ZModuleManager.GetLevelDataModule().CurrChapter_LevelID);
            }
        }

        // Without a rocket, CRASH_OVER is sent at once; with one it comes one second after the
        // explosion is spawned.
        if (!isRocket)
        {
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)(EventsType.BasicEvent), OverType.CRASH_OVER));
        }
        else
        {
            StartCoroutine(YieldTriggerOverEvent());
        }
    }

    /// <summary>
    /// The coroutine runs on this wall, so disabling the wall within that second stops it before
    /// CRASH_OVER is sent.
    /// </summary>
    IEnumerator YieldTriggerOverEvent()
    {
        yield return new WaitForSeconds(1.0f);
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)(EventsType.BasicEvent), OverType.CRASH_OVER));
    }
}
