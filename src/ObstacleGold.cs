/*
 * A collectable star pickup that can instead carry a random prop in fast-match mode. On each
 * enable it either builds a prop prefab at the star's spot, or picks a star level from the
 * player's distance through deferred DoWaitPlay work and shows the matching star object. When the
 * pickup trigger fires, m_callBackCollider grants stars and gold or raises a buff event according
 * to propType, then hides and tears down the visuals. It also relays the double-gold state through
 * actionDoubleGold and keeps child animator speeds matched to ZGameController.speedMultiply.
 */
using UnityEngine;
using System;

public class ObstacleGold : ObstacleBase
{
    /// <summary>
    /// Filled in Awake from ObstacleObj/jinbi when that child exists. It is the level-one star and
    /// also the anchor for placing a prop prefab.
    /// </summary>
    public GameObject starObj;
    /// <summary>
    /// Level-two and level-three star effects. Each is spawned from the effect pool only when its
    /// level is first rolled, then kept and reused on later enables; each stays null until then.
    /// </summary>
    private GameObject starobj_2, starobj_3;
    /// <summary>
    /// Prop instance for the current use. It is destroyed on re-enable and on pickup, so each use
    /// holds at most one.
    /// </summary>
    private GameObject propObj;

    [SerializeField]
    private PropObstacleType propType = PropObstacleType.star;
    /// <summary>
    /// Cast to int to give the star award, so the enum value of the level is the number of stars
    /// granted before doubling.
    /// </summary>
    private StarLevel starLevel = StarLevel.one;

    private Animator m_Gold_Double;
    /// <summary>
    /// When true, OnEnable skips the random prop roll and keeps the current propType.
    /// </summary>
    public bool NotChange = false;

    /// <summary>
    /// Keeps a preset propType across enables. For a sprint prop it also sends e_PausePlayer false
    /// on pickup.
    /// </summary>
    public bool isLadderArrive = false;

    [SerializeField]
    private Animator[] m_animators;

    /// <summary>
    /// Receives true when double gold turns on for a star pickup, and false when double gold turns
    /// off or the pickup is disabled.
    /// </summary>
    public Action<bool> actionDoubleGold;

    public ObstacleGold() { }

    public override int GetSubType()
    {
        return (int)ObstacleType.OBSTACLE_GOLD;
    }

    protected string GetModelNameUnity()
    {
        MeshFilter[] mesh = this.gameObject.GetComponentsInChildren<MeshFilter>();

        if (mesh.Length > 0)
        {
            if (mesh.Length == 1)
            {
                return "Stars";
            }

            if (mesh.Length == 2)
            {
                return "Stars_1";
            }
            if (mesh.Length == 3)
            {
                return "Stars_2";
            }
        }

        return string.Empty;
    }
    public override string GetModelName()
    {
        return GetModelNameUnity();
    }

    // GameDataModule
    private GameDataModule GetGameDataModule()
    {
        return ZModuleManager.GetGameDataModule();
    }

    public override void Awake()
    {
        base.Awake();
       m_IsCanCrushed = true;

        if (this.transform.Find("ObstacleObj/jinbi") != null)
        {
            starObj = this.transform.Find("ObstacleObj/jinbi").gameObject;
            DoWaitPlay(delegate ()
            {
                starObj.AddComponent<Effect_DoubleGold>();
            });
        }

        // Subscribes to double-gold changes and applies the current state at once, so a pickup
        // created while double gold is already on reports it without waiting for the next event.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshDoubleGold, e_RefreshDoubleGold);
        if (ZModuleManager.GetGameDataModule() != null)
        {
            e_RefreshDoubleGold(ZModuleManager.GetGameDataModule().IsDoubleGold);
        }
        m_animators = this.GetComponentsInChildren<Animator>();

        EventRegistrar.Builder.RegistrarObject(EventNameList.On_Refresh_SpeedSlow, this);
    }

