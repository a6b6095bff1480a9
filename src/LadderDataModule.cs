using System;
using System.Collections.Generic;
using KEngine;
using LocalModels.Bean;

/// <summary>
/// The league (ladder): the player's tier, ranking and score, the season result waiting to be
/// claimed, and the league tutorial steps. Registered under DataNames.LadderDataModule.
/// Seasons last SeasonDays of wall time (DateTime.Now) from the first start; in each one the player
/// meets LeagueSize - 1 rivals made from the tables, and their season's best run decides the zone.
/// </summary>
public class LadderDataModule : IZDataInterface, ZEventExecute
{
    private const int SeasonDays = 7;
    private const int LeagueSize = 15;

    /// <summary>
    /// The ranking list of the season, best first; the player's row has m_ID "-1".
    /// </summary>
    public List<LadderPlayer> listPlayer;
    /// <summary>
    /// Saved result of each tier, by tier id.
    /// </summary>
    public Dictionary<int, LadderResultElement> dicLadderResult = new Dictionary<int, LadderResultElement>();

    private Dictionary<int, LadderDataElement> dicLadder = new Dictionary<int, LadderDataElement>();
    private int firstLadderID;
    private string listKey;

    public LadderDataModule()
    {
        List<Z_Ladder_Ladder> rows = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Ladder_LadderModelInstance().GetAllElements();
        firstLadderID = rows[0].ID;
        for (int i = 0; i < rows.Count; i++)
        {
            dicLadder[rows[i].ID] = new LadderDataElement(rows[i], i == rows.Count - 1);
            dicLadderResult[rows[i].ID] = new LadderResultElement(rows[i].ID);
        }
        if (!ModulePrefs.HasKey("Prefs_Ladder_SeasonStart"))
        {
            ModulePrefs.SetString("Prefs_Ladder_SeasonStart", DateTime.Now.Ticks.ToString());
        }
        Tick();
    }

    public string GetName()
    {
        return DataNames.LadderDataModule;
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    /// <summary>
    /// The player's current tier.
    /// </summary>
    public LadderDataElement LadderElement
    {
        get
        {
            return dicLadder[ModulePrefs.GetInt("Prefs_Ladder_ID", firstLadderID)];
        }
    }

    /// <summary>
    /// Stars shown on the top tier's badge: 1 on reaching it, one more for each promotion season in it.
    /// </summary>
    public int LadderStar
    {
        get
        {
            return ModulePrefs.GetInt("Prefs_Ladder_Star", 1);
        }
    }

    /// <summary>
    /// Where the player's ranking currently puts them: promotion, stay or relegation zone.
    /// </summary>
    public LadderReportType GetMyLadderType
    {
        get
        {
            int ranking = GetMyRanking();
            Z_Ladder_Ladder data = LadderElement.LadderData;
            if (ranking <= data.upgradingNum)
            {
                return LadderReportType.Up;
            }
            return ranking <= data.upgradingNum + data.staygradingNum ? LadderReportType.Stay : LadderReportType.Down;
        }
    }

    public int GetMyRanking()
    {
        return listPlayer.FindIndex(p => p.m_ID == "-1") + 1;
    }

    /// <summary>
    /// The player's best run of the season in the current tier.
    /// </summary>
    public int GetMyScore()
    {
        return ModulePrefs.GetInt("Prefs_Ladder_Score", 0);
    }

    public Z_Ladder_Ladder GetLadderDataAsID(int id)
    {
        return ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Ladder_LadderModelInstance().GetElementById(id);
    }

    public bool GetLadderTask_isDone(int step)
    {
        return ModulePrefs.GetBool("Prefs_Ladder_Task" + step, false);
    }

    public void SetLadderTask_isDone(int step, bool isDone)
    {
        ModulePrefs.SetBool("Prefs_Ladder_Task" + step, isDone);
    }

    /// <summary>
    /// The league button of the main menu shows its red point: a result came that the league
    /// screen has not shown yet.
    /// </summary>
    public bool IsMainRedPoint
    {
        get
        {
            return ModulePrefs.GetBool("Prefs_Ladder_MainRedPoint", false);
        }
    }

    public void SetIsMainRedPoint(bool value)
    {
        ModulePrefs.SetBool("Prefs_Ladder_MainRedPoint", value);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_Refresh_LadderMainRedPoint, value);
    }

    /// <summary>
    /// Tier id the result waiting to be claimed came from, or -1.
    /// </summary>
    public int ShowRewardID
    {
        get
        {
            return ModulePrefs.GetInt("Prefs_Ladder_ShowRewardID", -1);
        }
    }

