// Stand-in for NGUI's TweenAlpha (NGUI plugin); see README.
using UnityEngine;

/// <summary>Tweens the alpha of the widget or panel (UIRect) on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIRect r = GetComponent<UIRect>();
        if (r != null) r.alpha = Mathf.Lerp(from, to, factor);
    }

    /// <summary>
    /// Fades go from its current alpha to alpha over duration (a Once tween from the start, replacing
    /// its onFinished); at once when duration is 0 or less.
    /// </summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = go.GetComponent<TweenAlpha>();
        if (comp == null) comp = go.AddComponent<TweenAlpha>();
        comp.Restart(duration);
        UIRect r = go.GetComponent<UIRect>();
        comp.from = r != null ? r.alpha : alpha;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
