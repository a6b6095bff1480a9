/*
 * Runs one game session: other systems send events that OperateEvent turns into calls, and
 * ChangeGameType drives the session through LOAD, STARUP, RESPAWN, OVER and ENDING, creating and
 * destroying the scene, player, buff, camera, input and edge controllers. A normal run goes LOAD
 * (scene built, plus the player in Level mode or role selection in Infinite mode), then STARUP
 * (player, buff controller, analytics and music started), then OVER or ENDING, which lead through
 * WaitOpenReport and DoOver to the report view. A death goes through ShowRespawn and the
 * YieldShowRespawn coroutine, which offers a skill respawn or a video/gold respawn, or else ends
 * the run; DoRespawn then sends RESPAWN back through the event manager. The static speedMultiply
 * is shared with other code. saveDistance, saveScore and the respawn counters carry state across
 * deaths within one session.
 */
using KEngine;
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Event receiver for the game session; OperateEvent is the entry point for ZEventManager events,
/// and the coroutines below need this MonoBehaviour to stay enabled.
/// </summary>
public class ZGameController : MonoBehaviour, ZEventExecute {
    /// <summary>
    /// Each call creates a new game object named "ZSController" with a fresh controller attached.
    /// </summary>
    public static ZGameController Builder() {
        GameObject controllerObject = new GameObject("ZSController");
        return controllerObject.AddComponent<ZGameController>();
    }

    /// <summary>
    /// Last score sent as a SCORE analytics event, so the same multiple of 5 is not reported twice;
    /// it is reset to 0 on LOAD and RESPAWN.
    /// </summary>
    private int m_loadSendScore = 0;
    //当前游戏模式
    public MatchType m_mathchType = MatchType.Level;

    public bool isShowViewGold = false;
    /// <summary>
    /// Height banked from earlier lives: ShowRespawn adds the barrel's y at each death, and
    /// GetPlayerDistance adds the live y to it. LOAD, OVER and ENDING clear it, but RESPAWN does
    /// not, so it builds up across respawns.
    /// </summary>
    public float saveDistance = 0f;
    public float saveScore = 0f;

    #region
    /// <summary>
    /// Deaths counted by YieldShowRespawn that did not yet lead to a respawn offer; a score of 10
    /// to 19 needs this to reach 2.
    /// </summary>
    private int RespawnFlag = 0;
    /// <summary>
    /// Number of video/gold respawn offers shown this session; DoShowRespawn passes the value
    /// before incrementing, so the first offer receives 0.
    /// </summary>
    private int respawnTimes = 0;
    /// <summary>
    /// LOAD sets this to 1, so a role skill can revive the player at most once per session.
    /// </summary>
    private int skillRespawnTimes = 0;
    public int ad_RespawnTimes = 0;
    public int RespawnTimes {
        get {
            return respawnTimes;
        }
    }

    /// <summary>
    /// Static global speed factor: 1 is normal, 0 is stopped by Speed_Stop, and 0.3 is used while
    /// the SlowTime buff is active.
    /// </summary>
    public static float speedMultiply = 1.0f;
    /// <summary>
    /// Vector3.back marks "no respawn point"; OnRoleDeathByWall sets a real point and
    /// SetRoleRespawnNull restores the marker.
    /// </summary>
    private Vector3 roleRespawnPoint = Vector3.back;

    public void Speed_Stop() {
        speedMultiply = 0f;
    }

    /// <summary>
    /// Resuming keeps slow motion if the SlowTime buff is still running, so speed goes back to 0.3
    /// rather than 1.
    /// </summary>
    public void Speed_ReturnNormal() {
        bool slowTime = ZBuffController.instance.HaveBuff(BuffType.SlowTime);
        speedMultiply = slowTime ? 0.3f : 1f;
    }

    public bool IsNormalSpeed() {
        // An exact float compare: it is true only when 1 was assigned, and false while stopped (0)
        // or slowed (0.3).
        return speedMultiply == 1f;
    }
    public bool isArriveLadder = false;
    public bool isLadderUping = false;
    public bool isPlaySafeCannon = false;

    public static int TempBoardCount = 0;//结算页面出现前有n个页面出现过 n==4就要刷新游戏图标
    /// <summary>
    /// Last level fraction reported to analytics, always stepped by 0.05 and rounded to 2 decimals
    /// by e_UpdateAllCount.
    /// </summary>
    private float levelProgress = 0f;//关卡进度
    /// <summary>
    /// Time.time used as the start of the level run; Time.time minus this value gives the elapsed
    /// seconds sent with progress events.
    /// </summary>
    private float levelTime = 0f;//进入关卡的时间
    private float levelTempSaveTime = 0f;//暂时存储关卡进入时间
    private bool levelTempOpenTime = false;//是否已经计算关卡进入时间



