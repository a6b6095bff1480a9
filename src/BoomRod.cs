using UnityEngine;

/// <summary>
/// A cannon of the rod kind; it never changes state (SwitchBoomType ignores it) and never moves.
/// </summary>
public class BoomRod : ZSBoomAbstract
{
    // It stays as the layout put it: there is no motion to reset, start or stop.
    public override void ResetData()
    {
    }

    public override void BoomPerformance()
    {
    }

    public override void StopPlay()
    {
    }

    public override float GetCurrentAngle()
    {
        return -m_barrel.transform.localEulerAngles.z;
    }

    public override void SetCurrentAngle(float angle)
    {
        m_barrel.transform.localEulerAngles = new Vector3(0, 0, -angle);
    }
}
