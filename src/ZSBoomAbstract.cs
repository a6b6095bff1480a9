/*
 * Base component for cannon elements. It reports the cannon's element type and subtype, writes its
 * movement or rotation tween as JSON, and finds the next cannon by index, by reference or by
 * height. It also runs a state machine: SwitchBoomType sends EMPTY, FULL and LAUNCH to OnEmpty,
 * OnFull and OnLaunch. These turn trigger listening on or off and play animator states. On FULL
 * they may start a timed bomb chain, BombCountDown then BeforBombShrink then BombShink, which
 * clear and PauseClearBomb cancel. Awake registers the cannon with EventRegistrar, the registered
 * events arrive through OnTriggerEvent, and OnDestroy removes them. The bomb code changes the
 * animator speed as a multiple of the cached m_AnimatorSpeed and restores it from that value.
 */
using System.Collections;
using UnityEngine;
using System;

/// <summary>
/// Subclasses supply data reset, the idle performance, stopping, and get/set of the current angle;
/// IEventObject lets the registrar deliver events to OnTriggerEvent.
/// </summary>
public abstract class ZSBoomAbstract : ElementObject,IEventObject
{
    /// <summary>
    /// Current state, written by SwitchBoomType before its handler runs, so OnEmpty/OnFull/OnLaunch
    /// overrides already see the new value.
    /// </summary>
    [SerializeField]
    public BoomType m_boomType;

    /// <summary>
    /// When true, the cannon breaks on e_ArriveLadderTarget, survives the spring-mode break in
    /// m_callBackCollider, and clears the player's current cannon when entered.
    /// </summary>
    public bool isSprintCatchRole;
    /// <summary>
    /// Built in Awake from the first child collider; OnEmpty, OnFull, OnLaunch and WaitEmission
    /// dereference it, so a cannon without a collider must not change state.
    /// </summary>
    protected ZBoomOnTriggerController m_triggerController;
    /// <summary>
    /// 炮管
    /// </summary>
    public GameObject m_barrel;
    /// <summary>
    /// First Animator found among children; may be null, which PlayAnimation tolerates but the bomb
    /// speed changes do not.
    /// </summary>
    protected Animator m_animator;
    /// <summary>
    /// 正在处理进入触发器的数据
    /// </summary>
    public bool m_isOnTriggerProcess;
    /// <summary>
    /// 转向
    /// </summary>
    protected Vector3 m_initAngle = new Vector3(0, 0, 0);

    /// <summary>
    /// Holds the latest spawned bomb effect; BeforBombShrink sets it to the warning effect and
    /// BombShink overwrites it with the explosion.
    /// </summary>
    private GameObject m_BombEffect;

    /// <summary>
    /// 动画播放速度
    /// </summary>
    private float m_AnimatorSpeed;

    /// <summary>
    /// Set by both e_PausePlayer and e_PauseCannon, and reset to false in OnEnable.
    /// </summary>
    public bool m_isPause;

    /// <summary>
    /// 自动化摄制炮台
    /// </summary>
    public bool m_automatically=true;

    /// <summary>
    /// Tween handle returned by ViewTools and stored back, so pause and resume act on the same
    /// tween.
    /// </summary>
    public TweenElement tweenElement;
    /// <summary>
    /// 炮上安全地垫特效
    /// </summary>
    public Effect_Safe m_EffectSafe;

    /// <summary>
    /// Explicit next cannon, used by GetNextCannon only when no index match is found.
    /// </summary>
    public ZSBoomAbstract m_nextCannon;
    /// <summary>
    /// Zero means unset; a non-zero value is matched against m_index of the other cannons and takes
    /// priority over m_nextCannon.
    /// </summary>
    public int m_nextCannonIndex;

    

    /// <summary>
    /// 检查储气罐效果
    /// </summary>
    private bool m_storageCapacity = false;

    /// <summary>
    /// Added lazily in OnFull only when debug cannons are enabled; OnLaunch and BombShink set
    /// cantUpdate to stop it.
    /// </summary>
    BoomDebug debugCannon;
    /// <summary>
    /// Guard so BombCountDown schedules BeforBombShrink at most once until clear or PauseClearBomb
    /// resets it.
    /// </summary>
    [SerializeField]
    private bool isInvokeBomb= false;
    /// <summary>
    /// Guard so BeforBombShrink runs its body once per countdown.
    /// </summary>
    [SerializeField]
    private bool isBeforBombShrink = false;

    private bool isInit = false;
    /// <summary>
    /// 重置炮台数据
    /// </summary>
    public abstract void ResetData();
    /// <summary>
    /// 炮台表现
    /// </summary>
    public abstract void BoomPerformance();

