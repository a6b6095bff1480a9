using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the views' and modules' coroutines under ZCoroutineType keys, so a key's coroutines can
/// be stopped from anywhere. They run on the launcher, which lives as long as the game.
/// </summary>
public class ZCoroutineController
{
    private static Dictionary<ZCoroutineType, List<Coroutine>> m_running = new Dictionary<ZCoroutineType, List<Coroutine>>();

    /// <summary>
    /// Starts routine under type, beside the ones already running under it.
    /// </summary>
    public static void CoroutineInit(ZCoroutineType type, IEnumerator routine)
    {
        List<Coroutine> routines;
        if (!m_running.TryGetValue(type, out routines))
        {
            routines = new List<Coroutine>();
            m_running[type] = routines;
        }
        routines.Add(ZGameLauncher.instance.StartCoroutine(routine));
    }

    /// <summary>
    /// Stops every coroutine running under type.
    /// </summary>
    public static void RemoveCoroutine(ZCoroutineType type)
    {
        List<Coroutine> routines;
        if (m_running.TryGetValue(type, out routines))
        {
            m_running.Remove(type);
            foreach (Coroutine routine in routines)
            {
                ZGameLauncher.instance.StopCoroutine(routine);
            }
        }
    }
}
