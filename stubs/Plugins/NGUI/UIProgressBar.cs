// Stand-in for NGUI's UIProgressBar (NGUI plugin); see README.
using UnityEngine;

/// <summary>A progress bar: its value, 0 to 1.</summary>
public class UIProgressBar : UIWidgetContainer
{
    [SerializeField] protected float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}
