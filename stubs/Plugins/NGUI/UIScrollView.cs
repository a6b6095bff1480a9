// Stand-in for NGUI's UIScrollView (NGUI plugin); see README.
using System;
using UnityEngine;

/// <summary>
/// A scroll view: its object carries the clipping UIPanel, and moving the view moves its transform
/// and the panel's clipOffset the opposite way, so the clip area stays where it is and the content
/// slides through it. bounds are those of the child widgets, in the view's own space.
/// </summary>
public class UIScrollView : MonoBehaviour
{
    public enum DragEffect
    {
        None,
        MomentumAndSpring,
    }

    /// <summary>The game only declares a field of this type.</summary>
    public enum Movement
    {
    }

    public delegate void OnDragNotification();

    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public float momentumAmount = 35f;
    public bool iOSDragEmulation = true;

    public OnDragNotification onDragStarted;
    public OnDragNotification onMomentumMove;
    /// <summary>Called each time the view moves.</summary>
    public Action onMoveing;

    bool mPressed;
    bool mDragStarted;

    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    /// <summary>The box around the enabled child widgets, in this object's space.</summary>
    public Bounds bounds
    {
        get
        {
            UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
            bool any = false;
            Vector3 min = Vector3.zero;
            Vector3 max = Vector3.zero;
            Transform me = transform;
            for (int i = 0; i < widgets.Length; ++i)
            {
                UIWidget w = widgets[i];
                if (!w.enabled) continue;
                float left = w.pivot == UIWidget.Pivot.Right ? -w.width : -w.width * 0.5f;
                float bottom = -w.height * 0.5f;
                for (int c = 0; c < 4; ++c)
                {
                    Vector3 corner = new Vector3(left + ((c & 1) != 0 ? w.width : 0f), bottom + ((c & 2) != 0 ? w.height : 0f), 0f);
                    Vector3 p = me.InverseTransformPoint(w.transform.TransformPoint(corner));
                    if (!any)
                    {
                        min = p;
                        max = p;
                        any = true;
                    }
                    else
                    {
                        min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                        max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
                    }
                }
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }
    }

    /// <summary>Moves the view by a world-space amount.</summary>
    public void MoveAbsolute(Vector3 absolute)
    {
        Vector3 a = transform.InverseTransformPoint(absolute);
        Vector3 b = transform.InverseTransformPoint(Vector3.zero);
        MoveRelative(a - b);
    }

    /// <summary>Moves the view by a local amount; the clip area stays put.</summary>
    internal void MoveRelative(Vector3 relative)
    {
        if (mPressed && !mDragStarted)
        {
            mDragStarted = true;
            if (onDragStarted != null) onDragStarted();
        }
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null)
        {
            Vector2 co = p.clipOffset;
            co.x -= relative.x;
            co.y -= relative.y;
            p.clipOffset = co;
        }
        if (onMoveing != null) onMoveing();
    }

    /// <summary>A press starts a drag; the first move during it reports onDragStarted.</summary>
    public void Press(bool pressed)
    {
        mPressed = pressed;
        mDragStarted = false;
    }

    /// <summary>
    /// Brings the content's top-left corner to the clip area's top-left corner, along each axis on
    /// which the content is larger than the area (the axes it can scroll on).
    /// </summary>
    public void ResetPosition()
    {
        UIPanel p = panel;
        if (p == null) return;
        Bounds b = bounds;
        Vector2 c = p.clipCenter;
        Vector2 size = p.clipSize;
        float dx = b.size.x > size.x ? (c.x - size.x * 0.5f) - b.min.x : 0f;
        float dy = b.size.y > size.y ? (c.y + size.y * 0.5f) - b.max.y : 0f;
        if (dx != 0f || dy != 0f) MoveRelative(new Vector3(dx, dy, 0f));
    }
}
