/// <summary>
/// Reflection of the player off a reflector.
/// </summary>
public class ZReflexController
{
    /// <summary>
    /// Whether a reflection is being listened for; a death turns it off.
    /// </summary>
    public static bool isReflexListen;
}
