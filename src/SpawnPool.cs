using System.Collections.Generic;
using KEngine;
using UnityEngine;

/// <summary>
/// One pool of PoolManager: hands out instances of prefabs by name, reusing the ones given back.
/// </summary>
public class SpawnPool
{
    private string m_folder;
    private Dictionary<string, List<Transform>> m_free = new Dictionary<string, List<Transform>>();

    public SpawnPool(string folder)
    {
        m_folder = folder;
    }

    /// <summary>
    /// An instance of prefab name under parent.
    /// </summary>
    public Transform DoSpawn(string name, Transform parent)
    {
        return Spawn(m_folder + name, name, parent);
    }

    /// <summary>
    /// An instance of map section name of theme under parent; each theme has its own folder.
    /// </summary>
    public Transform DoSpawn(string name, Transform parent, ThemeType theme)
    {
        return Spawn(m_folder + theme + "/" + name, name, parent);
    }

    /// <summary>
    /// A fresh instance of prefab name under parent (the scene root when null), given back by
    /// itself after lifeTime seconds when lifeTime is above 0.
    /// </summary>
    public Transform DoSpawnNew(string name, Transform parent = null, float lifeTime = 0f)
    {
        Transform instance = Create(m_folder + name, name, parent);
        if (lifeTime > 0f)
        {
            KAsync.Start().WaitForSeconds(lifeTime).Then(() => DoDeSpawn(instance));
        }
        return instance;
    }

    /// <summary>
    /// Gives instance back to the pool.
    /// </summary>
    public void DoDeSpawn(Transform instance)
    {
        if (instance == null)
        {
            return;
        }
        instance.gameObject.SetActive(false);
        List<Transform> free;
        if (!m_free.TryGetValue(instance.name, out free))
        {
            free = new List<Transform>();
            m_free[instance.name] = free;
        }
        if (!free.Contains(instance))
        {
            free.Add(instance);
        }
    }

    /// <summary>
    /// Gives instance back to the pool.
    /// </summary>
    public void Despwan(Transform instance)
    {
        DoDeSpawn(instance);
    }

    private Transform Spawn(string path, string name, Transform parent)
    {
        List<Transform> free;
        if (m_free.TryGetValue(name, out free))
        {
            free.RemoveAll(t => t == null);
            if (free.Count > 0)
            {
                Transform instance = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
                instance.SetParent(parent, false);
                instance.gameObject.SetActive(true);
                return instance;
            }
        }
        return Create(path, name, parent);
    }

    private Transform Create(string path, string name, Transform parent)
    {
        GameObject instance = Object.Instantiate(ZLoadManager.Load<GameObject>(path));
        instance.name = name;
        instance.transform.SetParent(parent, false);
        return instance.transform;
    }
}
