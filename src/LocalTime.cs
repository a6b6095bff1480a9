using System;

/// <summary>
/// The league's clock: the device's own time (DateTime.Now). The league trusts it while it has not
/// gone back behind the latest time the league has seen (saved every second by LadderDataModule);
/// a clock set back hides the league and stops its seasons until the clock catches up.
/// </summary>
public class LocalTime
{
    public const string LastTimeKey = "Prefs_Ladder_LastTime";

    public static bool HaveLocal
    {
        get
        {
            return DateTime.Now.Ticks >= long.Parse(ModulePrefs.GetString(LastTimeKey, "0"));
        }
    }
}
