using UnityEngine;

/// <summary>
/// Times the intervals between the player entering cannons (ZGameController, on each cannon the
/// player reaches except BoomStaticAutoLaunch) and reports each one.
/// </summary>
public class BoomTimeInterTool
{
    /// <summary>
    /// Whether an enter time has been taken yet.
    /// </summary>
    public bool IsHaveStartTime;

    private float m_enterTime;

    /// <summary>
    /// Intervals are timed only at normal game speed; slowed or stopped time would skew them.
    /// </summary>
    public bool IsSend()
    {
        return ZModuleManager.GetGameController.IsNormalSpeed();
    }

    public void RefreshEnterTime()
    {
        m_enterTime = Time.time;
    }

    /// <summary>
    /// Reports the whole seconds since the last enter time.
    /// </summary>
    public void RefreshFinishTime()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.TIMEINTERVAL, ((int)(Time.time - m_enterTime)).ToString());
    }
}
