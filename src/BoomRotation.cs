/*
 * Swings the barrel between m_startAngle and m_endAngle at m_speed degrees a second, scaled by
 * ZGameController.speedMultiply, or turns it round without stopping when the two are 360 or more
 * apart. ResetData points it back at the start angle and sets the first direction; BoomPerformance
 * and StopPlay switch Update's motion on and off.
 */
using UnityEngine;

/// <summary>
/// A cannon that swings between two angles (or turns round when they are 360 or more apart).
/// Angles are clockwise degrees of the barrel from straight up.
/// </summary>
public class BoomRotation : ZSBoomAbstract
{
    public int m_startAngle;
    public int m_endAngle;
    public float m_speed;

    private float m_angle;
    private float m_direction = 1f;
    private bool m_isPlay;

    public override void ResetData()
    {
        // The first move heads toward m_endAngle: start 90 and end 30 gives -1.
        m_direction = m_endAngle >= m_startAngle ? 1f : -1f;
        SetCurrentAngle(m_startAngle);
    }

    public override void BoomPerformance()
    {
        m_isPlay = true;
    }

    public override void StopPlay()
    {
        m_isPlay = false;
    }

    public override float GetCurrentAngle()
    {
        return m_angle;
    }

    public override void SetCurrentAngle(float angle)
    {
        m_angle = angle;
        if (m_barrel != null)
        {
            m_barrel.transform.localEulerAngles = new Vector3(0, 0, -angle);
        }
    }

    void Update()
    {
        if (!m_isPlay || m_isPause)
        {
            return;
        }
        float angle = m_angle + m_direction * m_speed * ZGameController.speedMultiply * Time.deltaTime;
        float low = Mathf.Min(m_startAngle, m_endAngle);
        float high = Mathf.Max(m_startAngle, m_endAngle);
        // A range of 360 or more wraps instead of bouncing, so with 0 to 360 a step to 365 becomes
        // 5.
        if (high - low >= 360)
        {
            angle = Mathf.Repeat(angle, 360f);
        }
        else if (angle > high || angle < low)
        {
            // Overshooting stops at the limit and reverses: with 30 to 90, a step from 88 to 93
            // sets 90 and flips the direction.
            angle = Mathf.Clamp(angle, low, high);
            m_direction = -m_direction;
        }
        SetCurrentAngle(angle);
    }
}
