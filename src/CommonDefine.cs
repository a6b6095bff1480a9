/// <summary>
/// Flags shared between the level views.
/// </summary>
public class CommonDefine
{
    /// <summary>
    /// True while the player walks along the level path; level taps are ignored then.
    /// </summary>
    public static bool isPlayerLevelPathTween;
}
