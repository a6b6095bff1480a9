using System;
using System.Collections.Generic;
using LocalModels.Bean;

/// <summary>
/// Reads from the config tables what the run and the report need: the waves of map sections, the
/// roles a player has freed, the counts of games over and the timed package's login time.
/// Registered under DataNames.ExcelDataModule.
/// </summary>
public class ReadExcelDataModule : IZDataInterface, ZEventExecute
{
    public string GetName()
    {
        return DataNames.ExcelDataModule;
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        throw new NotImplementedException("issue 5");
    }

    public void OperateEvent(ZEventData eventObject)
    {
        throw new NotImplementedException("issue 5");
    }

    /// <summary>
    /// Whether the timed star package was opened on the report screen.
    /// </summary>
    public bool IsOpenTimePackage;

    public Z_Cannon_wave getWaveById(int id)
    {
        throw new NotImplementedException("issue 5");
    }

    public Z_Cannon_wave2 getWave2ById(int id)
    {
        throw new NotImplementedException("issue 5");
    }

    /// <summary>
    /// The map section ids of wave, in order.
    /// </summary>
    public List<string> getGroupIdList(Z_Cannon_wave wave)
    {
        throw new NotImplementedException("issue 5");
    }

    /// <summary>
    /// The map section ids of wave, in order.
    /// </summary>
    public List<string> getGroupIdList(Z_Cannon_wave2 wave)
    {
        throw new NotImplementedException("issue 5");
    }

    /// <summary>
    /// Frees role roleID once its unlock condition is met.
    /// </summary>
    public void ResolveRole(int roleID)
    {
        throw new NotImplementedException("issue 5");
    }

    /// <summary>
    /// Frees role roleID without checking its condition (after a video).
    /// </summary>
    public void ResolveRoleAnyway(int roleID)
    {
        throw new NotImplementedException("issue 5");
    }

    /// <summary>
    /// Counts one more game over.
    /// </summary>
    public void UpdateGameOverTimes()
    {
        throw new NotImplementedException("issue 5");
    }

    /// <summary>
    /// Reads the saved last login time.
    /// </summary>
    public void GetLastLoginTime()
    {
        throw new NotImplementedException("issue 5");
    }

    /// <summary>
    /// Saves now as the last login time.
    /// </summary>
    public void SetLastLoginTime()
    {
        throw new NotImplementedException("issue 5");
    }
}
