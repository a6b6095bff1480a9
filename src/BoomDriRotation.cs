using UnityEngine;

/// <summary>
/// A cannon aimed by the player rather than by motion of its own; a guide cannon shows the
/// rotate guide while loaded.
/// </summary>
public class BoomDriRotation : ZSBoomAbstract
{
    /// <summary>
    /// Guide cannon: the rotate guide opens when it is loaded, and it never starts the bomb countdown.
    /// </summary>
    public bool isGuide;

    // The aim stays where the layout put it: there is no motion to reset, start or stop.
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
