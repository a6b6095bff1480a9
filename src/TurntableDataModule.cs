using System;
using System.Collections.Generic;
using LocalModels.Bean;

/// <summary>
/// The prize wheel: its prizes, the spins taken today, and the timers for offering it after a run
/// and on the main menu. Registered under DataNames.TurntableDataModule.
/// </summary>
public class TurntableDataModule : IZDataInterface, ZEventExecute
{
    public string GetName()
    {
        return DataNames.TurntableDataModule;
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        throw new NotImplementedException("issue 7");
    }

    public void OperateEvent(ZEventData eventObject)
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// The wheel's prizes, in the order they sit on the wheel.
    /// </summary>
    public List<Z_Turntable_table> ListTable;

    /// <summary>
    /// Paid spins taken today; a day allows 20.
    /// </summary>
    public int TurnTimes;

    /// <summary>
    /// Spins taken in all.
    /// </summary>
    public int TurnTableTimes;

    /// <summary>
    /// Seconds left before the main menu's wheel button offers a spin.
    /// </summary>
    public int left_turn_main_btn;

    /// <summary>
    /// Seconds left before the report may offer the wheel again.
    /// </summary>
    public int left_next_show_turn;

    public void InitData()
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// Counts down left_turn_main_btn by the time spent away since it was saved.
    /// </summary>
    public void InitTurnMissLeftTime()
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// Counts down left_next_show_turn by the time passed since it was saved.
    /// </summary>
    public void InitTurnInteralLeftTime()
    {
        throw new NotImplementedException("issue 7");
    }

    public bool IsCanShowTurntable()
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// Raises the chance of offering the wheel after a run.
    /// </summary>
    public void AddShowTurntableP()
    {
        throw new NotImplementedException("issue 7");
    }

    public int GetShowTurntableP()
    {
        throw new NotImplementedException("issue 7");
    }

    public void ClearTurntableP()
    {
        throw new NotImplementedException("issue 7");
    }

    public void SetLeftShowTurntable(int seconds)
    {
        throw new NotImplementedException("issue 7");
    }

    public void SaveOldTime()
    {
        throw new NotImplementedException("issue 7");
    }

    public void SetMainEnterLeftShowTurntable(int seconds)
    {
        throw new NotImplementedException("issue 7");
    }

    public void SaveOldTime_MainEnter()
    {
        throw new NotImplementedException("issue 7");
    }

    public void SaveAlreadyShowTurnTable()
    {
        throw new NotImplementedException("issue 7");
    }

    public bool IsAlreadyShowTurnTable()
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// The prize with ID id.
    /// </summary>
    public Z_Turntable_table GetReward(int id)
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// Draws the prize of a spin and returns its ID.
    /// </summary>
    public int DoRandom()
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// Whether the day changed since the spins were last counted.
    /// </summary>
    public bool IsNewDay()
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// Starts the count of a new day.
    /// </summary>
    public void SetNewData()
    {
        throw new NotImplementedException("issue 7");
    }

    public int GetTotalTimes()
    {
        throw new NotImplementedException("issue 7");
    }

    public int GetLeftTotalTimes()
    {
        throw new NotImplementedException("issue 7");
    }
}
