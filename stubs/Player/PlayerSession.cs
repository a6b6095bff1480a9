// Stand-in for the Unity player: builds the start scene and runs the frame loop on the engine stand-in,
// driven by text commands (tap NAME, tap, drag DIRECTION, wait SECONDS, screen, quit); see README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class PlayerSession
{
    public const float FrameTime = 1f / 30f;
    readonly TextWriter m_out;
    GameObject m_uiRoot;
    Action m_touch;

    public PlayerSession(TextWriter output, string playerPrefsPath = null)
    {
        m_out = output;
        if (playerPrefsPath != null)
            EngineHost.PlayerPrefsPath = playerPrefsPath;
    }

    /// <summary>The start scene: the main camera, NGUI's UI root with its camera, and the launcher.</summary>
    public void Boot()
    {
        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        Camera camera = mainCamera.AddComponent<Camera>();
        camera.orthographic = true;
        mainCamera.transform.position = new Vector3(0, 0, -10);
        // The slow-motion camera under the main camera, which the run's camera controller takes.
        new GameObject("Camera").transform.SetParent(mainCamera.transform, false);

        // The UI lives far from the game world, as on its own layer in Unity, so that its colliders
        // never touch the world's.
        m_uiRoot = new GameObject("UI Root");
        m_uiRoot.transform.position = new Vector3(100000, 0, 0);
        GameObject uiCamera = new GameObject("Camera");
        uiCamera.transform.SetParent(m_uiRoot.transform);
        uiCamera.AddComponent<Camera>().orthographic = true;
        uiCamera.AddComponent<UICamera>();

        new GameObject("ZGameLauncher").AddComponent<ZGameLauncher>();
        Wait(FrameTime);
    }

    /// <summary>Runs one command; false once the player quits.</summary>
    public bool Run(string line)
    {
        string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
            return true;
        string arg = parts.Length > 1 ? parts[1].Trim() : null;
        switch (parts[0])
        {
            case "tap":
                Tap(arg);
                break;
            case "drag":
                Drag(arg);
                break;
            case "wait":
                float seconds;
                if (arg == null || !float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    m_out.WriteLine("wait needs a number of seconds");
                else
                    Wait(seconds);
                break;
            case "screen":
                Screen();
                break;
            case "quit":
                Quit();
                return false;
            default:
                m_out.WriteLine("unknown command: " + parts[0] + " (tap NAME, tap, drag DIRECTION, wait SECONDS, screen, quit)");
                break;
        }
        Wait(0.1f);
        return !EngineHost.HasQuit;
    }

    public void Wait(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
        for (int i = 0; i < frames; i++)
        {
            EngineHost.RunFrame(FrameTime, m_touch);
            m_touch = null;
        }
    }

    public void Quit()
    {
        EngineHost.Quit();
    }

    /// <summary>A swipe of 300 pixels from the screen centre: left, right, up or down.</summary>
    void Drag(string direction)
    {
        Vector3 move;
        switch (direction)
        {
            case "left": move = new Vector3(-300, 0, 0); break;
            case "right": move = new Vector3(300, 0, 0); break;
            case "up": move = new Vector3(0, 300, 0); break;
            case "down": move = new Vector3(0, -300, 0); break;
            default:
                m_out.WriteLine("drag needs a direction: left, right, up or down");
                return;
        }
        EngineHost.Drag(move);
    }

    void Tap(string name)
    {
        if (name == null)
        {
            EngineHost.Tap();
            return;
        }
        // NAME[n]: the n-th (from 1) of several objects that take a tap under that name.
        int nth = 1;
        if (name.EndsWith("]") && name.LastIndexOf('[') > 0)
        {
            int open = name.LastIndexOf('[');
            nth = int.Parse(name.Substring(open + 1, name.Length - open - 2));
            name = name.Substring(0, open);
        }
        List<GameObject> found = Find(name);
        if (found.Count == 0)
        {
            m_out.WriteLine("nothing named " + name + " on the screen");
            return;
        }
        // Where several objects carry the name, the one that takes a tap is meant.
        List<GameObject> tappable = found.Where(TakesTap).ToList();
        GameObject go = (tappable.Count > 0 ? tappable : found)[Math.Min(nth, Math.Max(tappable.Count, 1)) - 1];
        if (tappable.Count > 1 && nth == 1)
            m_out.WriteLine(tappable.Count + " objects named " + name + " take a tap; tapped " + PathOf(go) + " (use a path A/B)");
        // Delivered in the next frame, after the Start of what was added before it, as in Unity.
        m_touch = () =>
        {
            if (!UICamera.Tap(go))
                m_out.WriteLine(name + " does not take a tap");
        };
    }

    static bool TakesTap(GameObject go)
    {
        Collider collider = go.GetComponent<Collider>();
        return collider != null && collider.enabled;
    }

    /// <summary>Active scene objects named NAME, or whose path ends with A/B.</summary>
    List<GameObject> Find(string name)
    {
        string[] path = name.Split('/');
        List<GameObject> result = new List<GameObject>();
        foreach (GameObject root in EngineHost.SceneRoots())
            Collect(root.transform, path, result);
        return result;
    }

    static void Collect(Transform t, string[] path, List<GameObject> result)
    {
        if (!t.gameObject.activeInHierarchy)
            return;
        if (EndsWith(t, path))
            result.Add(t.gameObject);
        for (int i = 0; i < t.childCount; i++)
            Collect(t.GetChild(i), path, result);
    }

    static bool EndsWith(Transform t, string[] path)
    {
        for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
        {
            if (t == null || t.name != path[i])
                return false;
        }
        return true;
    }

    static string PathOf(GameObject go)
    {
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent)
            path = t.name + "/" + path;
        return path;
    }

    /// <summary>For each open view (an active object under the UI root): its active labels and what takes a tap.</summary>
    void Screen()
    {
        foreach (Transform view in m_uiRoot.transform)
        {
            if (!view.gameObject.activeInHierarchy || view.GetComponent<Camera>() != null)
                continue;
            m_out.WriteLine("== " + view.name);
            Show(view, null);
        }
        m_out.WriteLine("==");
    }

    /// <summary>
    /// t and what lies below it, as far as a scroll view shows it: clip is the panel of the scroll view
    /// t sits in, and what lies outside its clip area is scrolled out. A panel draws what lies below it,
    /// under its own clip only, and shows nothing while its clip area is scrolled out entirely.
    /// </summary>
    void Show(Transform t, UIPanel clip)
    {
        if (!t.gameObject.activeInHierarchy)
            return;
        bool inside = clip == null || clip.IsVisible(t.position);
        UIPanel panel = t.GetComponent<UIPanel>();
        if (panel != null)
        {
            if (clip != null && !clip.IsVisible(panel))
                return;
            clip = t.GetComponent<UIScrollView>() != null ? panel : null;
        }
        if (inside)
        {
            UILabel label = t.GetComponent<UILabel>();
            if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
                m_out.WriteLine("  " + t.name + ": " + label.text.Replace("\n", " / "));
            if (TakesTap(t.gameObject))
                m_out.WriteLine("  [" + t.name + "]");
        }
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), clip);
    }
}
