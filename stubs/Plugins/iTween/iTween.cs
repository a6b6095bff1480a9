// Stand-in for iTween (the Unity tweening library by Bob Berkebile, global class iTween): MoveTo,
// ShakePosition and ColorTo run over game time on the frame loop. See README.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each tween is an iTween component added to the object it moves. It runs in its Update over game
/// time (Time.deltaTime), then sends "oncomplete" and removes itself. A new tween of the same kind on
/// the same object replaces the running one. Hash keys are read without regard to case, as iTween
/// does ("easeType" = "easetype").
/// </summary>
public class iTween : MonoBehaviour
{
    /// <summary>The game names linear; easeOutExpo is iTween's default.</summary>
    public enum EaseType
    {
        easeOutExpo,
        linear
    }

    private enum Kind
    {
        Move,
        Shake,
        Color
    }

    // iTween's defaults when a tween names no time or ease.
    private const float DefaultTime = 1f;
    private const EaseType DefaultEase = EaseType.easeOutExpo;

    private Kind m_kind;
    private Hashtable m_args;
    private float m_time;
    private EaseType m_ease;
    private bool m_isLocal;
    private bool m_started;
    private bool m_stopped;
    private float m_elapsed;

    // Move: the points passed through, from the start position to the target.
    private Vector3[] m_points;
    // Shake: where the object was, and the largest offset on each axis.
    private Vector3 m_origin;
    private Vector3 m_amount;
    // Color: the colours from and to, on the object's Renderer material or else its Camera's background.
    private Color m_colorFrom;
    private Color m_colorTo;
    private Renderer m_renderer;
    private Camera m_camera;

