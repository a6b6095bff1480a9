using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The NGUI tweens of an object, grouped by TweentriggerType and group number, played together.
/// Made and kept by ViewTools.
/// </summary>
public class TweenElement
{
    private List<UITweener> m_tweens = new List<UITweener>();

    public TweenElement(Transform transform)
    {
        m_tweens.AddRange(transform.GetComponentsInChildren<UITweener>(true));
    }

    private IEnumerable<UITweener> Of(TweentriggerType type, int group)
    {
        return m_tweens.FindAll(t => t != null && t.triggerType == type && t.triggerGroup == group);
    }

    /// <summary>
    /// Plays forward the tweens of trigger type and group.
    /// </summary>
    public void PlayForwardAsType(TweentriggerType type, int group)
    {
        Play(type, group, true);
    }

    /// <summary>
    /// Plays the tweens of type and group forward, from their start when fromStart.
    /// </summary>
    public void Play(TweentriggerType type, int group, bool fromStart)
    {
        foreach (UITweener tween in Of(type, group))
        {
            if (fromStart)
            {
                tween.ResetToBeginning();
            }
            tween.PlayForward();
        }
    }

    /// <summary>
    /// Puts the tweens of type and group back to their start, stopped.
    /// </summary>
    public void Reset(TweentriggerType type, int group)
    {
        foreach (UITweener tween in Of(type, group))
        {
            tween.ResetToBeginning(false);
        }
    }

    public void StopTweenAll()
    {
        foreach (UITweener tween in m_tweens)
        {
            if (tween != null)
            {
                tween.enabled = false;
            }
        }
    }
}
