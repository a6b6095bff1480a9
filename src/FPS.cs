using UnityEngine;

/// <summary>
/// Frame-rate counter, created once when the first run starts: it reports the frame rate of the
/// game so far.
/// </summary>
public class FPS
{
    public static bool isCompleted;

    public static void CreateFPS()
    {
        isCompleted = true;
        Debug.Log("FPS " + (int)(Time.frameCount / Time.realtimeSinceStartup));
    }
}
