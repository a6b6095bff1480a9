/*
 * Keeps one persistent countdown for the chest that is currently unlocking. Each second it ticks
 * the countdown down, and when the countdown reaches zero it hands the chest to the box data
 * module as unlocked and broadcasts box_refreshTime. Only the first Init call does any work: it
 * subscribes to box_startTimer, loads the unlocking chest, finishes it if its time is already up,
 * starts the one-second tick and applies any offline time. On pause or quit it writes the
 * wall-clock ticks and the remaining seconds to PlayerPrefs. On resume it subtracts the elapsed
 * seconds, and the same tick and pause hooks also drive the shop and homepage gift modules.
 */
using UnityEngine;
using System;

public class BoxManager : MonoBehaviour {

    public static BoxManager Instance;
    /// <summary>
    /// Static and never cleared, so every later copy destroys itself in Awake and Instance keeps
    /// pointing at the first one.
    /// </summary>
    static bool isExist;

    /// <summary>
    /// Seconds remaining on curBoxDataInfo. It is decremented together with the chest's own
    /// leftTime, so the two stay equal while counting.
    /// </summary>
    int leftTime;

    public GameDataModule GameDM
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        }
    }

    public HomepageGiftDataModule HomePageDM
    {get{return  ZEntity<ZDataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift);}}

    void Awake()
    {
        if (isExist)
        {
            Destroy(this.gameObject);
            return;
        }

        isExist = true;
        DontDestroyOnLoad(this.gameObject);

        Instance = this;
    }

    BoxDataInfo curBoxDataInfo;

    bool isInit;

    public void Init()
    {
        if (isInit) return;
        isInit = true;

        //开始倒计时
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.box_startTimer, OnStartTimer);

        curBoxDataInfo = GetBoxDataInfo_Unlocking();

        leftTime = GetLeftTime();

        // A chest whose time ran out while the app was closed is finished here instead of staying
        // in the Unlocking state at zero.
        if (curBoxDataInfo != null && leftTime <= 0)
        {
            SaveCurBoxData();
        }
        // The method is invoked by its string name, so renaming OnUpdateOfFrame stops the tick
        // without any error. The first call comes after 0.1 s, then one call per second.
        InvokeRepeating("OnUpdateOfFrame", 0.1f, 1f);

        // Subtracts the time spent away since the last stored pause, using the PlayerPrefs keys.
        OnResume();
    }




    void OnUpdateOfFrame()
    {
        if (IsTimer())//计时中
        {
            leftTime--;
            curBoxDataInfo.leftTime--;

            if (leftTime <= 0)
            {
                leftTime = curBoxDataInfo.leftTime = 0;

                SaveCurBoxData();
            }

            EventDispatcher.Instance.InvokeTrigger(EventNameList.box_refreshTime, leftTime);
        }

        // The shop and homepage modules tick every second whether or not a chest is counting.
        ShopDataModule.UpdateOneSec();

        HomePageDM.UpdateOneSec();
    }

    void OnDisable()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.box_startTimer, OnStartTimer);
    }

    void OnStartTimer(object data)
    {
        curBoxDataInfo = GetBoxDataInfo_Unlocking();

        if (curBoxDataInfo != null)
        {
            // The countdown restarts from the chest's stored seconds rather than carrying on from
            // the previous chest's value.
            leftTime = curBoxDataInfo.leftTime;
        }
    } 

    void OnApplicationPause(bool isPaused)
    {
        if (isPaused)
        {
            OnPause();
        }
        else
        {
            OnResume();
        }
    }

    void OnPause()
    {
        SavePauseData();

        if (IsTimer() && leftTime > 0)
        {
            NotifiyManager.SendNotification(NotifiyManager.boxNotifiyID, leftTime, ZLanguageManager.GetInfoByID(1054));
        }

        ShopDataModule.OnPause();

        if (HomePageDM != null)
        {
            HomePageDM.OnPause();
        }
    }

    void OnApplicationQuit()
    {
        SavePauseData();
    }

    void OnResume()
    {
        ToAddIntervalEnergy();

        NotifiyManager.CancelNotification(NotifiyManager.boxNotifiyID);

        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnResume, true);

        ShopDataModule.OnResume();

        if (HomePageDM != null)
        {
            HomePageDM.OnResume();
        }
    }

    string key_pause = "key_pause_t";
    string key_left = "key_left_t";

    void SavePauseData()
    {
        // The ticks are stored as a string because PlayerPrefs has no 64-bit integer setter.
        PlayerPrefs.SetString(key_pause, GetTimeNowTicks() + "");
        PlayerPrefs.SetInt(key_left, leftTime);
        GameDM.BoxDM.SaveBoxColumnData();

        if (HomePageDM != null)
        {
            HomePageDM.OnPause();
        }
    }

    void DeletePauseData()
    {
        PlayerPrefs.DeleteKey(key_pause);
        PlayerPrefs.DeleteKey(key_left);
    }

    void ToAddIntervalEnergy()
    {
        // With no counting chest, the stored pause keys are left untouched and no time is
        // subtracted.
        if (!IsTimer())
        {
            return;
        }

        string dateTicksStr = PlayerPrefs.GetString(key_pause, string.Empty);
        if (string.IsNullOrEmpty(dateTicksStr))
        {
            return;
        }
        try
        {
            long OldDateTicks = long.Parse(dateTicksStr);

            long NowDateTicks = GetTimeNowTicks();


            TimeSpan oldTimeSpan = new TimeSpan(OldDateTicks);
            TimeSpan newTimeSpan = new TimeSpan(NowDateTicks);

            // DateTime ticks are 100 ns units and TotalSeconds converts them. For example, a pause
            // at 10:00:00 and a resume at 10:02:30 gives 150 s, so 200 left becomes 50, while 100
            // left clamps to 0 and finishes the chest.
            int intervalSeconds = (int)(newTimeSpan.TotalSeconds - oldTimeSpan.TotalSeconds);

            leftTime -= intervalSeconds;
            leftTime = (int)Mathf.Clamp(leftTime, 0, float.PositiveInfinity);

            EventDispatcher.Instance.InvokeTrigger(EventNameList.box_refreshTime, leftTime);

            if (curBoxDataInfo != null)
            {
                curBoxDataInfo.leftTime = leftTime;
            }

            if (leftTime == 0)
            {
                SaveCurBoxData();
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }


        // Once no chest is counting, the keys are removed so that a later resume cannot subtract
        // the same absence again.
        if (!IsTimer())
        {
            DeletePauseData();
        }
    }

    int GetLeftTime()
    {
        if(curBoxDataInfo == null)
        {
            return 0;
        }

        return curBoxDataInfo.leftTime;
    }

    BoxDataInfo GetBoxDataInfo_Unlocking()
    {
        return GameDM.BoxDM.GetUnlockingBoxDataInfo();
    }

    bool IsTimer()
    {
        // Zero still counts as timing; only a negative leftTime or a state other than Unlocking
        // stops the tick.
        return curBoxDataInfo != null && curBoxDataInfo.unlockState == BoxDataInfo.BoxStateType.Unlocking && !(curBoxDataInfo.leftTime < 0);
    }

    long GetTimeNowTicks()
    {
        return DateTime.Now.Ticks;
    }

    void SaveCurBoxData()
    {
        if (curBoxDataInfo == null) return;

        // Marks the chest unlocked in the box data module, then broadcasts the final leftTime so
        // listeners show the end state.
        GameDM.BoxDM.UnlockedBoxColumn(curBoxDataInfo);

        EventDispatcher.Instance.InvokeTrigger(EventNameList.box_refreshTime, leftTime);
    }


    /// <summary>
    /// Returns true only when this cut finishes the chest. Example: 100 left, CutTime(30) gives 70,
    /// and the chest's time label is refreshed at once.
    /// </summary>
    public bool CutTime(int seconds)
    {
        bool isFinished = false;
        if (IsTimer())//计时中
        {
            leftTime -= seconds;
            curBoxDataInfo.leftTime -= seconds;
            // The chest's own field decides completion, and both copies are forced to 0 so the
            // count never goes negative.
            if (curBoxDataInfo.leftTime <= 0)
            {
                leftTime = curBoxDataInfo.leftTime = 0;

                SaveCurBoxData();
                isFinished = true;
            }
            EventDispatcher.Instance.InvokeTrigger(EventNameList.box_refreshTime, leftTime);
        }
        return isFinished;
    }
}
