// Stand-in for NGUI's UICenterOnClick (NGUI plugin); see README.
using System;
using UnityEngine;

/// <summary>Centres its own object in the UICenterOnChild above it.</summary>
public class UICenterOnClick : MonoBehaviour
{
    /// <summary>Centres this object, then calls done (if any).</summary>
    public void SelectMe(Action done)
    {
        UICenterOnChild center = GetComponentInParent<UICenterOnChild>();
        if (center != null && center.enabled) center.CenterOn(transform);
        if (done != null) done();
    }
}
