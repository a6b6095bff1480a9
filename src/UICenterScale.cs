using System;
using UnityEngine;

/// <summary>
/// Centers the item nearest the middle of a scrolled grid and scales items by their distance to
/// it; reports the centered item through onCenter.
/// </summary>
public class UICenterScale : MonoBehaviour
{
    public Action<GameObject> onCenter;
}