    /// <summary>
    /// 停止播放动画
    /// </summary>
    public abstract void StopPlay();
    /// <summary>
    /// 获取当前角度
    /// </summary>
    public abstract float GetCurrentAngle();
    /// <summary>
    /// 设置当前角度
    /// </summary>
    public abstract void SetCurrentAngle(float angle);

    protected ZSBoomAbstract()
    { 
    
    }
    /// <summary>
    /// Every cannon subclass reports the Cannon element type.
    /// </summary>
    public override ElementObjectType GetElementType()
    {
        return ElementObjectType.Cannon;
    }
    /// <summary>
    /// Base subtype comes from ElementTools.CannonBaseType, keyed by the name of the first child
    /// SkinnedMeshRenderer. Example: a Fixed cannon with a child TweenPosition becomes Fixed_Tween;
    /// a BoomMove with m_automatically set and no tween also becomes Fixed_Tween. Other base types
    /// pass through unchanged.
    /// </summary>
    public override int  GetSubType()
    {
        SkinnedMeshRenderer meshBase = this.GetComponentInChildren<SkinnedMeshRenderer>();
        CannonDataType cType = ElementTools.CannonBaseType[meshBase.name];
        int subtype = (int)cType;
        TweenPosition mTweenPosition = this.GetComponentInChildren<TweenPosition>();
        TweenRotation mTweenRotation = this.GetComponentInChildren<TweenRotation>();
        switch (cType)
        {
            case CannonDataType.Fixed:
                if (mTweenPosition != null)
                {
                    subtype = (int)CannonDataType.Fixed_Tween;
                } else if (this is BoomMove&&m_automatically)
                {
                    subtype = (int)CannonDataType.Fixed_Tween;
                }
                break;
            case CannonDataType.Rotate:
                if (mTweenRotation!=null)
                {
                    subtype = (int)CannonDataType.Rotate_Tween;
                } else if (this is BoomRotation&&m_automatically)
                {
                    subtype = (int)CannonDataType.Rotate_Tween;
                }
                break;
        }
        return subtype;
    }
    /// <summary>
    /// A child TweenRotation is copied as is. Otherwise an automatic BoomRotation gets a
    /// synthesized linear tween. Any other case returns null.
    /// </summary>
    public ElementData GetRotateData()
    {
        ElementData data = null;
        TweenRotation mTweenRotation = this.GetComponentInChildren<TweenRotation>();
        if (mTweenRotation != null)
        {
            data = new ElementData();
            data.from = mTweenRotation.from;
            data.to = mTweenRotation.to;
            data.delay = mTweenRotation.delay;
            data.time = mTweenRotation.duration;
            data.curve = mTweenRotation.animationCurve;
            data.style = mTweenRotation.style;
            data.GroupIndex = mTweenRotation.triggerGroup;
        }
        else if (this is BoomRotation)
        {
            BoomRotation boomRotation = this as BoomRotation;
            if(boomRotation.m_automatically)
            {
                data = new ElementData();
                // Start angles below 360, negatives included, are negated into z (90 gives -90).
                // Otherwise the sign test is always positive here, so from becomes +360.
                if (boomRotation.m_startAngle < 360)
                {
                    data.from = Vector3.forward * boomRotation.m_startAngle * -1;
                }
                else
                {
                    data.from = Vector3.forward * 360 * (boomRotation.m_startAngle > 0 ? 1 : -1);
                }
                // A sweep strictly inside (-360, 360) ping-pongs between the negated endpoints. A
                // wider sweep loops a full turn opposite to the sweep's sign, because the angles
                // are negated. Example: start 0, end 400 gives to = from - 360, Loop.
                if(boomRotation.m_endAngle-boomRotation.m_startAngle<360&& boomRotation.m_endAngle - boomRotation.m_startAngle > -360)
                {
                    data.to = Vector3.forward * boomRotation.m_endAngle * -1;
                    data.style = UITweener.Style.PingPong;
                }
                else
                {
                    if(boomRotation.m_endAngle - boomRotation.m_startAngle <= -360)
                    {
                        data.to = data.from + Vector3.forward * 360;
                    }
                    else
                    {
                        data.to = data.from + Vector3.forward * -360;
                    }
                    data.style = UITweener.Style.Loop;
                }
                // Both ends are made relative to the placed z rotation. Example: eulerAngles.z 30,
                // start 90, end 180 gives from -120 and to -210.
                data.from = data.from - Vector3.forward * boomRotation.transform.eulerAngles.z;
                data.to = data.to - Vector3.forward * boomRotation.transform.eulerAngles.z;
                // Duration is the swept angle over m_speed, rounded to two decimals. Example:
                // |-210 - (-120)| = 90 at speed 45 gives 2.00 s.
                data.time = (float)Math.Round(Mathf.Abs(data.to.z - data.from.z) / boomRotation.m_speed,2);
                data.curve = AnimationCurve.Linear(0, 0, 1, 1);
                data.delay = 0;
            }
        }
        return data;
    }
    /// <summary>
    /// A child TweenPosition is copied. Otherwise an automatic BoomMove ping-pongs linearly between
    /// m_path[0] and m_path[1], so it needs at least two path points. Any other case returns null.
    /// </summary>
    public ElementData GetMobileData()
    {
        ElementData data = null;
        TweenPosition mTweenPosition = this.GetComponentInChildren<TweenPosition>();
        if (mTweenPosition != null)
        {
            data = new ElementData();
            data.from = mTweenPosition.from;
            data.to = mTweenPosition.to;
            data.delay = mTweenPosition.delay;
            data.time = mTweenPosition.duration;
            data.curve = mTweenPosition.animationCurve;
            data.style = mTweenPosition.style;
            data.GroupIndex = mTweenPosition.triggerGroup;
        }
        else if (this is BoomMove)
        {
            BoomMove boomMove = this as BoomMove;
            if(boomMove.m_automatically)
            {
                data = new ElementData();
                data.from = boomMove.m_path[0].localPosition;
                data.to = boomMove.m_path[1].localPosition;
                data.delay = 0;
                // Duration is distance over speed, times 3: points 2 units apart at speed 1 give 6
                // s.
                data.time = Vector3.Distance(boomMove.m_path[0].localPosition, boomMove.m_path[1].localPosition) / boomMove.m_speed * 3;
                data.curve = AnimationCurve.Linear(0, 0, 1, 1);
                data.style = UITweener.Style.PingPong;
            }
        }
        return data;
    }
    /// <summary>
    /// Empty string means the cannon has no movement tween; WriteRotation below follows the same
    /// rule, and scale is never written.
    /// </summary>
    public override string WritePosition()
    {
        ElementData data = GetMobileData();
        if (data != null)
        {
            return JsonUtility.ToJson(data);
        }
        return string.Empty;
    }
    public override string WriteRotation()
    {
        ElementData data = GetRotateData();
        if (data != null)
        {
            return JsonUtility.ToJson(data);
        }
        return string.Empty;
    }
    public override string WriteScale()
    {
        return string.Empty;
    }