    /// <summary>Builds the argument table from pairs of key and value.</summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2)
        {
            table.Add(args[i], args[i + 1]);
        }
        return table;
    }

    /// <summary>
    /// Moves the object to "position" (a Vector3), or along "path" (Transform[], from the current
    /// position when "movetopath" is true, the default). Keys: time, easetype, islocal, oncomplete,
    /// oncompletetarget.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Move, args);
    }

    /// <summary>
    /// Shakes the object by up to "amount" (Vector3) on each axis, less and less over "time", and then
    /// puts it back where it was. Keys as MoveTo's besides the position ones.
    /// </summary>
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Shake, args);
    }

    /// <summary>
    /// Changes the colour of the object's Renderer material (or, without one, of its Camera's
    /// background) to the colour over the time; the value ends at the colour.
    /// </summary>
    public static void ColorTo(GameObject target, Color color, float time)
    {
        Launch(target, Kind.Color, Hash("color", color, "time", time));
    }

    private static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        Hashtable clean = new Hashtable(args.Count);
        foreach (DictionaryEntry entry in args)
        {
            clean[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
        }

        foreach (iTween running in target.GetComponents<iTween>())
        {
            if (running.m_kind == kind && !running.m_stopped)
            {
                running.Stop();
            }
        }

        iTween tween = target.AddComponent<iTween>();
        tween.m_kind = kind;
        tween.m_args = clean;
        tween.m_time = clean.Contains("time") ? Convert.ToSingle(clean["time"]) : DefaultTime;
        tween.m_ease = clean.Contains("easetype") ? (EaseType)clean["easetype"] : DefaultEase;
        tween.m_isLocal = clean.Contains("islocal") && (bool)clean["islocal"];
    }

    void Update()
    {
        if (m_stopped)
        {
            return;
        }
        if (!m_started)
        {
            m_started = true;
            Begin();
        }
        else
        {
            m_elapsed += Time.deltaTime;
        }

        float t = m_time > 0f ? Math.Min(1f, Math.Max(0f, m_elapsed / m_time)) : 1f;
        Apply(t);
        if (t >= 1f)
        {
            Complete();
        }
    }

    private void Begin()
    {
        switch (m_kind)
        {
            case Kind.Move:
                m_points = MovePoints();
                break;
            case Kind.Shake:
                m_origin = GetPosition();
                m_amount = (Vector3)m_args["amount"];
                break;
            case Kind.Color:
                m_colorTo = (Color)m_args["color"];
                m_renderer = GetComponent<Renderer>();
                if (m_renderer != null)
                {
                    m_colorFrom = m_renderer.material.color;
                }
                else
                {
                    m_camera = GetComponent<Camera>();
                    m_colorFrom = m_camera.backgroundColor;
                }
                break;
        }
    }

    private Vector3[] MovePoints()
    {
        Vector3 current = GetPosition();
        if (m_args.Contains("path"))
        {
            List<Vector3> points = new List<Vector3>();
            foreach (Transform point in (Transform[])m_args["path"])
            {
                points.Add(m_isLocal ? point.localPosition : point.position);
            }
            bool moveToPath = !m_args.Contains("movetopath") || (bool)m_args["movetopath"];
            if (moveToPath)
            {
                points.Insert(0, current);
            }
            return points.ToArray();
        }

        return new Vector3[] { current, (Vector3)m_args["position"] };
    }

    private void Apply(float t)
    {
        switch (m_kind)
        {
            case Kind.Move:
                SetPosition(PointAlong(m_points, Ease(m_ease, t)));
                break;
            case Kind.Shake:
                if (t >= 1f)
                {
                    SetPosition(m_origin);
                }
                else
                {
                    float left = 1f - Ease(m_ease, t);
                    SetPosition(m_origin + new Vector3(
                        UnityEngine.Random.Range(-m_amount.x, m_amount.x) * left,
                        UnityEngine.Random.Range(-m_amount.y, m_amount.y) * left,
                        UnityEngine.Random.Range(-m_amount.z, m_amount.z) * left));
                }
                break;
            case Kind.Color:
                float e = t >= 1f ? 1f : Ease(m_ease, t);
                Color c = new Color(
                    m_colorFrom.r + (m_colorTo.r - m_colorFrom.r) * e,
                    m_colorFrom.g + (m_colorTo.g - m_colorFrom.g) * e,
                    m_colorFrom.b + (m_colorTo.b - m_colorFrom.b) * e,
                    m_colorFrom.a + (m_colorTo.a - m_colorFrom.a) * e);
                if (m_renderer != null)
                {
                    m_renderer.material.color = c;
                }
                else
                {
                    m_camera.backgroundColor = c;
                }
                break;
        }
    }

    private void Complete()
    {
        m_stopped = true;
        Destroy(this);

        if (m_args.Contains("oncomplete"))
        {
            GameObject receiver = m_args.Contains("oncompletetarget") ? (GameObject)m_args["oncompletetarget"] : gameObject;
            receiver.SendMessage((string)m_args["oncomplete"], SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>Ends a tween that a newer one of the same kind replaces; a shake first puts the object back.</summary>
    private void Stop()
    {
        if (m_kind == Kind.Shake && m_started)
        {
            SetPosition(m_origin);
        }
        m_stopped = true;
        Destroy(this);
    }

    private Vector3 GetPosition()
    {
        return m_isLocal ? transform.localPosition : transform.position;
    }

    private void SetPosition(Vector3 position)
    {
        if (m_isLocal)
        {
            transform.localPosition = position;
        }
        else
        {
            transform.position = position;
        }
    }

    /// <summary>The point at this fraction of the whole length of the line through the points.</summary>
    private static Vector3 PointAlong(Vector3[] points, float fraction)
    {
        float total = 0f;
        for (int i = 1; i < points.Length; i++)
        {
            total += (points[i] - points[i - 1]).magnitude;
        }
        if (total <= 0f || fraction >= 1f)
        {
            return points[points.Length - 1];
        }
        float distance = fraction * total;
        for (int i = 1; i < points.Length; i++)
        {
            float length = (points[i] - points[i - 1]).magnitude;
            if (distance <= length && length > 0f)
            {
                return points[i - 1] + (points[i] - points[i - 1]) * (distance / length);
            }
            distance -= length;
        }
        return points[points.Length - 1];
    }

    private static float Ease(EaseType ease, float t)
    {
        if (ease == EaseType.easeOutExpo)
        {
            return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
        }
        return t;
    }
}
