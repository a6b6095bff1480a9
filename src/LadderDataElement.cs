using LocalModels.Bean;

/// <summary>
/// One league tier: its table row and its season rewards.
/// </summary>
public class LadderDataElement
{
    private Z_Ladder_Ladder ladderData;
    private bool isHightLadder;

    public LadderDataElement(Z_Ladder_Ladder data, bool isHight)
    {
        ladderData = data;
        isHightLadder = isHight;
    }

    public Z_Ladder_Ladder LadderData
    {
        get
        {
            return ladderData;
        }
    }

    /// <summary>
    /// Reward for finishing a season in the promotion zone of this tier (null when it has none).
    /// </summary>
    public Z_Ladder_Reward GetUpReward
    {
        get
        {
            return GetReward(ladderData.upRewardID);
        }
    }

    /// <summary>
    /// Reward for finishing a season in the safe zone of this tier.
    /// </summary>
    public Z_Ladder_Reward GetStayReward
    {
        get
        {
            return GetReward(ladderData.stayRewardID);
        }
    }

    /// <summary>
    /// Reward for finishing a season in the relegation zone of this tier.
    /// </summary>
    public Z_Ladder_Reward GetDownReward
    {
        get
        {
            return GetReward(ladderData.downRewardID);
        }
    }

    /// <summary>
    /// Whether the league start effect has been shown for this tier.
    /// </summary>
    public bool IsShowStartUpEffect
    {
        get
        {
            return ModulePrefs.GetBool("Prefs_Ladder_StartUpEffect" + ladderData.ID, false);
        }
    }

    public void SetIsShowStartUpEffect()
    {
        ModulePrefs.SetBool("Prefs_Ladder_StartUpEffect" + ladderData.ID, true);
    }

    /// <summary>
    /// Whether this is the top tier (the table's last row).
    /// </summary>
    public bool IsHightLadder()
    {
        return isHightLadder;
    }

    // Reward id 0 names no row, so it gives null.
    private Z_Ladder_Reward GetReward(int id)
    {
        return ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Ladder_RewardModelInstance().GetElementById(id);
    }
}