    /// <summary>
    /// Lookup order: a cannon whose m_index equals m_nextCannonIndex, then m_nextCannon, then the
    /// nearest cannon above this one. A non-zero index with no match falls through to the later
    /// steps.
    /// </summary>
    public ZSBoomAbstract GetNextCannon()
    {
        if (m_nextCannonIndex != 0)
        {
            // FindObjectsOfType skips inactive objects, so deactivated (broken) cannons are never
            // chosen.
            ZSBoomAbstract[] allBoom = FindObjectsOfType<ZSBoomAbstract>();
            for (int i = 0; i < allBoom.Length; i++)
            {
                if (allBoom[i] != this && allBoom[i].m_index == m_nextCannonIndex)
                {
                        return allBoom[i];
                }
            }
        }
        if (m_nextCannon != null)
        {
            return m_nextCannon;
        }
        return GetPosYNextCannon();
    }

    /// <summary>
    /// 获取比自己高的炮台
    /// </summary>
    /// <returns></returns>
    private ZSBoomAbstract GetPosYNextCannon()
    {
        // May return null when no other active cannon is strictly higher.
        ZSBoomAbstract[] allBoom = FindObjectsOfType<ZSBoomAbstract>();
        ZSBoomAbstract nextBoom = null;
        // -5000 marks "none found yet". Example: self at y 0 and others at y 3, 1 and -2 picks the
        // one at y 1. Equal heights are excluded, and ties keep the first found.
        float nearestDistanceY = -5000;
        for (int i = 0; i < allBoom.Length; i++)
        {
            if (allBoom[i] != this)
            {
                float distanceY = allBoom[i].transform.position.y - this.transform.position.y;
                if (distanceY > 0)
                {
                    if (nearestDistanceY == -5000 || distanceY < nearestDistanceY)
                    {
                        nearestDistanceY = distanceY;
                        nextBoom = allBoom[i];
                    }
                }
            }
        }
        return nextBoom;
    }
    /// <summary>
    /// Registers events, resets subclass data, then wires the collider: collisions go to
    /// RegisterOnTrigger and trigger entries to m_callBackCollider. Only BoomRod may lack a
    /// collider without an error log.
    /// </summary>
    protected virtual void Awake()
    {
       
        EventRegistrar.Builder.RegistrarObject(EventNameList.e_PlayerEMISSION, this);//玩家发射
        EventRegistrar.Builder.RegistrarObject(EventNameList.e_ArriveLadderTarget, this);//玩家冲刺炮台
        EventRegistrar.Builder.RegistrarObject(EventNameList.On_RefreshSafeAnimation, this);
        EventRegistrar.Builder.RegistrarObject(EventNameList.On_PauseCannon, this);

        ResetData();
        m_animator = this.gameObject.GetComponentInChildren<Animator>();
        Collider collider = this.GetComponentInChildren<Collider>();
        if (collider)
        {
            m_triggerController = ZBoomOnTriggerController.Instance(collider.gameObject);
            m_triggerController.CollisionEnterBack = RegisterOnTrigger;
            m_triggerController.TriggerEnterBack = m_callBackCollider;
            
        }else if(!(this is BoomRod))
        {
            Debug.LogError(gameObject.name+" collider is null");
        }
        if (m_animator != null)
        {
            // Baseline speed for the bomb code's multipliers; it stays 0 when there is no
            // animator.
            m_AnimatorSpeed = m_animator.speed;
        }
        EventRegistrar.Builder.RegistrarObject(EventNameList.OnPlayerDeath, this);
        EventRegistrar.Builder.RegistrarObject(EventNameList.e_PausePlayer, this);
    }

