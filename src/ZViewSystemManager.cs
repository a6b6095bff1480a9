using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the view modules by name and opens and closes them. A module's ViewInit runs on its first
/// open; the object it returns goes under the UI root unless it already has a parent. Each open
/// activates the object and calls ViewOpen; each close calls ViewClose and deactivates the object.
/// </summary>
public class ZViewSystemManager
{
    private class ViewItem
    {
        public IZViewInterface module;
        public GameObject root;
        public bool isInit;
        public bool isOpened;
    }

    private Dictionary<string, ViewItem> m_viewDic = new Dictionary<string, ViewItem>();

    /// <summary>
    /// Keeps the module under its GetName() and lets it register its events (events may reach it
    /// before its first open).
    /// </summary>
    public void RegisterView(IZViewInterface viewModule)
    {
        ViewItem item = new ViewItem();
        item.module = viewModule;
        m_viewDic[viewModule.GetName()] = item;
        viewModule.RegisterEvents(ZEntity<ZEventManager>.GetEntity());
    }

    public void OpenView(string name)
    {
        ViewItem item = GetItem(name);
        if (!item.isInit)
        {
            item.isInit = true;
            item.root = item.module.ViewInit();
            if (item.root != null && item.root.transform.parent == null)
            {
                item.root.transform.SetParent(ZGameLauncher.instance.m_uiRoot.transform, false);
            }
        }
        // A view opened again while open is closed first, so that its ViewOpen and ViewClose stay paired.
        if (item.isOpened)
        {
            CloseView(name);
        }
        // Marked open before ViewOpen, so that a ViewOpen which closes its own view leaves it closed.
        item.isOpened = true;
        if (item.root != null)
        {
            item.root.SetActive(true);
        }
        item.module.ViewOpen();
    }

    public void CloseView(string name)
    {
        ViewItem item = GetItem(name);
        if (!item.isInit)
        {
            // Never opened: there is nothing to close.
            return;
        }
        item.isOpened = false;
        item.module.ViewClose();
        if (item.root != null)
        {
            item.root.SetActive(false);
        }
    }

    public bool IsOpened(string name)
    {
        ViewItem item;
        return m_viewDic.TryGetValue(name, out item) && item.isOpened;
    }

    public T GetViewModule<T>(string name) where T : class
    {
        return (T)GetItem(name).module;
    }

    private ViewItem GetItem(string name)
    {
        ViewItem item;
        if (!m_viewDic.TryGetValue(name, out item))
        {
            throw new KeyNotFoundException("No view module is registered as " + name);
        }
        return item;
    }
}
