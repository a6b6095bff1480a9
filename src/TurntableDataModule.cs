using System;
using System.Collections.Generic;
using System.Globalization;
using LocalModels;
using LocalModels.Bean;

/// <summary>
/// The prize wheel: its prizes, the spins taken today, and the timers for offering it after a run
/// and on the main menu. Registered under DataNames.TurntableDataModule.
/// </summary>
public class TurntableDataModule : IZDataInterface, ZEventExecute
{
    const int DAY_TIMES = 20;
    /// <summary>Percent the report's offer chance grows by with each run.</summary>
    const int SHOW_P_STEP = 20;
    const string KEY_TIMES = "Turn_Times";
    const string KEY_DAY = "Turn_Day";
    const string KEY_TOTAL = "Turn_TotalTimes";
    const string KEY_SHOW_P = "Turn_ShowP";
    const string KEY_LEFT_NEXT = "Turn_LeftNextShow";
    const string KEY_OLD_NEXT = "Turn_OldTime";
    const string KEY_LEFT_MAIN = "Turn_LeftMainBtn";
    const string KEY_OLD_MAIN = "Turn_OldTime_Main";
    const string KEY_ALREADY = "Turn_AlreadyShow";

    public string GetName()
    {
        return DataNames.TurntableDataModule;
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        InitData();
        InitTurnMissLeftTime();
        InitTurnInteralLeftTime();
        Tick();
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    /// <summary>
    /// The wheel's prizes, in the order they sit on the wheel (prize ID = place + 1).
    /// </summary>
    public List<Z_Turntable_table> ListTable;

    /// <summary>
    /// Paid spins taken today; a day allows 20.
    /// </summary>
    public int TurnTimes
    {
        get { return ModulePrefs.GetInt(KEY_TIMES, 0); }
        set { ModulePrefs.SetInt(KEY_TIMES, value); }
    }

    /// <summary>
    /// Spins taken in all.
    /// </summary>
    public int TurnTableTimes
    {
        get { return ModulePrefs.GetInt(KEY_TOTAL, 0); }
        set { ModulePrefs.SetInt(KEY_TOTAL, value); }
    }

    /// <summary>
    /// Seconds left before the main menu's wheel button offers a spin.
    /// </summary>
    public int left_turn_main_btn;

    /// <summary>
    /// Seconds left before the report may offer the wheel again.
    /// </summary>
    public int left_next_show_turn;

    /// <summary>
    /// Counts both timers down once a second of game time and keeps them saved with the time of saving.
    /// </summary>
    void Tick()
    {
        if (left_turn_main_btn > 0)
        {
            left_turn_main_btn--;
            SetMainEnterLeftShowTurntable(left_turn_main_btn);
            SaveOldTime_MainEnter();
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Turntable_Miss_Left_Time, left_turn_main_btn);
        }
        if (left_next_show_turn > 0)
        {
            left_next_show_turn--;
            SetLeftShowTurntable(left_next_show_turn);
            SaveOldTime();
        }
        KEngine.KAsync.Start().WaitForSeconds(1f).Then(Tick);
    }

    static int Today()
    {
        return int.Parse(DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
    }

    static int LeftSince(string leftKey, string timeKey)
    {
        long old = long.Parse(ModulePrefs.GetString(timeKey, DateTime.Now.Ticks.ToString()));
        int passed = (int)TimeSpan.FromTicks(DateTime.Now.Ticks - old).TotalSeconds;
        return Math.Max(0, ModulePrefs.GetInt(leftKey, 0) - passed);
    }

    /// <summary>
    /// Reads the prizes and starts a new day's count when the day changed.
    /// </summary>
    public void InitData()
    {
        ListTable = ZEntity<LocalModelManager>.GetEntity().GetZ_Turntable_tableModelInstance().GetAllElements();
        if (IsNewDay())
        {
            SetNewData();
        }
    }

    /// <summary>
    /// Counts down left_turn_main_btn by the time spent away since it was saved.
    /// </summary>
    public void InitTurnMissLeftTime()
    {
        left_turn_main_btn = LeftSince(KEY_LEFT_MAIN, KEY_OLD_MAIN);
    }

    /// <summary>
    /// Counts down left_next_show_turn by the time passed since it was saved.
    /// </summary>
    public void InitTurnInteralLeftTime()
    {
        left_next_show_turn = LeftSince(KEY_LEFT_NEXT, KEY_OLD_NEXT);
    }

    public bool IsCanShowTurntable()
    {
        return left_next_show_turn <= 0;
    }

    /// <summary>
    /// Raises the chance of offering the wheel after a run.
    /// </summary>
    public void AddShowTurntableP()
    {
        ModulePrefs.SetInt(KEY_SHOW_P, Math.Min(100, GetShowTurntableP() + SHOW_P_STEP));
    }

    public int GetShowTurntableP()
    {
        return ModulePrefs.GetInt(KEY_SHOW_P, 0);
    }

    public void ClearTurntableP()
    {
        ModulePrefs.SetInt(KEY_SHOW_P, 0);
    }

    public void SetLeftShowTurntable(int seconds)
    {
        ModulePrefs.SetInt(KEY_LEFT_NEXT, seconds);
    }

    public void SaveOldTime()
    {
        ModulePrefs.SetString(KEY_OLD_NEXT, DateTime.Now.Ticks.ToString());
    }

    public void SetMainEnterLeftShowTurntable(int seconds)
    {
        ModulePrefs.SetInt(KEY_LEFT_MAIN, seconds);
    }

    public void SaveOldTime_MainEnter()
    {
        ModulePrefs.SetString(KEY_OLD_MAIN, DateTime.Now.Ticks.ToString());
    }

    public void SaveAlreadyShowTurnTable()
    {
        ModulePrefs.SetBool(KEY_ALREADY, true);
    }

    /// <summary>
    /// Whether the wheel was ever offered; from then on the main menu and the role view lead to it.
    /// </summary>
    public bool IsAlreadyShowTurnTable()
    {
        return ModulePrefs.GetBool(KEY_ALREADY, false);
    }

    /// <summary>
    /// The prize with ID id.
    /// </summary>
    public Z_Turntable_table GetReward(int id)
    {
        return ZEntity<LocalModelManager>.GetEntity().GetZ_Turntable_tableModelInstance().GetElementById(id);
    }

    /// <summary>
    /// Draws the prize of a spin and returns its ID; every prize has the same chance (the table
    /// has no weight column).
    /// </summary>
    public int DoRandom()
    {
        return ListTable[UnityEngine.Random.Range(0, ListTable.Count)].ID;
    }

    /// <summary>
    /// Whether the day changed since the spins were last counted.
    /// </summary>
    public bool IsNewDay()
    {
        return ModulePrefs.GetInt(KEY_DAY, 0) != Today();
    }

    /// <summary>
    /// Starts the count of a new day.
    /// </summary>
    public void SetNewData()
    {
        TurnTimes = 0;
        ModulePrefs.SetInt(KEY_DAY, Today());
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshTurntableDataTime, null);
    }

    public int GetTotalTimes()
    {
        return DAY_TIMES;
    }

    public int GetLeftTotalTimes()
    {
        return DAY_TIMES - TurnTimes;
    }
}
