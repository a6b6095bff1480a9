using System;
using System.Collections.Generic;
using LocalModels;
using LocalModels.Bean;
using UnityEngine;

/// <summary>
/// Reads from the config tables what the run and the report need: the waves of map sections, the
/// roles a player has freed, the counts of games over and the timed package's login time.
/// Registered under DataNames.ExcelDataModule.
/// </summary>
public class ReadExcelDataModule : IZDataInterface, ZEventExecute
{
    private const string GameOverTimesKey = "GameOverTimes";
    private const string LastLoginTimeKey = "LastLoginTime";

    public string GetName()
    {
        return DataNames.ExcelDataModule;
    }

    /// <summary>
    /// Listens to nothing: the game controller calls this module directly.
    /// </summary>
    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    /// <summary>
    /// Whether the timed star package was opened on the report screen.
    /// </summary>
    public bool IsOpenTimePackage;

    /// <summary>
    /// When the last timed star package was taken, as read by GetLastLoginTime (DateTime.MinValue
    /// when none was ever taken, so the first package does not wait).
    /// </summary>
    public DateTime LastLoginTime;

    private LocalModelManager Tables
    {
        get { return ZEntity<LocalModelManager>.GetEntity(); }
    }

    /// <summary>
    /// The wave whose ID is id. An endless run asks for ID + 1 with no end, so past the last wave the
    /// last one repeats.
    /// </summary>
    public Z_Cannon_wave getWaveById(int id)
    {
        return GetOrLast(Tables.GetZ_Cannon_waveModelInstance(), id);
    }

    /// <summary>
    /// The beginner's wave whose ID is id; past the last one the last one repeats, as for getWaveById.
    /// </summary>
    public Z_Cannon_wave2 getWave2ById(int id)
    {
        return GetOrLast(Tables.GetZ_Cannon_wave2ModelInstance(), id);
    }

    private static T GetOrLast<T>(TableModel<T> table, int id) where T : class, new()
    {
        return table.GetElementById(id) ?? table.GetAllElements()[table.GetAllElements().Count - 1];
    }

    /// <summary>
    /// The map section ids of wave, in order.
    /// </summary>
    public List<string> getGroupIdList(Z_Cannon_wave wave)
    {
        return new List<string>(wave.groupId.Split(','));
    }

    /// <summary>
    /// The map section ids of wave, in order.
    /// </summary>
    public List<string> getGroupIdList(Z_Cannon_wave2 wave)
    {
        return new List<string>(wave.groupId.Split(','));
    }

    /// <summary>
    /// Frees role roleID for the stars of its Z_gift_Sheet1 row (the start cannon's unlock button) when
    /// the player has them. A role already freed (e.g. just bought on the role screen) costs nothing.
    /// </summary>
    public void ResolveRole(int roleID)
    {
        RoleDataElement role = ZModuleManager.GetRoleDataModule().GetRoleAsID(roleID);
        if (role.IsUnLock)
        {
            return;
        }
        GameDataModule gameData = ZModuleManager.GetGameDataModule();
        int needStar = Tables.GetZ_gift_Sheet1ModelInstance().GetElementById(roleID).NeedStar;
        if (gameData.StarCount >= needStar)
        {
            gameData.SetStarCount(gameData.StarCount - needStar);
            role.SetIsUnLock(true);
        }
    }

    /// <summary>
    /// Frees role roleID without checking its condition (after a video).
    /// </summary>
    public void ResolveRoleAnyway(int roleID)
    {
        ZModuleManager.GetRoleDataModule().GetRoleAsID(roleID).SetIsUnLock(true);
    }

    /// <summary>
    /// Counts one more game over (PlayerPrefs "GameOverTimes").
    /// </summary>
    public void UpdateGameOverTimes()
    {
        PlayerPrefs.SetInt(GameOverTimesKey, PlayerPrefs.GetInt(GameOverTimesKey, 0) + 1);
    }

    /// <summary>
    /// Reads the saved last login time (PlayerPrefs "LastLoginTime", ticks) into LastLoginTime.
    /// </summary>
    public void GetLastLoginTime()
    {
        string saved = PlayerPrefs.GetString(LastLoginTimeKey, "");
        LastLoginTime = saved.Length == 0 ? DateTime.MinValue : new DateTime(long.Parse(saved));
    }

    /// <summary>
    /// Saves now as the last login time.
    /// </summary>
    public void SetLastLoginTime()
    {
        LastLoginTime = DateTime.Now;
        PlayerPrefs.SetString(LastLoginTimeKey, LastLoginTime.Ticks.ToString());
    }
}
