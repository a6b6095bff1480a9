using System;
using UnityEngine;

/// <summary>
/// The player's game data: currencies, scores, run state, unlocks and the related timers.
/// Registered under DataNames.GAME. What a player owns is kept in ModulePrefs; every star change
/// goes through event 21 (EventID.GAME_STAR_COUNT, the new total), so the views hear it too.
/// </summary>
public class GameDataModule : IZDataInterface, ZEventExecute
{
    /// <summary>
    /// The two bomb countdown times of a loaded cannon (ZSBoomAbstract).
    /// </summary>
    public class ConfigData
    {
        /// <summary>
        /// Seconds from loading to the bomb warning.
        /// </summary>
        public float beforBombShrinkTime;
        /// <summary>
        /// Seconds from the warning to the explosion.
        /// </summary>
        public float bombShrinkTime;
    }

    public string GetName()
    {
        return DataNames.GAME;
    }

    /// <summary>
    /// Counts this start of the game and listens to the run (game type, the cannon that caught the
    /// player, star and gold totals) and to the buffs that change the run flags.
    /// </summary>
    public void RegisterEvents(ZEventManager eventSystem)
    {
        ModulePrefs.SetInt("GameStartTimes", GetGameStartTimes() + 1);
        eventSystem.EventRegister((int)EventID.UPDATE_GAMETYPE, this);
        eventSystem.EventRegister((int)EventID.UPDATE_CANNON, this);
        eventSystem.EventRegister((int)EventID.GAME_STAR_COUNT, this);
        eventSystem.EventRegister((int)EventID.GAME_GOLD_COUNT, this);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffRegister, buff => OnBuff(buff, true));
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffCancellation, buff => OnBuff(buff, false));
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RemoveADSucess, paid => ModulePrefs.SetBool("RemoveAD", true));
    }

    public void OperateEvent(ZEventData eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case (int)EventID.UPDATE_GAMETYPE:
                if ((GameType)eventObject.m_eventObject == GameType.LOAD)
                {
                    m_allCount = 0;
                    m_topHeight = 0;
                    m_goldCount = 0;
                    playerPosition_Y = 0;
                    canOpenLadderUp = true;
                    m_readSimpleWave = ZModuleManager.GetGameController.m_mathchType == MatchType.Infinite && HistoryScore() == 0;
                }
                break;
            case (int)EventID.UPDATE_CANNON:
                OnCannonReached(((ZSBoomAbstract)eventObject.m_eventObject).transform.position.y);
                break;
            case (int)EventID.GAME_STAR_COUNT:
                m_oldStarCount = StarCount;
                ModulePrefs.SetInt("StarCount", (int)eventObject.m_eventObject);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshStar, StarCount);
                break;
            case (int)EventID.GAME_GOLD_COUNT:
                m_goldCount = (int)eventObject.m_eventObject;
                break;
        }
    }

    /// <summary>
    /// The score counts the height climbed: Dis_Rate points per 3 units (ZSceneController places its
    /// ladder markers by the same rate), twice as many under double score. Heights add up across
    /// respawns through the game controller's saveDistance.
    /// </summary>
    private void OnCannonReached(float y)
    {
        playerPosition_Y = Mathf.Max(playerPosition_Y, y);
        float height = ZModuleManager.GetGameController.saveDistance + y;
        if (height <= m_topHeight)
        {
            return;
        }
        m_allCount += (height - m_topHeight) * Dis_Rate / 3f * (IsDoubleScore ? 2 : 1);
        m_topHeight = height;
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.UPDATE_LABLESCORE));
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_UpdateAllCount, AllCount);
    }

    private void OnBuff(object buff, bool on)
    {
        switch ((BuffType)buff)
        {
            case BuffType.doubleScore:
                IsDoubleScore = on;
                break;
            case BuffType.shield:
            case BuffType.Shield:
                IsEquipShield = on;
                break;
        }
    }

    public static bool isCanShowBanner;

    /// <summary>
    /// Runs played since the game started.
    /// </summary>
    public int tempBoardCount;

    /// <summary>
    /// The current run was continued after a death.
    /// </summary>
    public bool isRespawn;

    public bool isRespawnVideo;

    public bool isMaxScore;

    /// <summary>
    /// A league promotion may be offered in this run (set at each run's start).
    /// </summary>
    public bool canOpenLadderUp;

    /// <summary>
    /// Page of the main menu on show.
    /// </summary>
    public GameStartViewModule.ViewState curViewState;

    public int roleLvl;

    /// <summary>
    /// Height the player reached in the last run.
    /// </summary>
    public float playerPosition_Y;

    /// <summary>
    /// The safe-cannon prop is on (BuffNewCannon).
    /// </summary>
    public bool IsSafeCannon;

    private float m_allCount;
    private float m_topHeight;
    private int m_goldCount;
    private int m_oldStarCount;
    private int m_oldDiamonCount;
    private int m_doubleGoldCount;
    private bool m_isSpring;
    private bool m_readSimpleWave;
    private int m_roleReadyToUnlockID = -1;
    private static int m_videoRespawnTimes;
    private ThemeDataModule m_themeDM;
    private ConfigData m_configData = new ConfigData { beforBombShrinkTime = 3f, bombShrinkTime = 2f };

    public LevelDataModule LevelDM
    {
        get
        {
            return ZModuleManager.GetLevelDataModule();
        }
    }

    public BoxDataModule BoxDM
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule);
        }
    }

    public ThemeDataModule ThemeDM
    {
        get
        {
            if (m_themeDM == null)
            {
                m_themeDM = new ThemeDataModule();
            }
            return m_themeDM;
        }
    }

    /// <summary>
    /// 1 while the main menu is open.
    /// </summary>
    public int MainUIState { get; set; }

    /// <summary>
    /// Runs played in total.
    /// </summary>
    public int BoardCount
    {
        get
        {
            return ModulePrefs.GetInt("BoardCount", 0);
        }
        set
        {
            ModulePrefs.SetInt("BoardCount", value);
        }
    }

    /// <summary>
    /// The next-day gift was taken.
    /// </summary>
    public bool PullNextDay
    {
        get
        {
            return ModulePrefs.GetBool("PullNextDay", false);
        }
        set
        {
            ModulePrefs.SetBool("PullNextDay", value);
        }
    }

    /// <summary>
    /// 1 once the next-day gift could be taken.
    /// </summary>
    public int NextDayGiftState
    {
        get
        {
            return ModulePrefs.GetInt("NextDayGiftState", 0);
        }
        set
        {
            ModulePrefs.SetInt("NextDayGiftState", value);
        }
    }

    /// <summary>
    /// ID (Z_Timegift_Time) of the next timed star gift; one more than those collected.
    /// </summary>
    public int CurrentPackageID
    {
        get
        {
            return ModulePrefs.GetInt("CurrentPackageID", 1);
        }
        set
        {
            ModulePrefs.SetInt("CurrentPackageID", value);
        }
    }

    public int StarCount
    {
        get
        {
            return ModulePrefs.GetInt("StarCount", 0);
        }
    }

    /// <summary>
    /// Star count before the last change.
    /// </summary>
    public int OldStarCount
    {
        get
        {
            return m_oldStarCount;
        }
    }

    /// <summary>
    /// Diamond count before the last change.
    /// </summary>
    public int OldDiamonCount
    {
        get
        {
            return m_oldDiamonCount;
        }
    }

    /// <summary>
    /// Stars picked up in the current run.
    /// </summary>
    public int GoldCount
    {
        get
        {
            return m_goldCount;
        }
    }

    /// <summary>
    /// Energy points; a new player has the most.
    /// </summary>
    public int FatiguePoint
    {
        get
        {
            return ModulePrefs.GetInt("FatiguePoint", GameDefine.MaxFatiguePoint);
        }
    }

    /// <summary>
    /// Score of the current run.
    /// </summary>
    public float AllCount
    {
        get
        {
            return m_allCount;
        }
    }

    /// <summary>
    /// Score points per 3 units of height.
    /// </summary>
    public float Dis_Rate
    {
        get
        {
            return 1f;
        }
    }

    /// <summary>
    /// Role freed by a video, to be selected when the main menu opens; -1 for none.
    /// </summary>
    public int RoleReadyToUnlockID
    {
        get
        {
            return m_roleReadyToUnlockID;
        }
    }

    public int LastPlayRoleId
    {
        get
        {
            return ZModuleManager.GetRoleDataModule().RoleSelectedID;
        }
    }

    public bool IsDoubleGold
    {
        get
        {
            return m_doubleGoldCount > 0;
        }
    }

    public bool IsDoubleScore { get; private set; }

    /// <summary>
    /// The sprint buff is on.
    /// </summary>
    public bool IsSpring
    {
        get
        {
            return m_isSpring;
        }
    }

    public bool IsEquipShield { get; private set; }

    public static int GetGameStartTimes()
    {
        return ModulePrefs.GetInt("GameStartTimes", 0);
    }

    /// <summary>
    /// Games finished (report screens shown).
    /// </summary>
    public static int GetGameTimes()
    {
        return ModulePrefs.GetInt("GameTimes", 0);
    }

    public static void SetGameTimes()
    {
        ModulePrefs.SetInt("GameTimes", GetGameTimes() + 1);
    }

    public static bool IsUnlockGameLadder()
    {
        return ModulePrefs.GetBool("UnlockGameLadder", false);
    }

    public static void UnlockGameLadder()
    {
        ModulePrefs.SetBool("UnlockGameLadder", true);
    }

    /// <summary>
    /// Ads are shown: the removal of ads was not bought.
    /// </summary>
    public static bool IsShowRemoveAD()
    {
        return !ModulePrefs.GetBool("RemoveAD", false);
    }

    public static bool IsUnlockMainBtn(GameStartViewModule.ViewState state)
    {
        return ModulePrefs.GetBool("UnlockMainBtn_" + state, false);
    }

    /// <summary>
    /// Some main button (tab) is unlocked.
    /// </summary>
    public static bool IsUnlockMainBtn_One()
    {
        return IsUnlockMainBtn(GameStartViewModule.ViewState.StoreView) || IsUnlockMainBtn(GameStartViewModule.ViewState.RoleView)
            || IsUnlockMainBtn(GameStartViewModule.ViewState.ThemeView) || IsUnlockMainBtn(GameStartViewModule.ViewState.OptionsView);
    }

    public static void UnlockMainBtn(GameStartViewModule.ViewState vs)
    {
        ModulePrefs.SetBool("UnlockMainBtn_" + vs, true);
    }

    public static bool IsUnlockBoxColumn()
    {
        return ModulePrefs.GetBool("UnlockBoxColumn", false);
    }

    public static void UnlockBoxColumn()
    {
        ModulePrefs.SetBool("UnlockBoxColumn", true);
    }

    /// <summary>
    /// A video respawn is offered once per run.
    /// </summary>
    public static bool IsCanVideoRespawn()
    {
        return m_videoRespawnTimes < 1;
    }

    public static void VideoRespawnOnce()
    {
        m_videoRespawnTimes++;
    }

    public static void ClearVideoRespawnTimes()
    {
        m_videoRespawnTimes = 0;
    }

    public ConfigData getConfigData()
    {
        return m_configData;
    }

    public int GetDiamond()
    {
        return ModulePrefs.GetInt("Diamond", 0);
    }

    /// <summary>
    /// Adds value diamonds (a negative value spends) and raises Refresh_diamond with the new total.
    /// </summary>
    public void ChangeDiamond(int value)
    {
        m_oldDiamonCount = GetDiamond();
        ModulePrefs.SetInt("Diamond", m_oldDiamonCount + value);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_diamond, GetDiamond());
    }

    /// <summary>
    /// Sets the star total to value, through event 21.
    /// </summary>
    public void SetStarCount(int value)
    {
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.GAME_STAR_COUNT, value));
    }

    public void SetRoleReadyToUnlockID(int roleID)
    {
        m_roleReadyToUnlockID = roleID;
    }

    /// <summary>
    /// Best score of the endless runs, as saved by SaveHistoryScore.
    /// </summary>
    public int HistoryScore()
    {
        return ModulePrefs.GetInt("HistoryScore", 0);
    }

    /// <summary>
    /// Saves the run's score as the best when it beats it; true when it did.
    /// </summary>
    public bool SaveHistoryScore()
    {
        ZModuleManager.GetLadderDataModule().AddScore((int)AllCount);
        if ((int)AllCount <= HistoryScore())
        {
            return false;
        }
        ModulePrefs.SetInt("HistoryScore", (int)AllCount);
        return true;
    }

    public int GetMaxScore()
    {
        return ModulePrefs.GetInt("MaxScore", 0);
    }

    /// <summary>
    /// Keeps score as the maximum when it beats it, and marks the new best (isMaxScore).
    /// </summary>
    public void SetMaxScore(int score)
    {
        if (score > GetMaxScore())
        {
            ModulePrefs.SetInt("MaxScore", score);
            isMaxScore = true;
        }
    }

    /// <summary>
    /// Saves now as the first login time when none is saved.
    /// </summary>
    public void GetFirstLoginTime()
    {
        if (!ModulePrefs.HasKey("FirstLoginTime"))
        {
            ModulePrefs.SetString("FirstLoginTime", DateTime.Now.Ticks.ToString());
        }
    }

    /// <summary>
    /// The day after the first login has come.
    /// </summary>
    public bool IsNextDay()
    {
        return GetNextDayTimeSpan() <= TimeSpan.Zero;
    }

    /// <summary>
    /// Time left until the day after the first login.
    /// </summary>
    public TimeSpan GetNextDayTimeSpan()
    {
        GetFirstLoginTime();
        return new DateTime(long.Parse(ModulePrefs.GetString("FirstLoginTime", ""))).Date.AddDays(1) - DateTime.Now;
    }

    /// <summary>
    /// The timed star gift's wait is over.
    /// </summary>
    public bool IsCanPackage()
    {
        return GetPackageTimeSpan() <= TimeSpan.Zero;
    }

    /// <summary>
    /// Every timed star gift was collected.
    /// </summary>
    public bool IsFinishPackage()
    {
        return ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Timegift_TimeModelInstance().GetElementById(CurrentPackageID) == null;
    }

    /// <summary>
    /// Time left before the next timed star gift: its Time (minutes) after the last one was taken.
    /// </summary>
    public TimeSpan GetPackageTimeSpan()
    {
        int minutes = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Timegift_TimeModelInstance().GetElementById(CurrentPackageID).Time;
        DateTime last = ZModuleManager.GetExcelDataModule().LastLoginTime;
        return last == DateTime.MinValue ? TimeSpan.Zero : last.AddMinutes(minutes) - DateTime.Now;
    }

    /// <summary>
    /// Some role can now be unlocked with the stars the player has.
    /// </summary>
    public bool IsHaveUnlocked()
    {
        foreach (RoleDataElement role in ZModuleManager.GetRoleDataModule().dicRole.Values)
        {
            if (role.canUnlock && role.roleData.unlock_level > 0 && role.roleData.needStar <= StarCount)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A drag steps the theme carousel (no setting turns it off).
    /// </summary>
    public bool IsSliderEffect()
    {
        return true;
    }

    /// <summary>
    /// The share reward was not taken yet.
    /// </summary>
    public bool CanShareReward()
    {
        return !ModulePrefs.GetBool("ShareReward", false);
    }

    /// <summary>
    /// An interstitial after a run, unless the removal of ads was bought.
    /// </summary>
    public void ShowAd()
    {
        if (IsShowRemoveAD() && IronSource.Agent.isInterstitialReady())
        {
            IronSource.Agent.showInterstitial();
        }
    }

    public void InitDoubleCount()
    {
        m_doubleGoldCount = 0;
        IsDoubleScore = false;
    }

    /// <summary>
    /// Counts the double-gold buffs on (true) and off (false).
    /// </summary>
    public void SetIsDoubleGold(bool value)
    {
        m_doubleGoldCount = Mathf.Max(0, m_doubleGoldCount + (value ? 1 : -1));
    }

    public void SetIsSpring(bool value)
    {
        m_isSpring = value;
    }

    /// <summary>
    /// A new player's first endless runs (no best score yet) start with the simple waves
    /// (Z_Cannon_wave2): true once per run, for its first section; ZSceneController then goes on
    /// through them by itself.
    /// </summary>
    public bool isReadSimpleWave()
    {
        bool read = m_readSimpleWave;
        m_readSimpleWave = false;
        return read;
    }
}
