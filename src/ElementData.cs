using System;
using UnityEngine;

/// <summary>
/// Tween data of a map element's motion, saved as JSON by JsonUtility (ZSBoomAbstract.WritePosition/WriteRotation).
/// </summary>
[Serializable]
public class ElementData
{
    public Vector3 from;
    public Vector3 to;
    public float delay;
    public float time;
    public AnimationCurve curve;
    public UITweener.Style style;
    public int GroupIndex;
}
