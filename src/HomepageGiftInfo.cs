/// <summary>
/// Settings of the starter-pack offer (HomepageGiftDataModule.InitHomepageInfo).
/// </summary>
public class HomepageGiftInfo
{
    public bool isOpen;
    /// <summary>
    /// Seconds until the offer shows again.
    /// </summary>
    public int nextShowTime;
    /// <summary>
    /// Seconds the offer stays open.
    /// </summary>
    public int limitTime;
}