    /// <summary>
    /// Death cancels any running bomb countdown and restores the animator speed.
    /// </summary>
    private void OnPlayerDeath(object mValue)
    {
        this.clear();
    }

    /// <summary>
    /// The payload must be a boxed bool: true stops the _onOpen tween and false plays it forward.
    /// e_PauseCannon below does the same for the cannon-only pause event.
    /// </summary>
    public virtual void e_PausePlayer(object mValue)
    {
        m_isPause = (bool)mValue;
        if (m_isPause)
        {
            tweenElement = ViewTools.StopTween(tweenElement, this.transform, TweentriggerType._onOpen, 0);
        }
        else
        {
            tweenElement = ViewTools.PlayForwardAsType(tweenElement, this.transform, TweentriggerType._onOpen, 0);
        }
    }

    public virtual void e_PauseCannon(object mValue)
    {
        m_isPause = (bool)mValue;
        if (m_isPause)
        {
            tweenElement = ViewTools.StopTween(tweenElement, this.transform, TweentriggerType._onOpen, 0);
        }
        else
        {
            tweenElement = ViewTools.PlayForwardAsType(tweenElement, this.transform, TweentriggerType._onOpen, 0);
        }
    }

    /// <summary>
    /// BoomRod never changes state. For a guide cannon, the rotate guide opens 0.3 s after loading
    /// and closes on launch; a launch within those 0.3 s keeps it from opening.
    /// </summary>
    public void SwitchBoomType(BoomType _boomType)
    {
        if (this is BoomRod)
        {
            return;
        }
        m_boomType = _boomType;
        switch (_boomType)
        {
            case BoomType.EMPTY_TYPE:
                OnEmpty();
                break;
            case BoomType.FULL_TYPE:
                OnFull();
                if(this is BoomDriRotation && (this as BoomDriRotation).isGuide)
                {
                    openGuideCoroutine = StartCoroutine(OpenGuide());
                }
                break;
            case BoomType.LAUNCH_TYPE:
                if (this is BoomDriRotation && (this as BoomDriRotation).isGuide)
                {
                    // A guide still waiting to open is dropped, so it cannot open after the launch.
                    if (openGuideCoroutine != null)
                    {
                        StopCoroutine(openGuideCoroutine);
                    }
                    ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<PlayViewModule>(ViewNames.PLAY_VIEW).CloseCannonRotateGuide();
                }
                OnLaunch();
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Latest pending OpenGuide; a second FULL before launch replaces the handle, and only that
    /// latest one is stopped.
    /// </summary>
    Coroutine openGuideCoroutine;

    /// <summary>
    /// Passes this cannon and its index to the play view after a 0.3 s wait.
    /// </summary>
    System.Collections.IEnumerator OpenGuide()
    {
        yield return new WaitForSeconds(0.3f);
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<PlayViewModule>(ViewNames.PLAY_VIEW).OpenCannonRotateGuide(this,m_index);
    }

    /// <summary>
    /// Selects the charge animations ("xuli"/"xulifashe") instead of load/emmision and the safe-pad
    /// load/emission effects. It only affects FULL and LAUNCH switches made after it is set.
    /// </summary>
    public void SetStorageCapacity(bool storageCapacity)
    {
        this.m_storageCapacity = storageCapacity;
    }

    /// <summary>
    /// Empty cannons listen again so the player can enter them.
    /// </summary>
    protected virtual void OnEmpty()
    {
        m_triggerController.IsListen = true;
    }
    /// <summary>
    /// A loaded cannon stops listening. Without safe-cannon mode, STARUP or RESPAWN games start the
    /// bomb countdown, except for guide rotation cannons. In safe mode it broadcasts
    /// On_RefreshSafeAnimation if the safe cannon has not yet played.
    /// </summary>
    protected virtual  void OnFull()
    {
        if (ZGameLauncher.instance.isDebugCannon)
        { 
            if(debugCannon == null)
            {
                debugCannon = this.gameObject.AddComponent<BoomDebug>();
            }
            else
            {
                debugCannon.cantUpdate = false;
            }
        }
        m_triggerController.IsListen = false;
        if (m_storageCapacity)
        {
            PlayAnimation("xuli");
        }
        else
        {
            PlayAnimation("load");
            if (m_EffectSafe != null)
            {
                m_EffectSafe.PlayLoad();
            }
        }
        if (!ZModuleManager.GetGameDataModule().IsSafeCannon)
        {
            if (ZModuleManager.GetGameController.m_gameType == GameType.STARUP || ZModuleManager.GetGameController.m_gameType == GameType.RESPAWN)
            {
                if(!(this is BoomDriRotation && (this as BoomDriRotation).isGuide))
                {
                    BombCountDown();
                }
            }
        }
        else
        {
            if(!ZModuleManager.GetGameController.isPlaySafeCannon)
            {
                EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshSafeAnimation, true);
            }
        }
    }
    /// <summary>
    /// Listening goes off at launch and WaitEmission turns it back on 0.1 s later, clearing any
    /// bomb timers. Random.Range with int bounds excludes the max, so one of the three launch
    /// sounds is picked.
    /// </summary>
    protected virtual void OnLaunch()
    {
        
        if (ZGameLauncher.instance.isDebugCannon)
        {
            if (debugCannon != null)
            {
                debugCannon.cantUpdate = true;
            }
        }

        m_triggerController.IsListen = false;
        StartCoroutine(WaitEmission());

        if (m_storageCapacity)
        {
            PlayAnimation("xulifashe");
        }
        else
        {
            PlayAnimation("emmision");
            if (m_EffectSafe != null)
            {
                m_EffectSafe.PlayEmission();
            }
        }
        CreateGunMuzzleEffect();
        // This sound depends only on a safe effect being attached, not on the storage-capacity
        // branch above.
        if (m_EffectSafe != null)
        {
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/daoju_Safe_Emission",1f);
        }
        string[] audioArray = new string[]
        {
           "PackFolder/Sound/CannonLaunch1",
           "PackFolder/Sound/CannonLaunch2",
           "PackFolder/Sound/CannonLaunch3"
        };
        int index = UnityEngine.Random.Range(0, audioArray.Length);


        ZAudioManager.Instantiate().PlayEffectAudio(audioArray[index], 0.3f);
    }
    IEnumerator WaitEmission()
    {
        yield return new WaitForSeconds(0.1f);
        this.clear();
        m_triggerController.IsListen = true;
    }
    /// <summary>
    /// Restarts the state on layer 0 at normalized time 0, so replaying the current state rewinds
    /// it.
    /// </summary>
    public void PlayAnimation(string animationName)
    {
        if (m_animator == null)
        {
            return;
        }
        m_animator.Play(animationName, 0, 0);
    }

    protected virtual void RegisterOnTrigger(Collision collision)
    {
    }

    /// <summary>
    /// Marks the cannon as processing. In spring mode a non-sprint cannon breaks: it deactivates
    /// (which runs OnDisable), spawns a box effect one unit along -z under the same parent, plays a
    /// sound, and sends no cannon events. Otherwise it dispatches OnProcessCannonEvent, then
    /// GetUseItem.
    /// </summary>
    protected virtual void m_callBackCollider(Collider collider)
    {
        m_isOnTriggerProcess = true;
        if (ZModuleManager.GetGameDataModule().IsSpring && !isSprintCatchRole)
        {
            this.gameObject.SetActive(false);
            GameObject boxEffect = PoolManager.instance.poolEffect.DoSpawnNew(this.GetBoxEffect(), null, 2f).gameObject;
            boxEffect.transform.position = this.gameObject.transform.position + new Vector3(0, 0, -1);
            boxEffect.transform.parent = this.gameObject.transform.parent;
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound", 0.3f);
            return;
        }
        if (this.isSprintCatchRole)
        {
            ZPlayerController.instance.SetCurrCannonNull();
        }
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventList.OnProcessCannonEvent, this));
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventList.GetUseItem, this));

    }
    /// <summary>
    /// 测试代码，接受可用判断
    /// </summary>
    public void TestAccept()
    {
        // The collider argument is not read by the base handler, so null is accepted here.
        this.m_callBackCollider(null);
    }
    /// <summary>
    /// Only an active sprint-catch cannon breaks, with the same effect and sound as the spring-mode
    /// break.
    /// </summary>
    public void e_ArriveLadderTarget(object mValue)
    {
        if(this.gameObject.activeSelf)
        {
            if(isSprintCatchRole)
            {
                this.gameObject.SetActive(false);
                GameObject boxEffect = PoolManager.instance.poolEffect.DoSpawnNew(this.GetBoxEffect(), null, 2f).gameObject;
                boxEffect.transform.position = this.gameObject.transform.position + new Vector3(0, 0, -1);
                boxEffect.transform.parent = this.gameObject.transform.parent;
                ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound", 0.3f);
            }
        }
    }

    /// <summary>
    /// 玩家发射
    /// </summary>
    /// <param name="mValue"></param>
    public void e_PlayerEMISSION(object mValue)
    {
        this.clear();
    }

    /// <summary>
    /// 转向
    /// </summary>
    public Quaternion AxialEuler(Quaternion rotation)
    {
        // m_initAngle is applied after rotation, as a local-space offset; with the default zero
        // angle the input comes back unchanged.
        return rotation * Quaternion.Euler(m_initAngle);
    }

    public void DestroyLocal()
    {
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Schedules BeforBombShrink after the configured beforBombShrinkTime; the guard stops repeated
    /// FULL switches from stacking invokes.
    /// </summary>
    public void BombCountDown()
    {
        if (!isInvokeBomb)
        {
            Invoke("BeforBombShrink", GetGameDataModule().getConfigData().beforBombShrinkTime);
            isInvokeBomb = true;
        }
    }
    public GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    /// <summary>
    /// Warning phase: spawns Effect_Cannon on the barrel, doubles the animator speed, plays Bomb
    /// and broadcasts chargeCountDown with 2 seconds. It raises the speed to triple after 1 s and
    /// explodes via BombShink after bombShrinkTime. Example baseline 1 goes to 2, then 3, then back
    /// to 1 in BombShink or clear.
    /// </summary>
    public void BeforBombShrink()
    {
        if (!isBeforBombShrink)
        {
            isBeforBombShrink = true;
            m_BombEffect = PoolManager.instance.poolEffect.DoSpawnNew("Effect_Cannon", null,2f).gameObject;
            m_BombEffect.transform.parent = m_barrel.transform;
            m_BombEffect.transform.localPosition = new Vector3(0, 0, -1);
            m_BombEffect.transform.localRotation = Quaternion.identity;
            m_animator.speed = 2 * m_AnimatorSpeed;
            PlayAnimation("Bomb");


            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventList.chargeCountDown, 2f));

            Invoke("changeAnimatorSpeed", 1f);

            Invoke("BombShink", GetGameDataModule().getConfigData().bombShrinkTime);
            // Drops any other BeforBombShrink still pending for this cannon.
            CancelInvoke("BeforBombShrink");
        }
    }


    /// <summary>
    /// 产生枪口效果
    /// </summary>
    protected void CreateGunMuzzleEffect()
    {
        // Any speed multiplier other than 1 selects the delayed muzzle effect.
        string effectName = ZGameController.speedMultiply == 1 ? "Effect_paokou_New" : "Effect_paokou_New_delay";

        GameObject muzzleEffect = PoolManager.instance.poolEffect.DoSpawnNew(effectName, null, 2f).gameObject;
        // The point 0.8 units along the barrel's local up, scaled by the barrel's transform; the
        // effect is parented to the cannon so it follows it.
        muzzleEffect.transform.position = m_barrel.transform.TransformPoint(0, 0.8f, 0f);
        muzzleEffect.transform.rotation = m_barrel.transform.rotation;
        muzzleEffect.transform.parent = this.transform;
    }

    /// <summary>
    /// Explosion: restores animator speed, spawns Effect_Boom, hides the barrel, shows the respawn
    /// screen as DEATH, sends level death analytics with "XXX" replaced, and ends the level with
    /// DELAY_OVER.
    /// </summary>
    public void BombShink()
    {
        Debug.Log("bomb name = " + gameObject.name);
        Debug.Log("BombShink");
        m_animator.speed = m_AnimatorSpeed;
        m_BombEffect = PoolManager.instance.poolEffect.DoSpawnNew("Effect_Boom", null, 2f).gameObject;
        m_BombEffect.transform.parent = this.gameObject.transform;
        m_BombEffect.transform.localPosition = new Vector3(0, 0, -1);
        m_BombEffect.transform.localRotation = Quaternion.identity;

        m_barrel.SetActive(false);
        ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.ShowRespawn(PlayerType.DEATH);
        if (ZPlayerController.instance.currLevel != null)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Level_XXX_Dead.Replace("XXX", ZPlayerController.instance.currLevel.name), "2");
            if (ZModuleManager.GetGameController.m_mathchType == MatchType.Level)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Chapter_XXX_Dead.Replace("XXX",
                         ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.ID.ToString()), "2");

                // These events combine the chapter-level id, a "_2_" separator and the player's
                // distance; the two after them send the id alone.
                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu, ZModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_2_"
                    + ZPlayerController.instance.PlayerDistance());
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu, ZModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_2_"
                    + ZPlayerController.instance.PlayerDistance());
                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu_wujindu, ZModuleManager.GetLevelDataModule().CurrChapter_LevelID);
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu_wujindu, ZModuleManager.GetLevelDataModule().CurrChapter_LevelID);
            }
        }

        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventList.OnLevelOver, OverType.DELAY_OVER));
        // Removes any further pending BombShink so only one explosion fires.
        CancelInvoke("BombShink");

        if (ZGameLauncher.instance.isDebugCannon)
        {
            if (debugCannon != null)
            {
                debugCannon.cantUpdate = true;
            }
        }
    }

   


    /// <summary>
    /// Re-enabling resets flags and subclass data and shows the barrel. BoomPerformance starts at
    /// end of frame only in automatic mode, and the safe pad is rebuilt after 0.1 s.
    /// </summary>
    public virtual void OnEnable()
    {
        m_isOnTriggerProcess = false;
        m_isPause = false;
        ResetData();
        ViewTools.setGameObjectActive(m_barrel,true);
        DoWaitPlay();
        StartCoroutine(YieldSafe());
    }

    /// <summary>
    /// Only in safe-cannon mode and not for BoomStaticAutoLaunch. The pad is parented to the barrel
    /// when there is one, and OnInitSafe gets true while the safe cannon has not played.
    /// </summary>
    IEnumerator YieldSafe()
    {
        yield return new WaitForSeconds(0.1f);
        if (!(this is BoomStaticAutoLaunch)
            && ZModuleManager.GetGameDataModule() != null  
            && ZModuleManager.GetGameDataModule().IsSafeCannon )
        {
            if (m_EffectSafe != null)
            {
                PoolManager.instance.poolEffect.DoDeSpawn(m_EffectSafe.transform);
                m_EffectSafe = null;
            }
            // After the block above m_EffectSafe is always null here, so a fresh pad is spawned
            // every time the outer condition holds.
            if (m_EffectSafe == null)
            {
                m_EffectSafe = PoolManager.instance.poolEffect.DoSpawnNew("Effect_dizuo", m_barrel != null ? m_barrel.transform : this.transform).GetComponent<Effect_Safe>();
                m_EffectSafe.OnInitSafe(!ZModuleManager.GetGameController.isPlaySafeCannon);
            }
        }

    }
    private void DoWaitPlay()
    {
        StartCoroutine(WaitPlay());
    }
    IEnumerator WaitPlay()
    {
        yield return new WaitForEndOfFrame();
        if (m_automatically)
        {
            BoomPerformance();
        }
    }

    /// <summary>
    /// Switching to EMPTY turns listening back on (BoomRod returns early from SwitchBoomType) and
    /// returns the safe pad to the pool.
    /// </summary>
    public virtual void OnDisable()
    {
        m_isOnTriggerProcess = false;
        SwitchBoomType(BoomType.EMPTY_TYPE);
        if (m_EffectSafe != null)
        {
            PoolManager.instance.poolEffect.DoDeSpawn(m_EffectSafe.transform);
            m_EffectSafe = null;
        }
    }
   
    /// <summary>
    /// Final bomb phase speed: three times the cached baseline.
    /// </summary>
    public void changeAnimatorSpeed()
    {
        m_animator.speed = 3 * m_AnimatorSpeed;
    }

    /// <summary>
    /// `this == null` uses Unity's overloaded equality and is true for a destroyed component, so
    /// late event callbacks do nothing. It resets both guards, cancels all three pending invokes
    /// and restores the speed.
    /// </summary>
    public void clear()
    {
        if (this == null)
        {
            return;
        }
        isInvokeBomb = false;
        isBeforBombShrink = false;
        if (IsInvoking("BeforBombShrink"))
        {
            CancelInvoke("BeforBombShrink");
        }
        if (IsInvoking("BombShink"))
        {
            CancelInvoke("BombShink");
        }
        if (m_animator != null)
        {
            m_animator.speed = m_AnimatorSpeed;
        }
        if (IsInvoking("changeAnimatorSpeed"))
        {
            CancelInvoke("changeAnimatorSpeed");
        }
    }


    /// <summary>
    /// Unlike clear, this leaves the animator speed and any pending changeAnimatorSpeed in place.
    /// </summary>
    public void PauseClearBomb()
    {

        if (IsInvoking("BeforBombShrink"))
        {
            CancelInvoke("BeforBombShrink");
        }
        if (IsInvoking("BombShink"))
        {
            CancelInvoke("BombShink");
        }
        isInvokeBomb = false;
        isBeforBombShrink = false;
    }

    /// <summary>
    /// Re-entering FULL reruns OnFull, which may start a new countdown and guide timer.
    /// </summary>
    public void PauseReturn()
    {
        SwitchBoomType(BoomType.FULL_TYPE);
        PlayAnimation("idle");
    }

    /// <summary>
    /// Returns the cannon to EMPTY, so it listens for the player again, and plays idle.
    /// </summary>
    public void JumpReset()
    {
        SwitchBoomType(BoomType.EMPTY_TYPE);
        PlayAnimation("idle");
    }

    /// <summary>
    /// Only active cannons with a safe pad replay its animation.
    /// </summary>
    void On_RefreshSafeAnimation(object mValue)
    {
        if(this.gameObject.activeSelf)
        {
            if(m_EffectSafe!=null)
            {
                m_EffectSafe.PlayAni();
            }
        }
    }

    /// <summary>
    /// Needs an animator; restores the baseline speed set in Awake.
    /// </summary>
    void On_Refresh_SpeedSlow(object mValue)
    {
        m_animator.speed = m_AnimatorSpeed;
    }

    /// <summary>
    /// The safe pad is recovered and despawned before the base recovery; in jsonMapTest mode the
    /// sprint-catch flag is also cleared.
    /// </summary>
    public override void OnRecovery()
    {

        if (m_EffectSafe != null)
        {
            m_EffectSafe.OnRecovery();
            PoolManager.instance.poolEffect.DoDeSpawn(m_EffectSafe.transform);
            m_EffectSafe = null;
        }

        if (ZGameLauncher.instance.jsonMapTest)
        {
            this.isSprintCatchRole = false;
        }
        base.OnRecovery();
    }
    /// <summary>
    /// Removes the six registrations made in Awake.
    /// </summary>
    void OnDestroy()
    {
        EventRegistrar.Builder.RemoveObject(EventNameList.e_PlayerEMISSION, this);
        EventRegistrar.Builder.RemoveObject(EventNameList.e_ArriveLadderTarget, this);
        EventRegistrar.Builder.RemoveObject(EventNameList.OnPlayerDeath, this);
        EventRegistrar.Builder.RemoveObject(EventNameList.e_PausePlayer, this);
        EventRegistrar.Builder.RemoveObject(EventNameList.On_RefreshSafeAnimation, this);
        EventRegistrar.Builder.RemoveObject(EventNameList.On_PauseCannon, this);
    }
    /// <summary>
    /// mValue must be a ZEventData; its id picks the handler, which receives m_eventObject, and
    /// unknown ids are ignored.
    /// </summary>
    public void OnTriggerEvent(object mValue)
    {
        ZEventData eventData = mValue as ZEventData;
        switch (eventData.m_eventId)
        {
           
            case (int)EventList.PlayerEMISSION:
                e_PlayerEMISSION(eventData.m_eventObject);
                break;

            case (int)EventList.ArriveLadderTarget:
                e_ArriveLadderTarget(eventData.m_eventObject);
                break;
            case (int)EventList.OnPlayerDeath:
                OnPlayerDeath(eventData.m_eventObject);
                break;

            case (int)EventList.OnPausePlayer:
                e_PausePlayer(eventData.m_eventObject);
                break;

            case (int)EventList.OnPauseCannon:
                e_PauseCannon(eventData.m_eventObject);
                break;

            case (int)EventList.On_RefreshSafeAnimation:
                On_RefreshSafeAnimation(eventData.m_eventObject);
                break;

            case (int)EventList.On_Refresh_SpeedSlow:
                On_Refresh_SpeedSlow(eventData.m_eventObject);
                break;

        }
    }

    /// <summary>
    /// Turning off automatic mode changes GetSubType, makes GetRotateData/GetMobileData return null
    /// when no tween component exists, and skips BoomPerformance on the next enable.
    /// </summary>
    public override void OnReset()
    {
        this.m_automatically = false;
    }
}
