/// <summary>
/// The new-cannon prop: while it lasts (the props table's Duration) the cannons stand on a safe pad
/// and do not blow up (GameDataModule.IsSafeCannon, which the cannons read).
/// </summary>
public class BuffNewCannon : BuffBase
{
    public override void Initialization(float mAdditionalTime)
    {
        buffType = BuffType.NewCannon;
        max_BuffTime = PropsDataModule.GetInstance.GetDuration(PropsDataModule.PropType.NewCannon) + mAdditionalTime;
        buffTime = max_BuffTime;
        buffIcon = "daoju_1";
        buffIcon_bg = "daoju_1";
        ZModuleManager.GetGameDataModule().IsSafeCannon = true;
        base.Initialization(mAdditionalTime);
    }

    protected override void CancellationBuff()
    {
        base.CancellationBuff();
        ZModuleManager.GetGameDataModule().IsSafeCannon = false;
    }
}
