using System;

/// <summary>
/// The player's game data: currencies, scores, run state, unlocks and the related timers.
/// Registered under DataNames.GAME.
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

    public void OperateEvent(ZEventData eventObject)
    {
        throw new System.NotImplementedException("issue 6");
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        throw new System.NotImplementedException("issue 6");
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
    /// A league promotion may be offered in this run.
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

    public LevelDataModule LevelDM
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    public BoxDataModule BoxDM
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    public ThemeDataModule ThemeDM
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    public int MainUIState
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
        set
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    /// <summary>
    /// Runs played in total.
    /// </summary>
    public int BoardCount
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
        set
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    public bool PullNextDay
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
        set
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    public int NextDayGiftState
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
        set
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    /// <summary>
    /// Timed star gifts collected.
    /// </summary>
    public int CurrentPackageID
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
        set
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    public int StarCount
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    /// <summary>
    /// Star count before the last change.
    /// </summary>
    public int OldStarCount
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    /// <summary>
    /// Diamond count before the last change.
    /// </summary>
    public int OldDiamonCount
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    public int GoldCount
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    /// <summary>
    /// Energy points.
    /// </summary>
    public int FatiguePoint
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    /// <summary>
    /// Score of the current run.
    /// </summary>
    public float AllCount
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    /// <summary>
    /// Height per score point.
    /// </summary>
    public float Dis_Rate
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    public int RoleReadyToUnlockID
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    public int LastPlayRoleId
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    public bool IsDoubleGold
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    public bool IsDoubleScore
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    /// <summary>
    /// The sprint buff is on.
    /// </summary>
    public bool IsSpring
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    public bool IsEquipShield
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    /// <summary>
    /// The safe-cannon prop is on.
    /// </summary>
    public bool IsSafeCannon
    {
        get
        {
            throw new System.NotImplementedException("issue 6");
        }
    }

    public static int GetGameStartTimes()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public static int GetGameTimes()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public static void SetGameTimes()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public static bool IsUnlockGameLadder()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public static void UnlockGameLadder()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public static bool IsShowRemoveAD()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public static bool IsUnlockMainBtn(GameStartViewModule.ViewState state)
    {
        throw new System.NotImplementedException("issue 6");
    }

    public static bool IsUnlockMainBtn_One()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public static void UnlockMainBtn(GameStartViewModule.ViewState vs)
    {
        throw new System.NotImplementedException("issue 6");
    }

    public static bool IsUnlockBoxColumn()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public static void UnlockBoxColumn()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public static bool IsCanVideoRespawn()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public static void VideoRespawnOnce()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public static void ClearVideoRespawnTimes()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public ConfigData getConfigData()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public int GetDiamond()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public void ChangeDiamond(int value)
    {
        throw new System.NotImplementedException("issue 6");
    }

    public void SetStarCount(int value)
    {
        throw new System.NotImplementedException("issue 6");
    }

    public void SetRoleReadyToUnlockID(int roleID)
    {
        throw new System.NotImplementedException("issue 6");
    }

    public int HistoryScore()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public bool SaveHistoryScore()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public int GetMaxScore()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public void SetMaxScore(int score)
    {
        throw new System.NotImplementedException("issue 6");
    }

    public void GetFirstLoginTime()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public bool IsNextDay()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public TimeSpan GetNextDayTimeSpan()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public bool IsCanPackage()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public bool IsFinishPackage()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public TimeSpan GetPackageTimeSpan()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public bool IsHaveUnlocked()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public bool IsSliderEffect()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public bool CanShareReward()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public void ShowAd()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public void InitDoubleCount()
    {
        throw new System.NotImplementedException("issue 6");
    }

    public void SetIsDoubleGold(bool value)
    {
        throw new System.NotImplementedException("issue 6");
    }

    public void SetIsSpring(bool value)
    {
        throw new System.NotImplementedException("issue 6");
    }

    public bool isReadSimpleWave()
    {
        throw new System.NotImplementedException("issue 6");
    }
}
