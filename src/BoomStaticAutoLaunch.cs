using UnityEngine;

/// <summary>
/// A fixed cannon that launches by itself LaunchDelay seconds after the player enters it; it
/// never gets a safe pad.
/// </summary>
public class BoomStaticAutoLaunch : ZSBoomAbstract
{
    private const float LaunchDelay = 0.3f;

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

    protected override void OnFull()
    {
        base.OnFull();
        Invoke("AutoLaunch", LaunchDelay);
    }

    void AutoLaunch()
    {
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.UPDATE_PLAYERTYPE, PlayerType.EMISSION));
    }
}
