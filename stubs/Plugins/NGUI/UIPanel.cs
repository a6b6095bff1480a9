// Stand-in for NGUI's UIPanel (NGUI plugin); see README.
using UnityEngine;

/// <summary>
/// A panel: depth and sorting of the widgets below it, and the clip area a scroll view moves through.
/// The clip area is mClipSize around mClipCenter, shifted by clipOffset; a panel without a clip size
/// covers the screen.
/// </summary>
public class UIPanel : UIRect
{
    public int startingRenderQueue = 3000;

    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth = 0;
    [SerializeField] int mSortingOrder = 0;
    [SerializeField] Vector2 mClipCenter = new Vector2(0f, 0f);
    [SerializeField] Vector2 mClipSize = new Vector2(0f, 0f);
    [SerializeField] Vector2 mClipOffset = new Vector2(0f, 0f);

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int sortingOrder
    {
        get { return mSortingOrder; }
        set { mSortingOrder = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    /// <summary>The centre of the clip area in the panel's own space.</summary>
    internal Vector2 clipCenter
    {
        get { return new Vector2(mClipCenter.x + mClipOffset.x, mClipCenter.y + mClipOffset.y); }
    }

    /// <summary>The size of the clip area (the screen when none is set).</summary>
    internal Vector2 clipSize
    {
        get
        {
            return new Vector2(mClipSize.x > 0f ? mClipSize.x : Screen.width,
                mClipSize.y > 0f ? mClipSize.y : Screen.height);
        }
    }

    /// <summary>Whether a world point lies in the clip area (this and the next: host entries for the player's screen).</summary>
    public bool IsVisible(Vector3 worldPos)
    {
        return Overlaps(worldPos, Vector2.zero);
    }

    /// <summary>Whether a panel below this one reaches into this clip area with its own.</summary>
    public bool IsVisible(UIPanel child)
    {
        Vector2 c = child.clipCenter;
        return Overlaps(child.transform.TransformPoint(new Vector3(c.x, c.y, 0f)), child.clipSize * 0.5f);
    }

    /// <summary>
    /// Whether the area of halfSize around a world point reaches a pixel at least into the clip area
    /// (a page a spring has all but moved out does not).
    /// </summary>
    bool Overlaps(Vector3 worldPos, Vector2 halfSize)
    {
        Vector3 p = transform.InverseTransformPoint(worldPos);
        Vector2 c = clipCenter;
        Vector2 reach = clipSize * 0.5f + halfSize - Vector2.one;
        return Mathf.Abs(p.x - c.x) <= reach.x && Mathf.Abs(p.y - c.y) <= reach.y;
    }

    /// <summary>
    /// How far content spanning min..max (panel space) must move to sit within the clip area: content
    /// smaller than the area is brought inside it, larger content is brought to cover it.
    /// </summary>
    public Vector3 CalculateConstrainOffset(Vector3 min, Vector3 max)
    {
        Vector2 c = clipCenter;
        Vector2 size = clipSize;
        float x = ConstrainAxis(min.x, max.x, c.x - size.x * 0.5f, c.x + size.x * 0.5f);
        float y = ConstrainAxis(min.y, max.y, c.y - size.y * 0.5f, c.y + size.y * 0.5f);
        return new Vector3(x, y, 0f);
    }

    static float ConstrainAxis(float min, float max, float areaMin, float areaMax)
    {
        if (max - min <= areaMax - areaMin)
        {
            if (min < areaMin) return areaMin - min;
            if (max > areaMax) return areaMax - max;
        }
        else
        {
            if (min > areaMin) return areaMin - min;
            if (max < areaMax) return areaMax - max;
        }
        return 0f;
    }
}
