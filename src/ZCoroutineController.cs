using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the views' and modules' coroutines, one per ZCoroutineType key, so a key's coroutine can
/// be stopped from anywhere. They run on the launcher, which lives as long as the game.
/// </summary>
public class ZCoroutineController
{
    private static Dictionary<ZCoroutineType, Coroutine> m_running = new Dictionary<ZCoroutineType, Coroutine>();

    /// <summary>
    /// Starts routine under type, stopping the one that ran under it.
    /// </summary>
    public static void CoroutineInit(ZCoroutineType type, IEnumerator routine)
    {
        RemoveCoroutine(type);
        m_running[type] = ZGameLauncher.instance.StartCoroutine(routine);
    }

    /// <summary>
    /// Stops the coroutine running under type, if any.
    /// </summary>
    public static void RemoveCoroutine(ZCoroutineType type)
    {
        Coroutine routine;
        if (m_running.TryGetValue(type, out routine))
        {
            m_running.Remove(type);
            ZGameLauncher.instance.StopCoroutine(routine);
        }
    }
}
