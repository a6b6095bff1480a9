using System;

/// <summary>
/// Offers a video for the stars a prop costs when the player has too few (ViewNames.CustomspassUI_Video).
/// </summary>
public class CustomspassVideoViewModule
{
    public static void Show(string propName, string text, string iconName, int lackOfStarNum, Action<bool> callback, PropsDataModule.PropType pType)
    {
        throw new NotImplementedException("issue 11");
    }
}
