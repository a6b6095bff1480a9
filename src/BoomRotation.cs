/// <summary>
/// A cannon that swings between two angles (or turns round when they are 360 or more apart).
/// </summary>
public class BoomRotation : ZSBoomAbstract
{
    public int m_startAngle;
    public int m_endAngle;
    public float m_speed;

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
