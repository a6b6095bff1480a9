/// <summary>
/// League result of a season: promoted, stayed, relegated. Order matters: ReportViewModule compares two values with >, and -1 (no result) is not a member.
/// </summary>
public enum LadderReportType
{
    Up = 0,
    Stay = 1,
    Down = 2
}
