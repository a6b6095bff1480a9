// Part of the SDK stand-ins (stubs/Plugins), standing in for no SDK of its own: runs their work on
// the frame loop (KAsync chains, the next-frame answers of Facebook, IronSource and the store). See README.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hidden object, made on first need and kept across scene loads, whose Update runs what the SDK
/// stand-ins ask for "on the next frame" and whose coroutines carry their chains.
/// </summary>
internal class PluginRunner : MonoBehaviour
{
    private static PluginRunner s_instance;

    private List<Action> m_pending = new List<Action>();

    /// <summary>Runs the action on the runner's next Update.</summary>
    public static void OnNextUpdate(Action action)
    {
        GetRunner().m_pending.Add(action);
    }

    /// <summary>Runs the routine as a coroutine of the runner, starting now.</summary>
    public static Coroutine Run(IEnumerator routine)
    {
        return GetRunner().StartCoroutine(routine);
    }

    private static PluginRunner GetRunner()
    {
        // A destroyed runner (e.g. the game was loaded afresh) compares equal to null and is made again.
        if (s_instance == null)
        {
            GameObject go = new GameObject("PluginRunner");
            UnityEngine.Object.DontDestroyOnLoad(go);
            s_instance = go.AddComponent<PluginRunner>();
        }
        return s_instance;
    }

    void Update()
    {
        if (m_pending.Count == 0)
        {
            return;
        }
        // What these actions ask for "next frame" waits for the next Update. Each runs as its own
        // coroutine, so an exception in one is reported by the engine and the others still run.
        List<Action> due = m_pending;
        m_pending = new List<Action>();
        foreach (Action action in due)
        {
            StartCoroutine(RunAction(action));
        }
    }

    private static IEnumerator RunAction(Action action)
    {
        action();
        yield break;
    }
}
