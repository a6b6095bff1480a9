using System;

/// <summary>
/// The NGUI tweens of an object, grouped by TweentriggerType and group number, played together.
/// Made and kept by ViewTools.
/// </summary>
public class TweenElement
{
    /// <summary>
    /// Plays forward the tweens of trigger type and group.
    /// </summary>
    public void PlayForwardAsType(TweentriggerType type, int group)
    {
        throw new NotImplementedException("issue 8");
    }

    public void StopTweenAll()
    {
        throw new NotImplementedException("issue 8");
    }
}
