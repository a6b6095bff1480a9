/// <summary>
/// Line (pickup or the BuffLine prop): the aiming line is shown while it lasts.
/// </summary>
public class BuffLine : BuffBase
{
    public override void Initialization(float mAdditionalTime)
    {
        buffType = BuffType.Line;
        propType = PropObstacleType.Line;
        max_BuffTime = PropsDataModule.GetInstance.GetDuration(PropsDataModule.PropType.BuffLine) + mAdditionalTime;
        buffTime = max_BuffTime;
        buffIcon = PropsDataModule.GetInstance.GetIcon(PropsDataModule.PropType.BuffLine);
        buffIcon_bg = buffIcon + "_2";
        base.Initialization(mAdditionalTime);
    }
}
