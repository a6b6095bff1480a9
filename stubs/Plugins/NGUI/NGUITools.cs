// Stand-in for NGUI's NGUITools (NGUI plugin); see README.
using UnityEngine;

/// <summary>NGUI's helpers for objects: layers, new children.</summary>
public static class NGUITools
{
    /// <summary>Sets the layer of the object and of everything below it.</summary>
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            SetLayer(t.GetChild(i).gameObject, layer);
        }
    }

    /// <summary>A new empty object under parent, on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        if (parent != null) Attach(go, parent);
        return go;
    }

    /// <summary>A copy of prefab under parent, on the parent's layer, at the parent's origin.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (go != null && parent != null) Attach(go, parent);
        return go;
    }

    static void Attach(GameObject go, GameObject parent)
    {
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }
}
