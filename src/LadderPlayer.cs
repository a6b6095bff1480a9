/// <summary>
/// One row of the league ranking.
/// </summary>
public class LadderPlayer
{
    public string m_ID;
    public string m_Name;
    public int m_Score;
    public string icon;
}
