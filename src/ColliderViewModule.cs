/// <summary>
/// View that blocks taps while the level path plays (ViewNames.ColliderUI).
/// </summary>
public class ColliderViewModule
{
    public static void Show()
    {
        throw new System.NotImplementedException("issue 11");
    }

    public static void Hide()
    {
        throw new System.NotImplementedException("issue 11");
    }
}
