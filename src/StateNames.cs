/// <summary>
/// Keys of the GameApp states.
/// </summary>
public class StateNames
{
    public static string GAME = "GAME";
}