    private int arriveCannon = 0;
    /// <summary>
    /// Every set, including the reset to 0 on LOAD, broadcasts Refresh_ArriveCannon with the new
    /// count.
    /// </summary>
    public int ArriveCannon {
        get {
            return arriveCannon;
        }
        set {
            arriveCannon = value;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ArriveCannon, arriveCannon);
        }
    }

    #endregion

    #region

    // Rev ZGame Controller component, that contains all gameobject to manage
    /// <summary>
    /// 场景控制器
    /// </summary>
    private ZSceneController m_sceneController;
    /// <summary>
    /// DestroyController calls DestroyLocal on these controllers without clearing the fields (only
    /// m_opController is set to null), so these getters can return controllers that have already
    /// been torn down.
    /// </summary>
    public ZSceneController GetSceneController {
        get {
            return m_sceneController;
        }
    }
    /// <summary>
    ///   玩家控制器
    /// </summary>
    private ZPlayerController m_playerController;
    public ZPlayerController GetPlayerController {
        get {
            return m_playerController;
        }
    }
    /// <summary>
    /// 游戏Buff控制器
    /// </summary>
    private ZBuffController m_buffController;
    public ZBuffController GetBuffController {
        get {
            return m_buffController;
        }
    }
    /// <summary>
    /// 背景视角控制器
    /// </summary>
    private ZCameraController m_cameraController;
    public ZCameraController GetCameraController {
        get {
            return m_cameraController;
        }
    }

    private ZGameHandlerController m_opController;
    public ZGameHandlerController GetOpController {
        get {
            return m_opController;
        }
    }
    /// <summary>
    /// 数据模块
    /// </summary>
    public GameDataModule GetGameDataModule {
        // Looked up through the data system on every access rather than cached.
        get {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        }
    }

    public ReadExcelDataModule GetExcelDataModule {
        get {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<ReadExcelDataModule>(DataNames.ExcelDataModule);
        }
    }

    private ZEdgeController m_edgeController;

    /// <summary>
    /// Last state passed to ChangeGameType.
    /// </summary>
    public GameType m_gameType;

    /// <summary>
    /// Role selection component on the first cannon in Infinite mode; the LOCK_ROLE,
    /// SELECT_NEXT_ROLE and On_CloseGiftSelect events assume it has been assigned.
    /// </summary>
    public SelectRoleBehaviourScript selectScript;
    /// <summary>
    /// 改变游戏状态
    /// </summary>
    /// <param name="gameType"></param>
    public void ChangeGameType(GameType gameType) {
        m_gameType = gameType;
        // LOAD resets every per-session counter, rebuilds the scene and sub-controllers, then
        // creates the player in Level mode or the role selection in Infinite mode.
        if (gameType == GameType.LOAD) {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshPropsIcon, false);
            this.levelTempOpenTime = false;
            ZGameController.speedMultiply = 1f;
            levelProgress = 0f;
            ArriveCannon = 0;
            saveDistance = 0f;
            saveScore = 0f;
            respawnTimes = 0;
            m_loadSendScore = 0;
            ad_RespawnTimes = 0;
            isArriveLadder = false;
            isLadderUping = false;
            isPlaySafeCannon = false;
            skillRespawnTimes = 1;
            respawnTimes = 0;
            GetGameDataModule.InitDoubleCount();
            // Must run before the next line, because it creates m_opController (through
            // InitController) and the scene controller that GetFirstCannon reads.
            WaitInstantiate();
            m_opController.m_opListen.IsListen = true;
            GameDataModule.ClearVideoRespawnTimes();
            PropsDataModule.GetInstance.ClearBettleData();
            if (m_mathchType == MatchType.Level) {
                // On level ID 3, when that level is still locked and the "Watch_Video_Try_Role"
                // pref is set, role ID 8 is built instead of the current role.
                if (ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.ID == 3 && !ZModuleManager.GetLevelDataModule().IsUnLockLevel(3) && ModulePrefs.GetBool("Watch_Video_Try_Role", false)) {
                    m_playerController = ZPlayerController.Building(m_sceneController.GetFirstCannon().GetComponent<ZSBoomAbstract>(), 8);
                } else {
                    m_playerController = ZPlayerController.Building(m_sceneController.GetFirstCannon().GetComponent<ZSBoomAbstract>(), ZModuleManager.GetRoleDataModule().GetCurrRole().roleData.ID );
                }
                // In Level mode the new player is placed at (0, -1, 0).
                m_playerController.transform.position = new Vector3(0, -1f, 0);
            } else {
                // Infinite mode builds no player here; any existing selection script on the first
                // cannon is cleared, a new one is added, and the player is built later in STARUP.
                selectScript = m_sceneController.GetFirstCannon().gameObject.GetComponent<SelectRoleBehaviourScript>();
                if (selectScript != null) {
                    selectScript.Clear();
                    selectScript = null;
                }

                if (selectScript == null) {
                    selectScript = m_sceneController.GetFirstCannon().gameObject.AddComponent<SelectRoleBehaviourScript>();
                }
                // Moves the cannon up one level in the hierarchy to its grandparent; a cannon with
                // no parent stays at the root.
                selectScript.transform.SetParent(selectScript.transform.parent == null ? selectScript.transform.parent : selectScript.transform.parent.parent);
            }
            ZAudioManager.Instantiate().PlayNewBg("PackFolder/Sound/LoopBackGroundMusic_0");
        } else if (gameType == GameType.RESPAWN) {
            // Resumes the level clock after a death: if the run began at 10s and the player died
            // at 40s, OnPlayerDeath saved 30; respawning at 55s sets levelTime to 25, so at 60s
            // the elapsed time reads 35.
            levelTime = Time.time - levelTempSaveTime;
            ZModuleManager.GetGameDataModule().isRespawn = true;
            m_loadSendScore = 0;
            // Rebuilds the scene in respawn mode, which in Infinite mode reloads the map saved at
            // death and sends no NEXT_SCENE event.
            WaitInstantiate(true);
            m_opController.m_opListen.IsListen = true;
            if (m_mathchType == MatchType.Infinite) {
                selectScript = m_sceneController.GetFirstCannon().gameObject.GetComponent<SelectRoleBehaviourScript>();
                if (selectScript != null) {
                    selectScript.Clear();
                    selectScript = null;
                }
                if (selectScript == null) {
                    selectScript = m_sceneController.GetFirstCannon().gameObject.AddComponent<SelectRoleBehaviourScript>();
                }
            } else if (m_mathchType == MatchType.Level) {
                ZAudioManager.Instantiate().PlayBgMusic("PackFolder/Sound/BackGroundMusic");
                if (ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.ID == 3 && !ZModuleManager.GetLevelDataModule().IsUnLockLevel(3) && ModulePrefs.GetBool("Watch_Video_Try_Role", false)) {
                    // Rebuilds the player on the cannon recorded by the current
                    // ZPlayerController.instance (element name and cannon ID); these arguments are
                    // read before Building runs.
                    m_playerController = ZPlayerController.Building(m_sceneController.GetCannonAsID(ZPlayerController.instance.m_currentElementName, ZPlayerController.instance.m_currentCannonID), 8);
                } else {
                    m_playerController = ZPlayerController.Building(m_sceneController.GetCannonAsID(ZPlayerController.instance.m_currentElementName, ZPlayerController.instance.m_currentCannonID), ZModuleManager.GetRoleDataModule().GetCurrRole().roleData.ID);
                }
                m_sceneController.SetInduction(m_playerController.gameObject);
            }

            // Tells the start view to resume play, then attaches a new buff controller to the
            // player.
            ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).RespawnGame();
            m_buffController = ZBuffController.Building(m_playerController.gameObject);
        } else if (gameType == GameType.STARUP) {
            // STARUP restarts the level clock and creates a new cannon-timing tool that the
            // UPDATE_CANNON event uses.
            levelTime = 0f;
            m_timeInterval = new BoomTimeInterTool();
            if (this.selectScript != null) {
                selectScript.Clear();
            }
            if (m_mathchType == MatchType.Infinite) {
                // Infinite mode builds the player on the first cannon now that the role has been
                // chosen, and detaches it from its parent.
                m_playerController = ZPlayerController.Building(m_sceneController.GetFirstCannon().GetComponent<ZSBoomAbstract>(), ZModuleManager.GetRoleDataModule().GetCurrRole().roleData.ID);
                m_playerController.transform.parent = null;
            }
            m_sceneController.SetInduction(m_playerController.gameObject);
            m_buffController = ZBuffController.Building(m_playerController.gameObject);
            UmengUtils.m_builder.SendMessageByID(GAEventType.PLAYSTART);
            UmengUtils.m_builder.SendMessageByID(GAEventType.shiyongjueseid, GetGameDataModule.LastPlayRoleId.ToString());
            m_opController.m_opListen.IsListen = true;
            ZAudioManager.Instantiate().PlayBgMusic("PackFolder/Sound/BackGroundMusic");
            // Resets the camera x one frame later, keeping its y and z.
            KAsync.Start().WaitForFrames(1).Then(() => {
                Camera.main.transform.position = new Vector3(0.0f, Camera.main.transform.position.y, Camera.main.transform.position.z);
            });
        } else if (gameType == GameType.OVER) {
            // OVER stops effects and sound, resets speed and the banked distance and score, drops
            // the timing tool, stops camera following, and broadcasts the DEATH player state. It
            // then starts WaitOpenReport and cancels all buffs.
            ZEffectController.Builder().CloseAllEffect();
            speedMultiply = 1;
            saveDistance = 0f;
            saveScore = 0f;
            m_timeInterval = null;
            UmengUtils.m_builder.SendMessageByID(GAEventType.PLAYFINISH);
            m_cameraController.m_isListen = false;
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((byte)EventID.UPDATE_PLAYERTYPE, PlayerType.DEATH));
            ZAudioManager.Instantiate().StopSound();
            if (m_mathchType == MatchType.Infinite) {
                ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Fail", 0.1f);
                // Infinite mode also plays the fail sound and the current role's death sound.
                ZAudioManager.Instantiate().PlayEffectAudio(string.Format("PackFolder/Sound/{0}", ZModuleManager.GetRoleDataModule().GetCurrRole().roleData.audio_Die), 2f);
            }
            ZAudioManager.Instantiate().PlayNewBg("PackFolder/Sound/LoopBackGroundMusic_0");
            StartCoroutine(WaitOpenReport());
            System.GC.Collect();
            PropsDataModule.GetInstance.ClearBettleData();
            OnCancleBuff();
        } else if (gameType == GameType.ENDING) {
            ZEffectController.Builder().CloseAllEffect();
            ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().SaveData();
            speedMultiply = 1;
            saveDistance = 0f;
            saveScore = 0f;
            m_timeInterval = null;
            UmengUtils.m_builder.SendMessageByID(GAEventType.PLAYFINISH);
            m_cameraController.m_isListen = false;
            ZAudioManager.Instantiate().StopSound();
            ZAudioManager.Instantiate().PlayNewBg("PackFolder/Sound/LoopBackGroundMusic_0");
            StartCoroutine(WaitOpenReport());
            System.GC.Collect();
            PropsDataModule.GetInstance.ClearBettleData();
            OnCancleBuff();
        }
    }

    /// <summary>
    /// Called from WaitInstantiate, so each LOAD and RESPAWN creates a new camera, input handler
    /// and edge controller; input stays off until a later state turns it on.
    /// </summary>
    private void InitController() {
        m_cameraController = ZCameraController.Builder(Camera.main);
        m_opController = new ZGameHandlerController();
        m_opController.m_opListen.IsListen = false;
        m_edgeController = ZEdgeController.Builder();
    }

    /// <summary>
    /// Sends a cancellation for each of eight buff types, whether or not that buff is active.
    /// </summary>
    void OnCancleBuff() {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.Line);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.shield);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.doubleGold);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.doubleScore);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.JumpCannon1);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.JumpCannon3);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.sprint);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.SlowTime);
    }

    /// <summary>
    /// Creates a new scene controller and loads the map: a fresh map in Infinite mode, the map
    /// saved at death on an Infinite respawn, or the level map in Level mode. NEXT_SCENE is sent
    /// only for a fresh load.
    /// </summary>
    private void WaitInstantiate(bool mIsRespawn = false) {
        m_sceneController = ZSceneController.Builder();
        if (m_mathchType == MatchType.Infinite) {
            if (!mIsRespawn) {
                m_sceneController.LoadInstantiateMap();
            } else {
                // An Infinite respawn first loads the map data saved by YieldShowRespawn, then
                // calls LoadMap with null.
                DoLoadSaveMap();
                m_sceneController.LoadMap(null);
            }
        } else {
            m_sceneController.InitLevelMap(mIsRespawn);
        }
        InitController();
        if (!mIsRespawn)
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((byte)EventID.NEXT_SCENE));
    }

    /// <summary>
    /// Waits 0.8s, closes the play view, switches the camera to its OVER size and counts the board,
    /// then (after 2 more seconds in Infinite mode) calls DoOver, so the report comes after 0.8s in
    /// Level mode and 2.8s in Infinite mode.
    /// </summary>
    IEnumerator WaitOpenReport() {
        yield return new WaitForSeconds(0.8f);
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.PLAY_VIEW);
        //设置为 结束的状态
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((byte)EventID.UPDATE_CAMERASIZE, CameraSizeType.OVER));
        TempBoardCount += 1;
        if (m_mathchType == MatchType.Infinite) {
            yield return new WaitForSeconds(2f);
        }
        DoOver();
    }

    public LocalModels.Bean.Z_Ladder_Reward ladderUpReward;

    /// <summary>
    /// Tears down the controllers and clears the respawn flag. In Infinite mode, with the ladder
    /// unlocked, not at the top ladder, the score at least the ladder's instantScore and
    /// canOpenLadderUp set, it saves the history score and opens the ladder view instead of the
    /// report. That branch continues only when LadderUpResult is called.
    /// </summary>
    public void DoOver() {
        DestroyController();
        ZModuleManager.GetGameDataModule().isRespawn = false;
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.PLAY_VIEW);
        if (ZModuleManager.GetGameController.m_mathchType == MatchType.Infinite && GameDataModule.IsUnlockGameLadder()) {
            if (!ZModuleManager.GetLadderDataModule().LadderElement.IsHightLadder() && ZModuleManager.GetGameDataModule().AllCount >= ZModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore && ZModuleManager.GetGameDataModule().canOpenLadderUp) {
                ladderUpReward = ZModuleManager.GetLadderDataModule().LadderElement.GetUpReward;
                ZModuleManager.GetGameDataModule().SaveHistoryScore();
                // The history score has just been saved here, so the report view is told not to
                // save it again.
                ReportViewModule.cantSaveData = true;
                ZEntity<ZViewSystemManager>.GetEntity().OpenView("LadderInstantViewModule");
            } else {
                StartCoroutine(YieldDoOVer());
            }
        }
        else {
            StartCoroutine(YieldDoOVer());
        }
    }

    public void LadderUpResult() {
        StartCoroutine(YieldDoOVer());
    }

    /// <summary>
    /// Opens the report view, then after 0.1s counts the game over and runs DestroyController
    /// again, and after another 0.1s clears the gold flag and all effects.
    /// </summary>
    IEnumerator YieldDoOVer() {
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.REPORT_VIEW);
        yield return new WaitForSeconds(0.1f);
        GetExcelDataModule.UpdateGameOverTimes();
        DestroyController();
        yield return new WaitForSeconds(0.1f);
        isShowViewGold = false;
        ZEffectController.Builder().CloseAllEffect();
    }
    /// <summary>
    /// 缓存下以前的游戏数据
    /// </summary>
    private MapData saveCurrMapData = null;
    /// <summary>
    /// Death sequence: it records where the player died, stops the camera and scene, and waits
    /// about 1.72s in total (camera set to OVER after 0.78s). It then chooses, in order, a skill
    /// respawn, a video/gold respawn offer, or DoOver.
    /// </summary>
    IEnumerator YieldShowRespawn(PlayerType dieType) {
        ZAudioManager.Instantiate().PlayEffectAudio(string.Format("PackFolder/Sound/{0}", ZModuleManager.GetRoleDataModule().GetCurrRole().roleData.audio_Die), 2f);
        // The map data and the DIEMAPID analytics event (parent name of the cannon) are recorded
        // only when the scene's mapDataDic holds the element of the current cannon.
        MapElement deathMapElement = (GetPlayerController.GetCurrentCannonBase() != null) ? GetPlayerController.GetCurrentCannonBase().transform.GetComponentInParent<MapElement>() : null;
        if (deathMapElement != null && GetPlayerController != null && GetPlayerController.GetCurrentCannonBase() != null && GetSceneController.mapDataDic.ContainsKey(deathMapElement.gameObject)) {
            UmengUtils.m_builder.SendMessageByID(GAEventType.DIEMAPID, GetPlayerController.GetCurrentCannonBase().transform.parent.name);
            saveCurrMapData = GetSceneController.mapDataDic[deathMapElement.gameObject];
        }
        m_cameraController.m_isListen = false;
        if (m_sceneController != null) m_sceneController.enabled = false;
        if (dieType == PlayerType.DEATH) {
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((byte)EventID.UPDATE_PLAYERTYPE, dieType));
        }
        //等待一段时间等待发射完成
        yield return new WaitForSeconds(0.16f);
        //等待慢动作播放之后开始播放结算页面的动画
        yield return new WaitForSeconds(0.6f);
        yield return new WaitForSeconds(0.02f);
        //改变摄像机的状态由原来的放大为现在新的背景视角
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((byte)EventID.UPDATE_CAMERASIZE, CameraSizeType.OVER));
        yield return new WaitForSeconds(0.02f);
        yield return new WaitForSeconds(0.02f);
        ZEffectController.Builder().CloseAllEffect();
        yield return new WaitForSeconds(.8f);
        yield return new WaitForSeconds(0.1f);
        bool isSkillRespawn = false;
        // A skill respawn needs a remaining skill charge, saved map data, and a current role whose
        // unlocked special skill has ID 2.
        if (skillRespawnTimes > 0 && saveCurrMapData != null) {
            RoleDataElement currRole = ZModuleManager.GetRoleDataModule().GetCurrRole();
            if (currRole.skill_Special != null && currRole.skill_Special.ID == 2 && currRole.IsunLock_skillSpecial) {
                skillRespawnTimes--;
                ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.RESPAWN);
                ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<RespawnViewModule>(ViewNames.RESPAWN).DeploySkill();
                ZAudioManager.Instantiate().PlayNewBg("PackFolder/Sound/Dush_Respawn_sound");
                isSkillRespawn = true;
            }
        }


        // Trace: a score of 25 always gets an offer. A score of 12 gets one on the second such
        // death. In Infinite mode the last branch offers anyway, so every death with saved map
        // data reaches an offer. In Level mode a low score gets one only if PlayerDistance is
        // above 0.15, otherwise the run ends.
        if (!isSkillRespawn && saveCurrMapData != null) {
            RespawnFlag++;
            int allScore = (int)ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).AllCount;
            if (allScore >= 20) {
                RespawnFlag = 0;
                DoShowRespawn();
            } else if (RespawnFlag == 2 && allScore >= 10) {
                RespawnFlag = 0;
                DoShowRespawn();
            } else if (ZModuleManager.GetGameController.m_mathchType == MatchType.Level) {
                if (ZPlayerController.instance.PlayerDistance() > 0.15f) {
                    RespawnFlag = 0;
                    DoShowRespawn();
                } else {
                    DoOver();
                }
            } else if (ZModuleManager.GetGameController.m_mathchType == MatchType.Infinite) {
                RespawnFlag = 0;
                DoShowRespawn();
            }
            // Keeps the counter within 0 to 2: a Level-mode second death that ended the run starts
            // counting again from 0.
            if (RespawnFlag >= 2) RespawnFlag = 0;
        }
        if (saveCurrMapData == null) {
            DoOver();
        }
    }
    /// <summary>
    /// Opens the respawn view with video and gold options, passing the number of earlier offers so
    /// the view can adjust to repeated respawns.
    /// </summary>
    private void DoShowRespawn() {
        bool isVideoReady = IronSourceEvents.Instance.isReadyVideoAd();
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.RESPAWN);
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<RespawnViewModule>(ViewNames.RESPAWN).DeployVideoAndGold(respawnTimes);
        ZAudioManager.Instantiate().PlayNewBg("PackFolder/Sound/Dush_Respawn_sound");
        respawnTimes++;
    }

    /// <summary>
    /// Expects saveCurrMapData to have been captured at death; it forces the obstacle ID to 6000
    /// before reloading that map section.
    /// </summary>
    public void DoLoadSaveMap() {
        saveCurrMapData.obstacleId = 6000;//固定障碍物ID
        m_sceneController.LoadMap(saveCurrMapData);
    }


    /// <summary>
    /// Goes through the event manager; OperateEvent's UPDATE_GAMETYPE case turns this into
    /// ChangeGameType(RESPAWN).
    /// </summary>
    public void DoRespawn() {
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((byte)EventID.UPDATE_GAMETYPE, GameType.RESPAWN));
    }

    /// <summary>
    /// Stops sound, adds the current barrel height to saveDistance, takes a snapshot of the score,
    /// then starts the death coroutine.
    /// </summary>
    public void ShowRespawn(PlayerType dieType = PlayerType.DEATH) {
        ZAudioManager.Instantiate().StopSound();
        if (GetPlayerController != null && GetPlayerController.CurrentCannonBase != null && GetPlayerController.CurrentCannonBase.m_barrel != null) {
            saveDistance += GetPlayerController.CurrentCannonBase.m_barrel.transform.position.y;
        }
        saveScore = ZModuleManager.GetGameDataModule().AllCount;
        StartCoroutine(YieldShowRespawn(dieType));
    }

    /// <summary>
    /// Each case casts the event payload to the type that case expects; a payload of another type
    /// throws InvalidCastException.
    /// </summary>
    public void OperateEvent(ZEventData eventObject) {
        switch (eventObject.m_eventId) {
            case (int)EventID.UPDATE_PLAYERTYPE:
                if (m_playerController) {
                    PlayerType playType = (PlayerType)eventObject.m_eventObject;
                    m_playerController.SwitchType(playType);
                }
                break;
            case (int)EventID.UPDATE_CANNON:
                ZSBoomAbstract mCannon = (ZSBoomAbstract)eventObject.m_eventObject;
                ZPlayerController.isSwitchTriggerInvincible = false;
                SwitchTrigger.isTrigger = false;
                // Runs only when the cannon actually changes or the player is reflecting. The
                // first qualifying cannon records an enter time, and each later one closes the
                // previous interval and opens a new one; auto-launch static cannons are not timed.
                if (mCannon != m_playerController.GetCurrentCannonBase() || m_playerController.isReflecting) {
                    if (!(mCannon is BoomStaticAutoLaunch) && m_timeInterval != null && m_timeInterval.IsSend()) {
                        if (!m_timeInterval.IsHaveStartTime) {
                            m_timeInterval.RefreshEnterTime();
                            m_timeInterval.IsHaveStartTime = true;
                        } else {
                            m_timeInterval.RefreshFinishTime();
                            m_timeInterval.RefreshEnterTime();
                        }
                    }
                    m_playerController.SetCurrentCannonBase(mCannon);
                    this.m_edgeController.SetTarget(mCannon.gameObject);
                }
                break;
            case (int)EventID.UPDATE_GAMETYPE:
                GameType mGame = (GameType)eventObject.m_eventObject;
                ChangeGameType(mGame);
                break;
            case (int)EventID.PLAYER_CRASH:
                OverType mOverType = (OverType)eventObject.m_eventObject;
                GetPlayerController.CrashDeath(mOverType);
                break;
            case (int)EventID.UPDATE_LABLESCORE:
                int allScore = (int)GetGameDataModule.AllCount;
                // Reports each multiple of 5 once: 10 is sent, a repeat 10 or an 11 is ignored,
                // and 15 is sent. A score of 0 equals the reset value and is never sent.
                if (allScore % 5 == 0 && allScore != m_loadSendScore) {
                    UmengUtils.m_builder.SendMessageByID(GAEventType.SCORE, allScore.ToString());
                    m_loadSendScore = allScore;
                }
                break;
            case (int)EventID.UPDATE_LISTEN:
                if (GetOpController != null) {
                    GetOpController.m_opListen.IsListen = (bool)eventObject.m_eventObject;
                }
                break;
            case (int)EventID.UPDATE_BOMB:
                if (m_playerController != null) {
                    m_playerController.OnBomb((float)eventObject.m_eventObject);
                }
                break;
            case (int)EventID.UPDATE_CAMERATYPE:
                if (m_cameraController != null) {
                    m_cameraController.SwitchCameraType((CameraType)eventObject.m_eventObject);
                }
                break;
            case (int)EventID.UPDATE_CAMERASIZE:
                if (m_cameraController != null) {
                    m_cameraController.SwitchCameraType((CameraSizeType)eventObject.m_eventObject);
                }
                break;
            case (int)EventID.LOCK_ROLE:
                GetExcelDataModule.ResolveRole((int)(eventObject.m_eventObject));
                selectScript.UpdateUnLock((int)(eventObject.m_eventObject));
                break;
            // A local event ID is cast to int and handled in the same switch.
            case (int)EventLocalID.UNLOCK_ROLE_VIDEO:
                GetExcelDataModule.ResolveRoleAnyway((int)(eventObject.m_eventObject));
                GetGameDataModule.SetRoleReadyToUnlockID((int)(eventObject.m_eventObject));
                break;
            case (int)EventID.SELECT_NEXT_ROLE:
                selectScript.MatchNextUnlockedPosition();
                break;
            case (int)EventID.On_CloseGiftSelect://关掉或开启换时间场景时刷新一下角色是否能用状态
                selectScript.OpenGiftRefreshRoleState();
                break;
            case (int)EventID.On_ArriveCannonCount:
                // Increments through the property so the count refresh is broadcast.
                ArriveCannon += 1;
                break;
            case (int)EventID.UpdateThemeType:
                if (m_sceneController) {
                    m_sceneController.ChangeTheme((ThemeType)eventObject.m_eventObject);
                }
                break;
            case (int)EventID.Update_RolePosition:
                if (m_playerController != null) {
                    m_playerController.RefreshRolePosition(eventObject.m_eventObject);
                }
                break;
            default:
                break;
        }
    }

    private BoomTimeInterTool m_timeInterval;

    /// <summary>
    /// Players who cleared the first level start straight in Infinite mode with LOAD; otherwise
    /// nothing starts until OnEnterChapterLVL.
    /// </summary>
    void Start() {
        if (ZModuleManager.GetLevelDataModule().IsClearFirstLevel()) {
            m_mathchType = MatchType.Infinite;
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((byte)EventID.UPDATE_GAMETYPE, GameType.LOAD));
        }
    }
    /// <summary>
    /// Tears down all sub-controllers, then destroys this controller's own game object.
    /// </summary>
    public void DestroyLocal() {
        DestroyController();
        Destroy(this.gameObject);
    }
    /// <summary>
    /// 复活时展示广告时需要调用
    /// </summary>
    public void RespawnDestroyController() {
        DestroyController();
    }
    /// <summary>
    /// Calls DestroyLocal on each controller that exists; only the input handler reference is
    /// cleared afterwards.
    /// </summary>
    private void DestroyController() {
        if (m_playerController) {
            m_playerController.DestroyLocal();
        }
        if (m_buffController) {
            m_buffController.DestroyLocal();
        }
        if (m_sceneController) {
            m_sceneController.DestroyLocal();
        }
        if (m_opController != null) {
            m_opController.m_opListen.DestroyLocal();
            m_opController = null;
        }
        if (m_cameraController) {
            m_cameraController.DestroyLocal();
        }
        if (m_edgeController) {
            m_edgeController.DestroyLocal();
        }
    }
    private bool CheckViewVideo() {
        bool isVideoReady = IronSourceEvents.Instance.isReadyVideoAd();
        return isVideoReady;
    }
    /// <summary>
    /// Pauses the player and marks the ladder as reached and rising; the argument is ignored.
    /// </summary>
    public void e_ArriveLadderTarget(object mValue) {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_PausePlayer, true);
        isArriveLadder = true;
        isLadderUping = true;
    }

    public void On_RefreshSafeAnimation(object mValue) {
        isPlaySafeCannon = true;
    }

    /// <summary>
    /// Starts a chapter level: clears the saved respawn point, switches to Level mode, tears down
    /// the current controllers, recenters the camera x, and issues LOAD.
    /// </summary>
    public void OnEnterChapterLVL(object mValue) {
        //不计算复活死亡的地图刷新
        SetRoleRespawnNull();
        m_mathchType = MatchType.Level;
        DestroyController();
        Camera.main.transform.position = new Vector3(0.0f, Camera.main.transform.position.y, Camera.main.transform.position.z);
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((byte)EventID.UPDATE_GAMETYPE, GameType.LOAD));
    }

    /// <summary>
    /// ENDING is dispatched first, and the player is then switched to the EMISSIONSmall state.
    /// </summary>
    public void On_LevelEnding(object mValue) {
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((byte)EventID.UPDATE_GAMETYPE, GameType.ENDING));
        this.GetPlayerController.SwitchType(PlayerType.EMISSIONSmall);
    }

    public void On_CreateLevelMap(object mValue) {

    }

    /// <summary>
    /// Sends one 0.05 progress step per call while the player distance is below 1.1. A jump from 0
    /// to 0.2 reports 0.05 now and catches up on later calls. Rounding keeps values like 0.15
    /// exact, and the messages read "&lt;levelID&gt;_&lt;progress&gt;" and
    /// "&lt;levelID&gt;_&lt;progress&gt;_&lt;seconds&gt;".
    /// </summary>
    public void e_UpdateAllCount(object mValue) {
        if (GetPlayerController != null && GetPlayerController.PlayerCurrDistance() < 1.1f && GetPlayerController.PlayerCurrDistance() > levelProgress + 0.05f) {
            levelProgress += 0.05f;
            levelProgress = (float)Math.Round(levelProgress, 2);
            string progressMsg = ZModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_" + levelProgress;
            string progressTimeMsg = ZModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_" + levelProgress + "_" + ((int)(Time.time - levelTime));
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_jindu, progressMsg);
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_jindu_shijian, progressTimeMsg);
        }
    }

    public void OnPlayerDeath(object mValue) {
        // Saves the elapsed level seconds at death so RESPAWN can continue the clock from there.
        levelTempSaveTime = Time.time - levelTime;
    }

    public void e_PlayerEMISSION(object mValue) {
        // Only the first launch after LOAD starts the level clock.
        if (levelTempOpenTime == false) {
            this.levelTempOpenTime = true;
            levelTime = Time.time;
        }
    }

    /// <summary>
    /// Total height climbed: with 12.5 banked from earlier lives and the player now at y 3, this
    /// returns 15.5.
    /// </summary>
    public float GetPlayerDistance() {
        if (ZPlayerController.instance != null)
            return saveDistance + ZPlayerController.instance.transform.position.y;
        return saveDistance;
    }

    /// <summary>
    /// Sorts the wall's map element respawn points by height, highest first, and takes the first
    /// point below the wall, which is the highest one under it. Example: points at y 10, 5 and 2
    /// with the wall at 6 give 5. If no point is below the wall, the previous respawn point is
    /// kept.
    /// </summary>
    public void OnRoleDeathByWall(ObstacleWall wall) {
        roleDepthMap = wall.GetComponentInParent<MapElement>();
        System.Collections.Generic.List<Vector3> respawnPoints = new System.Collections.Generic.List<Vector3>();
        System.Collections.Generic.List<Transform> respawnPointListOrderByDescending = roleDepthMap.respawnPointList.OrderByDescending(s => s.position.y).ToList();
        for (int i = 0; i < respawnPointListOrderByDescending.Count; i++) {
            var respawnPoint = new Vector3();
            respawnPoint.x = respawnPointListOrderByDescending[i].position.x;
            respawnPoint.y = respawnPointListOrderByDescending[i].position.y;
            respawnPoint.z = respawnPointListOrderByDescending[i].position.z;
            respawnPoints.Add(respawnPoint);
        }

        for (int i = 0; i < respawnPoints.Count; i++) {
            if (respawnPoints[i].y < wall.transform.position.y) {
                roleRespawnPoint = respawnPoints[i];
                break;
            }
        }
    }

    public Vector3 GetRoleRespawnPoint() {
        return roleRespawnPoint;
    }

    public void SetRoleRespawnNull() {
        roleRespawnPoint = Vector3.back;
    }

    private MapElement roleDepthMap;
    private ZSBoomAbstract nextCannon;
    /// <summary>
    /// Picks the cannon in the element closest above the player; -5000 marks "none found yet". With
    /// the player at y 3 and cannons at 1, 4 and 8, the result is 4, and with no cannon above the
    /// player it is null.
    /// </summary>
    public void GetRocketEndMap(MapElement rocketEndMap) {
        var cannons = rocketEndMap.GetComponentsInChildren<ZSBoomAbstract>();

        nextCannon = null;
        float nearestDisY = -5000;
        for (int i = 0; i < cannons.Length; i++) {
            float disY = cannons[i].transform.position.y -
                          GetPlayerController.transform.position.y;
            if (disY > 0) {
                if (nearestDisY == -5000 || disY < nearestDisY) {
                    nearestDisY = disY;
                    nextCannon = cannons[i];
                }
            }
        }
    }
    public ZSBoomAbstract GetNextCannonByPlayPos() {
        return nextCannon;
    }
    #endregion
}
