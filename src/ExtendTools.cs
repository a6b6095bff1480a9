/*
 * TweenDelayPlus and TweenRecoveryDelay share s_delays. A target's delays can be raised and put
 * back any number of times without drifting.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small helpers: colours, ';'-separated lists, weighted picks and NGUI tween shortcuts.
/// </summary>
public class ExtendTools
{
    /// <summary>
    /// The first delay seen for each tween is kept and never removed. A later TweenDelayPlus adds
    /// to that value, not to the current one: 0.2 plus 0.5 gives 0.7, then plus 0.3 gives 0.5, not
    /// 1.0.
    /// </summary>
    private static Dictionary<UITweener, float> s_delays = new Dictionary<UITweener, float>();

    /// <summary>
    /// "rrggbbaa" to a colour.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        float[] c = new float[4];
        for (int i = 0; i < 4; i++)
        {
            // Needs at least eight hex digits, two per channel. For example, "ff8000ff" gives
            // 255/255, 128/255 ≈ 0.502, 0 and 1.
            c[i] = System.Convert.ToInt32(hex.Substring(i * 2, 2), 16) / 255f;
        }
        return new Color(c[0], c[1], c[2], c[3]);
    }

    public static List<float> ListStringToFloat(string value, char separator)
    {
        // Invariant culture, so "1.5" parses the same under any device locale. An empty part, as
        // from a trailing separator, throws FormatException.
        return new List<string>(value.Split(separator)).ConvertAll(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
    }

    public static List<int> ListStringToInt(string value, char separator)
    {
        return new List<string>(value.Split(separator)).ConvertAll(int.Parse);
    }

    /// <summary>
    /// Picks an index of the list with the values as weights.
    /// </summary>
    public static int ListIntRandIndexForWeight(List<int> weights)
    {
        int total = 0;
        weights.ForEach(w => total += w);
        // Weights [1, 3] give a total of 4. Pick 0 drops below zero at index 0, and picks 1 to 3
        // drop below zero at index 1, so index 1 comes out three times as often.
        int pick = Random.Range(0, total);
        for (int i = 0; i < weights.Count; i++)
        {
            pick -= weights[i];
            if (pick < 0)
            {
                return i;
            }
        }
        // Reached only when no pick falls below zero, as with all weights zero.
        return weights.Count - 1;
    }

    public static void TweenClose(Transform target)
    {
        foreach (UITweener tween in target.GetComponents<UITweener>())
        {
            tween.ResetToBeginning(false);
        }
    }

    /// <summary>
    /// Adds delay to the tweens of target, keeping their own delay for TweenRecoveryDelay.
    /// </summary>
    public static void TweenDelayPlus(Transform target, float delay)
    {
        foreach (UITweener tween in target.GetComponents<UITweener>())
        {
            if (!s_delays.ContainsKey(tween))
            {
                s_delays[tween] = tween.delay;
            }
            tween.delay = s_delays[tween] + delay;
        }
    }

    public static void TweenRecoveryDelay(Transform target)
    {
        foreach (UITweener tween in target.GetComponents<UITweener>())
        {
            if (s_delays.ContainsKey(tween))
            {
                tween.delay = s_delays[tween];
            }
        }
    }

    public static void TweenAlphaPlay(Transform target, bool forward, EventDelegate onFinished, bool reset)
    {
        TweenPlay(target.GetComponent<TweenAlpha>(), forward, onFinished, reset);
    }

    public static void TweenPosPlay(Transform target, bool forward, EventDelegate onFinished, bool reset)
    {
        TweenPlay(target.GetComponent<TweenPosition>(), forward, onFinished, reset);
    }

    public static void TweenColorPlay(Transform target, bool forward, EventDelegate onFinished, bool reset)
    {
        TweenPlay(target.GetComponent<TweenColor>(), forward, onFinished, reset);
    }

    public static void TweenScalePlay(Transform target, bool forward, EventDelegate onFinished, bool reset)
    {
        TweenPlay(target.GetComponent<TweenScale>(), forward, onFinished, reset);
    }

    private static void TweenPlay(UITweener tween, bool forward, EventDelegate onFinished, bool reset)
    {
        if (onFinished != null)
        {
            // Set replaces any earlier finish callbacks instead of adding to them. A null
            // onFinished keeps them.
            EventDelegate.Set(tween.onFinished, onFinished);
        }
        tween.Play(forward);
        // Reset runs after Play, so the tween starts again from its beginning for the new
        // direction.
        if (reset)
        {
            tween.ResetToBeginning();
        }
    }
}
