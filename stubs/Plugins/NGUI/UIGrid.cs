// Stand-in for NGUI's UIGrid (NGUI plugin); see README.
using UnityEngine;

/// <summary>
/// Lays its children out in cells of cellWidth x cellHeight, in child order, from the grid's origin
/// rightwards and downwards (Horizontal) or downwards and rightwards (Vertical), starting a new line
/// after maxPerLine cells when maxPerLine is above 0. It lays out at Start and on the Update after repositionNow is set, then disables itself
/// until asked again, as NGUI does.
/// </summary>
public class UIGrid : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    bool mReposition;

    public bool repositionNow
    {
        get { return mReposition; }
        set
        {
            if (value)
            {
                mReposition = true;
                enabled = true;
            }
        }
    }

    void Start()
    {
        Reposition();
        enabled = false;
    }

    void Update()
    {
        if (mReposition) Reposition();
        enabled = false;
    }

    public void Reposition()
    {
        mReposition = false;
        Transform t = transform;
        int x = 0;
        int y = 0;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            float z = child.localPosition.z;
            if (arrangement == Arrangement.Horizontal)
                child.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
            else
                child.localPosition = new Vector3(cellWidth * y, -cellHeight * x, z);

            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
