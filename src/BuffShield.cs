/// <summary>
/// Shield, from a pickup (shield) or a prop (Shield): the next wall, puffer or gas does not kill
/// (GameDataModule.IsEquipShield); that hit uses it up.
/// </summary>
public class BuffShield : BuffBase
{
    public BuffShield(BuffType type)
    {
        buffType = type;
    }

    public override void Initialization(float mAdditionalTime)
    {
        propType = PropObstacleType.shiled;
        max_BuffTime = (buffType == BuffType.Shield ? PropsDataModule.GetInstance.GetDuration(PropsDataModule.PropType.Shield) : 20) + mAdditionalTime;
        buffTime = max_BuffTime;
        buffIcon = "jineng_hudun";
        buffIcon_bg = "jineng_hudun_2";
        base.Initialization(mAdditionalTime);
    }
}
