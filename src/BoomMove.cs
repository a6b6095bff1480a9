using UnityEngine;

/// <summary>
/// A cannon that moves along a path; automatic motion ping-pongs between m_path[0] and m_path[1]
/// (points beside the cannon) at a third of m_speed units a second.
/// </summary>
public class BoomMove : ZSBoomAbstract
{
    /// <summary>
    /// Path points; the first two are the ends of the automatic motion.
    /// </summary>
    public Transform[] m_path;
    public int m_speed;

    private int m_target = 1;
    private bool m_isPlay;

    public override void ResetData()
    {
        m_target = 1;
        if (m_path != null && m_path.Length > 1)
        {
            transform.localPosition = m_path[0].localPosition;
        }
    }

    public override void BoomPerformance()
    {
        m_isPlay = m_path != null && m_path.Length > 1;
    }

    public override void StopPlay()
    {
        m_isPlay = false;
    }

    public override float GetCurrentAngle()
    {
        return -m_barrel.transform.localEulerAngles.z;
    }

    public override void SetCurrentAngle(float angle)
    {
        m_barrel.transform.localEulerAngles = new Vector3(0, 0, -angle);
    }

    void Update()
    {
        if (!m_isPlay || m_isPause)
        {
            return;
        }
        Vector3 target = m_path[m_target].localPosition;
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, m_speed / 3f * ZGameController.speedMultiply * Time.deltaTime);
        if (transform.localPosition == target)
        {
            m_target = 1 - m_target;
        }
    }
}
