/// <summary>
/// Frame-rate counter, created once when the first run starts.
/// </summary>
public class FPS
{
    public static bool isCompleted;

    public static void CreateFPS()
    {
        throw new System.NotImplementedException("issue 9");
    }
}
