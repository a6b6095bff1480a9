/// <summary>
/// One slot of the chest column on the main menu.
/// </summary>
public class BoxDataInfo
{
    public enum BoxStateType
    {
        Locked,
        Unlocking,
        UnLocked
    }

    public int boxID;
    /// <summary>
    /// Whether the slot holds a chest.
    /// </summary>
    public bool isExist;
    public BoxStateType unlockState;
    /// <summary>
    /// Seconds left while unlocking.
    /// </summary>
    public int leftTime;
}
