/// <summary>
/// A fixed cannon that launches by itself; it never gets a safe pad.
/// </summary>
public class BoomStaticAutoLaunch : ZSBoomAbstract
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
