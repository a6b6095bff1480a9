/// <summary>
/// One reward of a level chest (LevelBoxDataModule.GetRewardList).
/// </summary>
public class BoxReward
{
    public int itemID;
    public int num;
}
