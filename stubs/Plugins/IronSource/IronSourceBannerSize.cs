// Stand-in for the IronSource mediation SDK's IronSourceBannerSize (global). See README.
public class IronSourceBannerSize
{
    public static readonly IronSourceBannerSize BANNER = new IronSourceBannerSize();

    private IronSourceBannerSize()
    {
    }
}
