// Stand-in for the IronSource mediation SDK's IronSourceBannerPosition (global). See README.
public enum IronSourceBannerPosition
{
    BOTTOM = 2
}
