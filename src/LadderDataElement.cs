using LocalModels.Bean;

/// <summary>
/// One league tier: its table row and its season rewards.
/// </summary>
public class LadderDataElement
{
    public Z_Ladder_Ladder LadderData
    {
        get
        {
            throw new System.NotImplementedException("issue 7");
        }
    }

    /// <summary>
    /// Reward for being promoted from this tier.
    /// </summary>
    public Z_Ladder_Reward GetUpReward
    {
        get
        {
            throw new System.NotImplementedException("issue 7");
        }
    }

    /// <summary>
    /// Reward for staying in this tier.
    /// </summary>
    public Z_Ladder_Reward GetStayReward
    {
        get
        {
            throw new System.NotImplementedException("issue 7");
        }
    }

    /// <summary>
    /// Reward for being relegated from this tier.
    /// </summary>
    public Z_Ladder_Reward GetDownReward
    {
        get
        {
            throw new System.NotImplementedException("issue 7");
        }
    }

    /// <summary>
    /// Whether the league start effect has been shown for this tier.
    /// </summary>
    public bool IsShowStartUpEffect
    {
        get
        {
            throw new System.NotImplementedException("issue 7");
        }
    }

    public void SetIsShowStartUpEffect()
    {
        throw new System.NotImplementedException("issue 7");
    }

    /// <summary>
    /// Whether this is the top tier.
    /// </summary>
    public bool IsHightLadder()
    {
        throw new System.NotImplementedException("issue 7");
    }
}
