/// <summary>
/// A cannon of the rod kind; it never changes state (SwitchBoomType ignores it).
/// </summary>
public class BoomRod : ZSBoomAbstract
{
    public override void ResetData()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public override void BoomPerformance()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public override void StopPlay()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public override float GetCurrentAngle()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public override void SetCurrentAngle(float angle)
    {
        throw new System.NotImplementedException("issue 9");
    }
}
