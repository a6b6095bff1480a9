/// <summary>
/// The JumpCannon3 prop: a jump like BuffJump's that lasts three jumps' time.
/// </summary>
public class BuffJumpCannon : BuffJump
{
    public override void Initialization(float mAdditionalTime)
    {
        base.Initialization(mAdditionalTime);
        buffType = BuffType.JumpCannon3;
        max_BuffTime = 6;
        buffTime = max_BuffTime;
    }
}
