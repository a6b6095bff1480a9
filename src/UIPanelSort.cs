using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps an effect drawn in front of the widgets of m_panel.
/// </summary>
public class UIPanelSort : MonoBehaviour
{
    public UIPanel m_panel;

    void OnEnable()
    {
        Delay();
    }

    /// <summary>
    /// Sorts the effect against m_panel once the panel has been laid out.
    /// </summary>
    public void Delay()
    {
        StartCoroutine(Sort());
    }

    private IEnumerator Sort()
    {
        yield return null;
        if (m_panel == null)
        {
            m_panel = GetComponentInParent<UIPanel>();
        }
        if (m_panel == null)
        {
            yield break;
        }
        foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
        {
            r.sortingOrder = m_panel.sortingOrder + 1;
        }
    }
}
