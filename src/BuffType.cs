/// <summary>
/// Buffs a run can have. `shield` (a pickup) and `Shield` (a prop) are different members: both are case labels in PropsDataModule.
/// </summary>
public enum BuffType
{
    NON,
    doubleGold,
    doubleScore,
    shield,
    sprint,
    Line,
    NewCannon,
    SlowTime,
    JumpCannon1,
    JumpCannon3,
    Shield
}
