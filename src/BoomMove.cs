using UnityEngine;

/// <summary>
/// A cannon that moves along a path; automatic motion ping-pongs between m_path[0] and m_path[1].
/// </summary>
public class BoomMove : ZSBoomAbstract
{
    /// <summary>
    /// Path points; the first two are the ends of the automatic motion.
    /// </summary>
    public Transform[] m_path;
    public int m_speed;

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
