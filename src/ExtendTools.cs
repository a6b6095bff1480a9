using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small helpers: colours, ';'-separated lists, weighted picks and NGUI tween shortcuts.
/// </summary>
public class ExtendTools
{
    /// <summary>
    /// "rrggbbaa" to a colour.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        throw new System.NotImplementedException("issue 8");
    }

    public static List<float> ListStringToFloat(string value, char separator)
    {
        throw new System.NotImplementedException("issue 8");
    }

    public static List<int> ListStringToInt(string value, char separator)
    {
        throw new System.NotImplementedException("issue 8");
    }

    /// <summary>
    /// Picks an index of the list with the values as weights.
    /// </summary>
    public static int ListIntRandIndexForWeight(List<int> weights)
    {
        throw new System.NotImplementedException("issue 8");
    }

    public static void TweenClose(Transform target)
    {
        throw new System.NotImplementedException("issue 8");
    }

    public static void TweenDelayPlus(Transform target, float delay)
    {
        throw new System.NotImplementedException("issue 8");
    }

    public static void TweenRecoveryDelay(Transform target)
    {
        throw new System.NotImplementedException("issue 8");
    }

    public static void TweenAlphaPlay(Transform target, bool forward, EventDelegate onFinished, bool reset)
    {
        throw new System.NotImplementedException("issue 8");
    }

    public static void TweenPosPlay(Transform target, bool forward, EventDelegate onFinished, bool reset)
    {
        throw new System.NotImplementedException("issue 8");
    }

    public static void TweenColorPlay(Transform target, bool forward, EventDelegate onFinished, bool reset)
    {
        throw new System.NotImplementedException("issue 8");
    }

    public static void TweenScalePlay(Transform target, bool forward, EventDelegate onFinished, bool reset)
    {
        throw new System.NotImplementedException("issue 8");
    }
}