    /// <summary>
    /// Sets the result to show; -1 is the claim (both views set it once the result is shown), which
    /// gives the reward's stars and diamonds (its chest goes through the box view).
    /// </summary>
    public void SetShowRewardID(int id)
    {
        Z_Ladder_Reward reward = GetShowReward();
        if (id == -1 && reward != null)
        {
            ViewTools.DoAward(AwardType.Star, reward.gold);
            ViewTools.DoAward(AwardType.Diamonds, reward.diamond);
        }
        ModulePrefs.SetInt("Prefs_Ladder_ShowRewardID", id);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_Refresh_LadderShowRewardI, id);
    }

    /// <summary>
    /// LadderReportType of the result waiting to be claimed, as an int, or -1.
    /// </summary>
    public int ShowRewardType
    {
        get
        {
            return ModulePrefs.GetInt("Prefs_Ladder_ShowRewardType", -1);
        }
    }

    public void SetShowRewardType(int type)
    {
        ModulePrefs.SetInt("Prefs_Ladder_ShowRewardType", type);
    }

    /// <summary>
    /// Reward of the result waiting to be claimed: its tier's reward for its zone, or null.
    /// </summary>
    public Z_Ladder_Reward GetShowReward()
    {
        return ShowRewardID == -1 ? null : GetReward(dicLadder[ShowRewardID], (LadderReportType)ShowRewardType);
    }

    /// <summary>
    /// The tier the result came from (shown beside the current one), or null.
    /// </summary>
    public LadderDataElement GetShowRewardElement()
    {
        return ShowRewardID == -1 ? null : dicLadder[ShowRewardID];
    }

    /// <summary>
    /// A finished endless run's score (GameDataModule.SaveHistoryScore): the season keeps the best
    /// run, and a run reaching the tier's instantScore promotes at once (ZGameController.DoOver
    /// shows it), recording the run in the old tier's LadderResultElement.
    /// </summary>
    public void AddScore(int score)
    {
        if (!GameDataModule.IsUnlockGameLadder() || !LocalTime.HaveLocal)
        {
            return;
        }
        LadderDataElement element = LadderElement;
        if (!element.IsHightLadder() && score >= element.LadderData.instantScore && ZModuleManager.GetGameDataModule().canOpenLadderUp)
        {
            LadderResultElement result = dicLadderResult[element.LadderData.ID];
            result.SetIsComplate(true);
            result.SetComplateScore(score);
            result.SetComplateRole(ZModuleManager.GetRoleDataModule().GetCurrRole().roleData.ID);
            Promote();
            ModulePrefs.SetInt("Prefs_Ladder_Score", 0);
            ShowResult(element.LadderData.ID, LadderReportType.Up);
        }
        else if (score > GetMyScore())
        {
            ModulePrefs.SetInt("Prefs_Ladder_Score", score);
        }
        RefreshList();
    }

    /// <summary>
    /// Once a second (while the clock is trusted): keeps the time seen, ends a season that is over,
    /// refreshes the ranking and raises the seconds left in the season.
    /// </summary>
    private void Tick()
    {
        bool haveLocal = LocalTime.HaveLocal;
        if (haveLocal)
        {
            ModulePrefs.SetString(LocalTime.LastTimeKey, DateTime.Now.Ticks.ToString());
            int season = (int)(SeasonTime.Ticks / TimeSpan.FromDays(SeasonDays).Ticks);
            if (season != ModulePrefs.GetInt("Prefs_Ladder_Season", 0))
            {
                EndSeason(season);
            }
        }
        RefreshList();
        if (haveLocal)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_Ladder_PerSecond, (int)(TimeSpan.FromDays(SeasonDays) - SeasonPart).TotalSeconds);
        }
        KAsync.Start().WaitForSeconds(1f).Then(Tick);
    }

    /// <summary>
    /// Time since the first season started.
    /// </summary>
    private TimeSpan SeasonTime
    {
        get
        {
            return DateTime.Now - new DateTime(long.Parse(ModulePrefs.GetString("Prefs_Ladder_SeasonStart", "0")));
        }
    }

    /// <summary>
    /// Time gone in the season the player is in.
    /// </summary>
    private TimeSpan SeasonPart
    {
        get
        {
            return SeasonTime - TimeSpan.FromDays(SeasonDays * ModulePrefs.GetInt("Prefs_Ladder_Season", 0));
        }
    }

    /// <summary>
    /// The season the player was in is over: its final standings give the zone, the tier moves, the
    /// score starts again, and the zone's reward (if the tier has one) waits to be claimed.
    /// </summary>
    private void EndSeason(int season)
    {
        listPlayer = MakeList(ModulePrefs.GetInt("Prefs_Ladder_Season", 0), 1f);
        LadderDataElement element = LadderElement;
        LadderReportType type = GetMyLadderType;
        if (type == LadderReportType.Up)
        {
            Promote();
        }
        else if (type == LadderReportType.Down && element.LadderData.ID != firstLadderID)
        {
            SetLadderID(element.LadderData.ID - 1);
        }
        ModulePrefs.SetInt("Prefs_Ladder_Score", 0);
        ModulePrefs.SetInt("Prefs_Ladder_Season", season);
        if (GetReward(element, type) != null)
        {
            ShowResult(element.LadderData.ID, type);
        }
    }

    /// <summary>
    /// Up one tier; in the top tier, one more star.
    /// </summary>
    private void Promote()
    {
        if (LadderElement.IsHightLadder())
        {
            ModulePrefs.SetInt("Prefs_Ladder_Star", LadderStar + 1);
            return;
        }
        ModulePrefs.SetInt("Prefs_Ladder_Star", 1);
        SetLadderID(LadderElement.LadderData.ID + 1);
    }

    private void SetLadderID(int id)
    {
        ModulePrefs.SetInt("Prefs_Ladder_ID", id);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshLadderID, LadderElement);
    }

    // The red point's listener hides it, and the result's listener shows it, so the result goes last.
    private void ShowResult(int ladderID, LadderReportType type)
    {
        SetIsMainRedPoint(true);
        SetShowRewardType((int)type);
        SetShowRewardID(ladderID);
    }

    private Z_Ladder_Reward GetReward(LadderDataElement element, LadderReportType type)
    {
        switch (type)
        {
            case LadderReportType.Up:
                return element.GetUpReward;
            case LadderReportType.Stay:
                return element.GetStayReward;
            default:
                return element.GetDownReward;
        }
    }

    /// <summary>
    /// Rebuilds the ranking for the time gone in the season; raises e_RefreshLadderRanking when a
    /// score or place changed.
    /// </summary>
    private void RefreshList()
    {
        double part = SeasonPart.Ticks / (double)TimeSpan.FromDays(SeasonDays).Ticks;
        listPlayer = MakeList(ModulePrefs.GetInt("Prefs_Ladder_Season", 0), Math.Max(0, Math.Min(1, part)));
        string key = string.Join(",", listPlayer.ConvertAll(p => p.m_ID + ":" + p.m_Score));
        if (key != listKey)
        {
            listKey = key;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshLadderRanking, listPlayer);
        }
    }

    /// <summary>
    /// The tier's league at a part (0 to 1) of a season: rivals drawn from the roles table with a
    /// seed of the season and tier, each one's best growing over the season towards a score under
    /// the tier's instantScore; the player goes above every rival they are not below.
    /// </summary>
    private List<LadderPlayer> MakeList(int season, double part)
    {
        Z_Ladder_Ladder data = LadderElement.LadderData;
        Random random = new Random(season * 100 + data.ID);
        RoleDataModule roleModule = ZModuleManager.GetRoleDataModule();
        List<RoleDataElement> roles = new List<RoleDataElement>(roleModule.dicRole.Values);
        List<LadderPlayer> list = new List<LadderPlayer>();
        for (int i = 1; i < LeagueSize; i++)
        {
            Z_Role_Role role = roles[random.Next(roles.Count)].roleData;
            list.Add(new LadderPlayer
            {
                m_ID = i.ToString(),
                m_Name = string.Format("{0} {1}", ZLanguageManager.GetInfoByID(role.roleName), i),
                m_Score = (int)(data.instantScore * (0.2 + 0.75 * random.NextDouble()) * part),
                icon = role.icon
            });
        }
        list.Sort((a, b) => b.m_Score - a.m_Score);
        Z_Role_Role myRole = roleModule.GetCurrRole().roleData;
        int myScore = GetMyScore();
        list.Insert(list.FindAll(p => p.m_Score > myScore).Count, new LadderPlayer
        {
            m_ID = "-1",
            m_Name = ZLanguageManager.GetInfoByID(myRole.roleName),
            m_Score = myScore,
            icon = myRole.icon
        });
        return list;
    }
}
