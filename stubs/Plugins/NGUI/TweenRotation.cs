// Stand-in for NGUI's TweenRotation (NGUI plugin); see README.
using UnityEngine;

/// <summary>Tweens the object's localRotation between two sets of Euler angles.</summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
    }
}
