using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scrolled grid of pages that reuses a few child items: setItem fills the items with the pages
/// that come into view.
/// </summary>
public class ScrollGrid : MonoBehaviour
{
    private List<Transform> m_items = new List<Transform>();
    private int m_count;
    private Action<Transform[], int, int> m_setItem;

    /// <summary>
    /// Sets up count pages; setItem(items, start, end) fills items with pages start to end.
    /// </summary>
    public void SetGrid(int count, Action<Transform[], int, int> setItem)
    {
        m_items.Clear();
        m_count = count;
        m_setItem = setItem;
        for (int i = 0; i < transform.childCount && i < count; i++)
        {
            m_items.Add(transform.GetChild(i));
        }
        setItem(m_items.ToArray(), 0, m_items.Count - 1);
    }

    /// <summary>
    /// Jumps to page index.
    /// </summary>
    public void GotoIndex(int index)
    {
        int start = Mathf.Clamp(index, 0, Mathf.Max(0, m_count - m_items.Count));
        m_setItem(m_items.ToArray(), start, start + m_items.Count - 1);
    }

    /// <summary>
    /// Scrolls to page index.
    /// </summary>
    public void GoToIndexNew(int index)
    {
        GotoIndex(index);
    }

    /// <summary>
    /// Removes the grid's items.
    /// </summary>
    public void ClearChild()
    {
        m_items.Clear();
    }
}
