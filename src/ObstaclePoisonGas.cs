/*
 * A poison-gas hazard that cycles once Init is called. After delayTime it plays the particle
 * effect and enables its collider group; after the effect's duration plus one second it hides
 * both, waits loopTime and starts again. Start wires the BoxCollider's collision and trigger
 * callbacks through ZBoomOnTriggerController. A collision kills the player unless one of the spare
 * checks applies, sends death analytics, and half a second later shows respawn and raises
 * GAME_LOSE.
 */
using UnityEngine;
using System.Collections;
public class ObstaclePoisonGas : ObstacleBase
{
    [Tooltip("播放间隔时间")]
    public float loopTime;

    [Tooltip("延迟播放时间")]
    public float delayTime;
   
    public GameObject colliderParent;
    public BoxCollider collider;
    public GameObject tween1Obj;
    public GameObject tween2Obj;
    private ParticleSystem effect;

    /// <summary>
    /// Set when On_RoleDeathByPoisonGas reports an object whose name contains mainrole, and cleared
    /// by Init.
    /// </summary>
    private bool isTrigger = false;

    public ObstaclePoisonGas() { }

    public override void Awake()
    {
        base.Awake();
        m_IsCanCrushed = false;
        // Integer Random.Range excludes the upper bound, so the suffix runs from 1 to 99 and names
        // can still repeat.
        this.name = "ObstaclePoisonGas" + UnityEngine.Random.Range(1, 100);
    }

    protected override void Start()
    {
        base.Start();
        // When not assigned in the inspector, the first child BoxCollider and the child named
        // collision are used; a missing collision child makes Find return null and the .gameObject
        // access throws.
        if (collider == null)
        {
            collider = this.transform.GetComponentInChildren<BoxCollider>();
        }
        if (colliderParent == null)
        {
            colliderParent = this.transform.Find("collision").gameObject;
        }

        // Collisions and triggers on the collider object are routed back to this obstacle's
        // handlers.
        m_collisionRegister = ZBoomOnTriggerController.Instance(collider.gameObject);
        m_collisionRegister.CollisionEnterBack = OnCollisionRegister;
        m_collisionRegister.TriggerEnterBack = m_callBackCollider;
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RoleDeathByPoisonGas, OnEffectCollision);
    }

    public override void OnEnable()
    {
        base.OnEnable();     
    }

    /// <summary>
    /// Must be called to start the cycle. The first child is taken as the particle effect, and with
    /// no children no cycle starts.
    /// </summary>
    public void Init()
    {
        isTrigger = false;
        if (this.transform.childCount > 0)
        {
            effect = this.transform.GetChild(0).GetComponent<ParticleSystem>();
            StartCoroutine(YiledOpenEffect(true));
        }
    }

    /// <summary>
    /// The close and open coroutines start each other, so the cycle keeps going until coroutines
    /// stop, as they do when the object is deactivated.
    /// </summary>
    System.Collections.IEnumerator YiledCloseEffect()
    {
        // The effect stays visible for its duration plus one second before it and the colliders
        // are hidden.
        yield return new WaitForSeconds(effect.duration  + 1.0f);
        effect.gameObject.SetActive(false);
        colliderParent.SetActive(false);
        StartCoroutine(YiledOpenEffect());
    }

    System.Collections.IEnumerator YiledOpenEffect(bool isFirst = false)
    {
        if(isFirst)
        {
            yield return new WaitForSeconds(delayTime);
        }
        else
        {
            yield return new WaitForSeconds(loopTime);
        }
        colliderParent.SetActive(false);
        effect.gameObject.SetActive(true);
        effect.Play();
        StartCoroutine(YiledCloseEffect());
        OpenCollider();
       
    }

    private void OpenCollider()
    {
        colliderParent.SetActive(true);
    }

    public override int GetSubType()
    {
        return (int)ObstacleType.OBSTACLE_POISONGAS;
    }

    public override string GetModelName()
    {
        return "ObstaclePoisonGas";
    }

    /// <summary>
    /// The checks run in order. Sprint and jump emission spare the player silently, and a shield
    /// spares them while firing Refresh_ShieldCrash. Reflex listening is turned off only after
    /// those checks, and a MAIN player returns right after that.
    /// </summary>
    public override void OnCollisionRegister(Collision collision)
    {
        if (ZModuleManager.GetGameDataModule().IsSpring)
        {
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
        ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.OnRoleDeath(PlayerType.Death_By_PoisonGas);

        if (ZPlayerController.instance.currLevel != null)
        {
            // The event IDs are built by replacing XXX with the level name or the current level's
            // data ID. The distance payloads read chapter-level ID, then _1_, then the player's
            // distance.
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
        // Respawn and GAME_LOSE are delayed half a second after OnRoleDeath.
        StartCoroutine(YiledRoleDeath());
    }

    private void OnEffectCollision(object mData)
    {
        if(isTrigger)
        {
            return;
        }
        GameObject item = (GameObject)mData;
        if (item.name.IndexOf("mainrole") > -1)
        {
            isTrigger = true;
        }
    }

    System.Collections.IEnumerator YiledRoleDeath()
    {
        yield return new WaitForSeconds(0.5f);
        ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.ShowRespawn(PlayerType.Death_By_PoisonGas);
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.GAME_LOSE, OverType.CRASH_OVER));
    }
}
