/// <summary>
/// The league's clock.
/// </summary>
public class LocalTime
{
    /// <summary>
    /// Whether the league time is known, so the league can be shown.
    /// </summary>
    public static bool HaveLocal
    {
        get
        {
            throw new System.NotImplementedException("issue 7");
        }
    }
}
