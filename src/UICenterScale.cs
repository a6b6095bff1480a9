using System;
using UnityEngine;

/// <summary>
/// Sits on the grid of a scroll view and reports through onCenter the active child nearest the
/// middle of the view's clip area, each time that child changes (on opening and after a scroll).
/// </summary>
public class UICenterScale : MonoBehaviour
{
    public Action<GameObject> onCenter;

    private GameObject m_centered;

    void LateUpdate()
    {
        UIScrollView sv = GetComponentInParent<UIScrollView>();
        if (sv == null)
        {
            return;
        }
        Vector2 c = sv.panel.clipCenter;
        Vector3 center = sv.transform.TransformPoint(new Vector3(c.x, c.y, 0f));
        GameObject nearest = null;
        float best = float.MaxValue;
        foreach (Transform child in transform)
        {
            float d = (child.position - center).sqrMagnitude;
            if (child.gameObject.activeSelf && d < best)
            {
                best = d;
                nearest = child.gameObject;
            }
        }
        if (nearest != m_centered)
        {
            m_centered = nearest;
            if (nearest != null && onCenter != null)
            {
                onCenter(nearest);
            }
        }
    }
}
