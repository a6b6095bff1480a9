using UnityEngine;

/// <summary>
/// Loads resources by path (Resources.Load).
/// </summary>
public class ZLoadManager
{
    public static T Load<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }
}
