/// <summary>
/// Double score pickup: the score counts twice while it lasts (GameDataModule hears the buff) and the
/// HUD shows group_doubleScore.
/// </summary>
public class BuffDoubleScore : BuffBase
{
    public override void Initialization(float mAdditionalTime)
    {
        buffType = BuffType.doubleScore;
        propType = PropObstacleType.doubleScore;
        max_BuffTime = 20 + mAdditionalTime;
        buffTime = max_BuffTime;
        buffIcon = "jineng_shuangbeijifen";
        buffIcon_bg = "jineng_shuangbeijifen_2";
        base.Initialization(mAdditionalTime);
    }

    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshDoubleScore, true);
    }

    protected override void CancellationBuff()
    {
        base.CancellationBuff();
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshDoubleScore, false);
    }
}
