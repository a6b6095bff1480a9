// Stand-in for NGUI's TweenColor (NGUI plugin); see README.
using UnityEngine;

/// <summary>Tweens the colour of the widget on its object.</summary>
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.color = Color.Lerp(from, to, factor);
    }
}
