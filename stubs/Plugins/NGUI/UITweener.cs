// Stand-in for NGUI's UITweener (NGUI plugin); see README.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the Tween* components. A tween plays while it is enabled: after delay seconds its factor
/// runs from 0 to 1 over duration seconds (backwards when played in reverse), shaped by
/// animationCurve, and each Update sets the tweened value. Time is unscaled game time. A Once tween
/// disables itself at its end and then runs onFinished; Loop starts over, PingPong turns round.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public float delay = 0f;
    public float duration = 1f;
    /// <summary>The game's TweenElement picks tweens by group and trigger.</summary>
    public int triggerGroup = 0;
    public TweentriggerType triggerType = TweentriggerType.NON;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    float mDelayLeft;
    float mFactor;
    bool mForward = true;

    float amountPerDelta
    {
        get { return duration > 0f ? 1f / duration : 1000f; }
    }

    void Update()
    {
        float delta = Time.unscaledDeltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f) return;
            delta = -mDelayLeft;
            mDelayLeft = 0f;
        }

        mFactor += (mForward ? amountPerDelta : -amountPerDelta) * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
            else if (mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mForward = !mForward;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mForward = !mForward;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    /// <summary>Sets the tweened value for a factor.</summary>
    protected void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Set(onFinished, del);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void Play()
    {
        Play(true);
    }

    /// <summary>Plays on from where it is, towards to (forward) or from.</summary>
    public void Play(bool forward)
    {
        mForward = forward;
        if (!enabled)
        {
            enabled = true;
            mStarted = false;
        }
    }

    /// <summary>Back to the start of the current direction, showing that value; it waits its delay again.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mForward ? 0f : 1f;
        Sample(mFactor, false);
    }

    /// <summary>As ResetToBeginning(), and then plays on (true) or stays stopped (false).</summary>
    public void ResetToBeginning(bool play)
    {
        ResetToBeginning();
        enabled = play;
    }

    /// <summary>For the Begin helpers: a Once tween of the given duration from factor 0, enabled.</summary>
    protected void Restart(float newDuration)
    {
        duration = newDuration;
        style = Style.Once;
        animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
        delay = 0f;
        mForward = true;
        mFactor = 0f;
        mStarted = false;
        onFinished.Clear();
        enabled = true;
    }
}
