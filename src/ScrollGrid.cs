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

    /// <summary>
    /// Sets up count pages; setItem(items, start, end) fills items with pages start to end.
    /// </summary>
    public void SetGrid(int count, Action<Transform[], int, int> setItem)
    {
        m_items.Clear();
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
        throw new NotImplementedException("issue 11");
    }

    /// <summary>
    /// Scrolls to page index.
    /// </summary>
    public void GoToIndexNew(int index)
    {
        throw new NotImplementedException("issue 11");
    }

    /// <summary>
    /// Removes the grid's items.
    /// </summary>
    public void ClearChild()
    {
        m_items.Clear();
    }
}
