/// <summary>
/// Kind of reward. The numbers are the `type` column of the wheel table: TurntableViewModule treats type 6 as a role piece (it rolls a role id for it).
/// </summary>
public enum AwardType
{
    Star = 1,
    Diamonds = 2,
    Rolepiece = 6
}
