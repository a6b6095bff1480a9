using System;
using UnityEngine;

/// <summary>
/// Keeps an effect drawn in front of the widgets of m_panel.
/// </summary>
public class UIPanelSort : MonoBehaviour
{
    public UIPanel m_panel;

    /// <summary>
    /// Sorts the effect against m_panel once the panel has been laid out.
    /// </summary>
    public void Delay()
    {
        throw new NotImplementedException("issue 8");
    }
}
