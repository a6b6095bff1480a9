using System.Collections.Generic;
using LocalModels.Bean;

/// <summary>
/// The league (ladder): the player's tier, ranking and score, the season result waiting to be
/// claimed, and the league tutorial steps. Registered under DataNames.LadderDataModule.
/// </summary>
public class LadderDataModule : IZDataInterface, ZEventExecute
{
    /// <summary>
    /// The ranking list of the season.
    /// </summary>
    public List<LadderPlayer> listPlayer;
    /// <summary>
    /// Saved result of each tier, by tier id.
    /// </summary>
    public Dictionary<int, LadderResultElement> dicLadderResult;

    public string GetName()
    {
        return DataNames.LadderDataModule;
    }

    public void OperateEvent(ZEventData eventObject)
    {
        throw new System.NotImplementedException("issue 7");
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        throw new System.NotImplementedException("issue 7");
    }

    /// <summary>
    /// The player's current tier.
    /// </summary>
    public LadderDataElement LadderElement
    {
        get
        {
            throw new System.NotImplementedException("issue 7");
        }
    }

    /// <summary>
    /// Stars shown on the top tier's badge.
    /// </summary>
    public int LadderStar
    {
        get
        {
            throw new System.NotImplementedException("issue 7");
        }
    }

    /// <summary>
    /// Where the player's ranking currently puts them: promotion, stay or relegation zone.
    /// </summary>
    public LadderReportType GetMyLadderType
    {
        get
        {
            throw new System.NotImplementedException("issue 7");
        }
    }

    public int GetMyRanking()
    {
        throw new System.NotImplementedException("issue 7");
    }

    public int GetMyScore()
    {
        throw new System.NotImplementedException("issue 7");
    }

    public Z_Ladder_Ladder GetLadderDataAsID(int id)
    {
        throw new System.NotImplementedException("issue 7");
    }

    public bool GetLadderTask_isDone(int step)
    {
        throw new System.NotImplementedException("issue 7");
    }

    public void SetLadderTask_isDone(int step, bool isDone)
    {
        throw new System.NotImplementedException("issue 7");
    }

    /// <summary>
    /// The league button of the main menu shows its red point.
    /// </summary>
    public bool IsMainRedPoint
    {
        get
        {
            throw new System.NotImplementedException("issue 7");
        }
    }

    public void SetIsMainRedPoint(bool value)
    {
        throw new System.NotImplementedException("issue 7");
    }

    /// <summary>
    /// Tier id of the season result waiting to be claimed, or -1.
    /// </summary>
    public int ShowRewardID
    {
        get
        {
            throw new System.NotImplementedException("issue 7");
        }
    }

    public void SetShowRewardID(int id)
    {
        throw new System.NotImplementedException("issue 7");
    }

    /// <summary>
    /// LadderReportType of the season result waiting to be claimed, as an int, or -1.
    /// </summary>
    public int ShowRewardType
    {
        get
        {
            throw new System.NotImplementedException("issue 7");
        }
    }

    public void SetShowRewardType(int type)
    {
        throw new System.NotImplementedException("issue 7");
    }

    /// <summary>
    /// Reward of the season result waiting to be claimed, or null.
    /// </summary>
    public Z_Ladder_Reward GetShowReward()
    {
        throw new System.NotImplementedException("issue 7");
    }

    /// <summary>
    /// The tier the season result came from (shown beside the current one), or null.
    /// </summary>
    public LadderDataElement GetShowRewardElement()
    {
        throw new System.NotImplementedException("issue 7");
    }
}
