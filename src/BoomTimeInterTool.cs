/// <summary>
/// Times the intervals between the player entering cannons (ZGameController, on each cannon the
/// player reaches except BoomStaticAutoLaunch).
/// </summary>
public class BoomTimeInterTool
{
    /// <summary>
    /// Whether an enter time has been taken yet.
    /// </summary>
    public bool IsHaveStartTime;

    public bool IsSend()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public void RefreshEnterTime()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public void RefreshFinishTime()
    {
        throw new System.NotImplementedException("issue 9");
    }
}
