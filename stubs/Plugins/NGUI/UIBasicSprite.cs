// Stand-in for NGUI's UIBasicSprite (NGUI plugin); see README.
using UnityEngine;

/// <summary>Base of sprite and texture widgets: the filled part, 0 to 1.</summary>
public abstract class UIBasicSprite : UIWidget
{
    [SerializeField] protected float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}