    /// <summary>
    /// Runs on every reuse and rebuilds the pickup's state. The animator loop at the end needs
    /// m_animators to have been filled by Awake.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        if (!isLadderArrive)
        {
            propType = PropObstacleType.star;
        }
        // Removes the prop left from the previous use before a new one can be made.
        if (propObj != null)
        {
            UnityEngine.GameObject.Destroy(propObj);
            propObj = null;
        }

        ViewTools.setGameObjectActive(starObj, true);
        // A random prop is rolled only in fast match, only when ZBuffController exists, and only
        // when NotChange is false. Otherwise the star or preset prop stays.
        if (ZBuffController.instance && !NotChange && ZModuleManager.GetGameController.m_mathchType == MatchType.FastMatch)
        {
            propType = ZBuffController.instance.DoRandomProp();
        }

        if (propType != PropObstacleType.star)
        {
            // The enum is formatted by name into the path, so for example propType shiled loads
            // Prefabs/GamePre/GameObs/Prop_shiled.
            propObj = UnityEngine.Object.Instantiate(ZLoadManager.Load<UnityEngine.GameObject>(string.Format("Prefabs/GamePre/GameObs/Prop_{0}", propType, this.ToString())));
            // Higher-level stars left from an earlier use are hidden with the star.
            if (starobj_2)
            {
                starobj_2.SetActive(false);
            }
            if (starobj_3)
            {
                starobj_3.SetActive(false);
            }
            if (starObj != null)
            {
                starObj.SetActive(false);
                propObj.transform.parent = starObj.transform;
                propObj.transform.localPosition = Vector3.zero;
            }

            // Assigning transform.parent keeps world position. The prop, zeroed under the star,
            // therefore stays at the star's spot when moved to the star's parent; with no star it
            // goes under this obstacle.
            if (starObj != null)
            {
                propObj.transform.parent = starObj.transform.parent;
            }
            else
            {
                propObj.transform.parent = this.transform;
            }
        }
        else
        {
            // The star level is chosen in deferred work, and the current double-gold state is
            // reapplied right after it for this use.
            DoWaitPlay(delegate ()
            {
                DoStarRandomLevel();
                if (ZModuleManager.GetGameDataModule() != null)
                {
                    e_RefreshDoubleGold(ZModuleManager.GetGameDataModule().IsDoubleGold);
                }
            });

        }

