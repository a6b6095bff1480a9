// Stand-in for NGUI's UICenterOnChild (NGUI plugin); see README.
using UnityEngine;

/// <summary>
/// Sits on the content (e.g. a UIGrid) of a scroll view and moves the scroll view so that one of its
/// children is at the centre of the panel's clip area. The move is a spring of springStrength run over
/// unscaled frame time, or instant. onCenter reports the child at once, as NGUI does.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;
    public OnCenterCallback onCenter;
    /// <summary>While false, Recenter does nothing (the game turns it off around its own CenterOn).</summary>
    public bool IsRecenter = true;

    bool mSpringing;
    Vector3 mSpringTarget;

    void Start()
    {
        Recenter();
    }

    /// <summary>Centres the active child nearest to the panel's centre.</summary>
    public void Recenter()
    {
        if (!IsRecenter) return;
        UIScrollView sv = GetComponentInParent<UIScrollView>();
        if (sv == null || sv.panel == null) return;
        Vector2 c = sv.panel.clipCenter;
        Vector3 center = sv.transform.TransformPoint(new Vector3(c.x, c.y, 0f));

        Transform closest = null;
        float best = float.MaxValue;
        Transform t = transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeInHierarchy) continue;
            float d = (child.position - center).sqrMagnitude;
            if (d < best)
            {
                best = d;
                closest = child;
            }
        }
        if (closest != null) CenterOn(closest, false);
    }

    public void CenterOn(Transform target)
    {
        CenterOn(target, false);
    }

    /// <summary>Centres target: at once when instantly, else by the spring.</summary>
    public void CenterOn(Transform target, bool instantly)
    {
        UIScrollView sv = GetComponentInParent<UIScrollView>();
        if (sv != null && sv.panel != null && target != null)
        {
            Vector2 c = sv.panel.clipCenter;
            Transform svt = sv.transform;
            Vector3 offset = svt.InverseTransformPoint(target.position) - new Vector3(c.x, c.y, 0f);
            offset.z = 0f;
            if (instantly || springStrength <= 0f)
            {
                mSpringing = false;
                sv.MoveRelative(-offset);
            }
            else
            {
                mSpringTarget = svt.localPosition - offset;
                mSpringing = true;
            }
        }
        if (onCenter != null) onCenter(target != null ? target.gameObject : null);
    }

    void Update()
    {
        if (!mSpringing) return;
        UIScrollView sv = GetComponentInParent<UIScrollView>();
        if (sv == null)
        {
            mSpringing = false;
            return;
        }
        Vector3 pos = sv.transform.localPosition;
        Vector3 next = Vector3.Lerp(pos, mSpringTarget, 1f - Mathf.Exp(-springStrength * Time.unscaledDeltaTime));
        if ((next - mSpringTarget).sqrMagnitude < 0.0001f)
        {
            next = mSpringTarget;
            mSpringing = false;
        }
        sv.MoveRelative(next - pos);
    }
}
