using System;
using UnityEngine;

/// <summary>
/// One pool of PoolManager: hands out instances of prefabs by name, reusing the ones given back.
/// </summary>
public class SpawnPool
{
    /// <summary>
    /// An instance of prefab name under parent.
    /// </summary>
    public Transform DoSpawn(string name, Transform parent)
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// An instance of map section name of theme under parent.
    /// </summary>
    public Transform DoSpawn(string name, Transform parent, ThemeType theme)
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// A fresh instance of prefab name under parent (the scene root when null), given back by
    /// itself after lifeTime seconds when lifeTime is above 0.
    /// </summary>
    public Transform DoSpawnNew(string name, Transform parent = null, float lifeTime = 0f)
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// Gives instance back to the pool.
    /// </summary>
    public void DoDeSpawn(Transform instance)
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// Gives instance back to the pool.
    /// </summary>
    public void Despwan(Transform instance)
    {
        throw new NotImplementedException("issue 9");
    }
}