        // Reused pickups take the current game speed, since speed events only update active
        // pickups.
        for (int i = 0; i < m_animators.Length; i++)
        {
            m_animators[i].speed = ZGameController.speedMultiply;
        }
    }


    /// <summary>
    /// Picks the star level from player distance. Below 30 it is always one. From 30 up to 60 there
    /// is a 1% roll for three, and only if that fails a fresh 30% roll for two. At 60 or more there
    /// is a 10% roll for three, then 30% for two, so two comes out about 0.9 × 0.3 = 27% of the
    /// time. Every star object is hidden first and only the chosen one is shown.
    /// </summary>
    private void DoStarRandomLevel()
    {
        // Without a game controller it returns before hiding anything, leaving the previous stars
        // as they were.
        if (ZModuleManager.GetGameController == null)
        {
            return;
        }
        float dis = ZModuleManager.GetGameController.GetPlayerDistance();
        starObj.SetActive(false);
        if (starobj_2)
        {
            starobj_2.SetActive(false);
        }
        if (starobj_3)
        {
            starobj_3.SetActive(false);
        }
       
        if (dis < 30)
        {
            starLevel = StarLevel.one; //星星加1
        }
        else if (dis < 60)
        {
            if (UnityEngine.Random.Range(0, 100) < 1)
            {
                starLevel = StarLevel.three;
                if (starobj_3 == null)
                {
                    // The new effect is placed under ObstacleObj and kept hidden; the switch below
                    // makes it visible.
                    starobj_3 = PoolManager.instance.poolEffect.DoSpawn("Effect_StarsLevel3", this.transform.Find("ObstacleObj")).gameObject;
                    starobj_3.SetActive(false); 
                }
                    
            }
            else if (UnityEngine.Random.Range(0, 100) < 30)
            {
                starLevel = StarLevel.two;
                if (starobj_2 == null)
                {
                    starobj_2 = PoolManager.instance.poolEffect.DoSpawn("Effect_StarsLevel2", this.transform.Find("ObstacleObj")).gameObject;
                    starobj_2.SetActive(false);
                }    
            }
            else
            {
                starLevel = StarLevel.one;  //星星加1
            }
        }
        else //>60
        {
            if (UnityEngine.Random.Range(0, 100) < 10)
            {
                starLevel = StarLevel.three;
                if (starobj_3 == null)
                {
                    starobj_3 = PoolManager.instance.poolEffect.DoSpawn("Effect_StarsLevel3", this.transform.Find("ObstacleObj")).gameObject;
                    starobj_3.SetActive(false);
                }

            }
            else if (UnityEngine.Random.Range(0, 100) < 30)
            {
                starLevel = StarLevel.two;
                if (starobj_2 == null)
                {
                    starobj_2 = PoolManager.instance.poolEffect.DoSpawn("Effect_StarsLevel2", this.transform.Find("ObstacleObj")).gameObject;
                    starobj_2.SetActive(false);
                }
            }
            else
            {
                starLevel = StarLevel.one;  //星星加1
            }
        }
        // starobj_2 or starobj_3 is non-null at this point, because the branch that picked its
        // level spawned it if missing.
        switch (starLevel)
        {
            case StarLevel.one:
                starObj.SetActive(true);
                break;
            case StarLevel.two:
                starobj_2.SetActive(true);
                break;
            case StarLevel.three:
                starobj_3.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Reports double gold as off whenever the pickup leaves play.
    /// </summary>
    public override void OnDisable()
    {
        
        base.OnDisable();

        if (actionDoubleGold != null)
        {
            actionDoubleGold(false);
        }
    }

    /// <summary>
    /// Collisions do nothing for this pickup; collection goes through the trigger path in
    /// m_callBackCollider.
    /// </summary>
    public override void OnCollisionRegister(Collision collision)
    {
    }

    /// <summary>
    /// Handles the pickup. After the base handling it freezes and hides the obstacle, spawns a
    /// two-second gold effect, and applies the reward for propType. Star rewards are sent as events
    /// carrying new totals rather than written into GameDataModule directly.
    /// </summary>
    protected override void m_callBackCollider(Collider collider)
    {
        base.m_callBackCollider(collider);
        Pause();
        SetCollidersEnabled(false);
        SetRenderersEnabled(false);

        GameObject effectObj = PoolManager.instance.poolEffect.DoSpawnNew("Effect_Gold", null, 2.0f).gameObject;
        effectObj.transform.position = this.gameObject.transform.position + new Vector3(0, 0, -1.0f);
        effectObj.transform.parent = this.gameObject.transform;

        switch (propType)
        {
            case PropObstacleType.star:
                // The award is the level value, doubled under double gold. For example, a level
                // valued 3 with double gold adds 6 to both the gold total and the star total.
                int starAward = ZModuleManager.GetGameDataModule().IsDoubleGold ? 2 *(int) starLevel : (int)starLevel;
                int goldCount = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).GoldCount + starAward;
                ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.GAME_GOLD_COUNT, goldCount));

                int starCount = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).StarCount + starAward;
                ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.GAME_STAR_COUNT, starCount));

                // Shows the floating award number at m_obstacleObject.
                ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.WAFTING_SCORE_ADD,
                    new WaftingScoreData(m_obstacleObject, starAward.ToString())));
                break;

            case PropObstacleType.doubleScore:
                EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, BuffType.doubleScore);
                UmengUtils.m_builder.SendMessageByID(GAEventType.Item_DoubleScore);
                break;
            case PropObstacleType.doubleStar:
                EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, BuffType.doubleGold);
                UmengUtils.m_builder.SendMessageByID(GAEventType.Item_DoubleGold);
                break;
            case PropObstacleType.shiled:
                EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, BuffType.shield);
                UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Shield);
                break;
            case PropObstacleType.sprint:
                // The sprint flag is cleared before the sprint buff is registered.
                ZModuleManager.GetGameDataModule().SetIsSpring(false);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, BuffType.sprint);
                UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Dash);
                if (isLadderArrive)
                {
                    EventDispatcher.Instance.InvokeTrigger(EventNameList.e_PausePlayer, false);
                }
                break;
            case PropObstacleType.Line:
                EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, BuffType.Line);
                UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Dash);
                break;
        }

        // Destroys the prop so it does not linger through the two-second removal delay.
        if (propObj != null)
        {
            UnityEngine.GameObject.Destroy(propObj);
            propObj = null;
        }
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/jinbi1", 4f);
        // Any double-gold effect goes back to the pool first, then removal is scheduled, and the
        // star objects are hidden last.
        DespawnEffect();
        DestroyLocal(2.0f);
        starObj.SetActive(false);
        if (starobj_2 != null)
        {
            starobj_2.SetActive(false);
        }
        if (starobj_3 != null)
        {
            starobj_3.SetActive(false);
        }
    }

    /// <summary>
    /// While the sprint flag is on and the pickup is less than 10 units above the player on y (or
    /// anywhere below), its x slides toward 0. Each frame it covers deltaTime × 10 of the gap,
    /// about a sixth at 60 fps.
    /// </summary>
    private void Update()
    {
        if (ZModuleManager.GetGameDataModule().IsSpring)
        {
            if (this.transform.position.y - ZPlayerController.instance.transform.position.y < 10)
            {
                this.transform.position = Vector3.Lerp(this.transform.position, new Vector3(0, this.transform.position.y, this.transform.position.z), Time.deltaTime * 10);
            }
        }
    }

    /// <summary>
    /// Ignored while the object is inactive, and mValue must be a boxed bool for the cast. True is
    /// reported only for a star pickup with a star object and no m_Gold_Double; false is always
    /// passed on.
    /// </summary>
    private void e_RefreshDoubleGold(object mValue)
    {
        if (!this.gameObject.active)
            return;

        bool showDoubleGold = (bool)mValue;
        if (showDoubleGold)
        {
            if (m_Gold_Double == null && starObj != null && propType == PropObstacleType.star)
            {
                if (actionDoubleGold != null)
                    actionDoubleGold(true);
            }
        }
        else
        {        
            if (actionDoubleGold != null)
                actionDoubleGold(false);

        }

    }
    void OnDestroy()
    {
        // Added in Awake whatever the prop type, so it is removed whatever the prop type.
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_RefreshDoubleGold, e_RefreshDoubleGold);
        DespawnEffect();
    }

    /// <summary>
    /// Re-enables every renderer of the effect before handing it back to the pool, so its next user
    /// gets it visible. Clearing the reference makes a second call do nothing.
    /// </summary>
    private void DespawnEffect()
    {
        if (m_Gold_Double != null)
        {
           Renderer[] renderers= m_Gold_Double.gameObject.GetComponentsInChildren<Renderer>();

            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].enabled = true;
            }

            PoolManager.instance.poolEffect.DoDeSpawn(m_Gold_Double.transform);

            m_Gold_Double = null;
        }
    }

    /// <summary>
    /// Only an active pickup updates its animator speeds; inactive ones catch up in OnEnable. The
    /// payload must be a bool for the cast.
    /// </summary>
    void On_Refresh_SpeedSlow(object mValue)
    {
        bool item = (bool)mValue;
        if (this.gameObject.activeSelf)
        {
            for (int i = 0; i < m_animators.Length; i++)
            {
                m_animators[i].speed = ZGameController.speedMultiply;
            }
        }
    }

    /// <summary>
    /// mValue must be a ZEventData, since eventData is used without a null check. Only
    /// GAME_SPEED_CHANGED is handled here, forwarding its payload to the speed refresh.
    /// </summary>
    public override void OnTriggerEvent(System.Object mValue)
    {
        base.OnTriggerEvent(mValue);
        ZEventData eventData = mValue as ZEventData;
        int eventId = eventData.m_eventId;
        switch (eventId)
        {
            case (int)EventID.GAME_SPEED_CHANGED:
                this.On_Refresh_SpeedSlow(eventData.m_eventObject);
                break;
            default:
                break;
        }
    }
}
