/// <summary>
/// A reward a chest always gives, shown in the chest detail panel.
/// </summary>
public class BoxFixedRewardInfo
{
    public string Name;
    public AwardType type;
    public int num;
}
