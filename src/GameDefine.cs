using System.Collections.Generic;

/// <summary>
/// Game-wide settings.
/// </summary>
public class GameDefine
{
    /// <summary>
    /// Current right scroll bound of the main menu; one of the _1/_2/_3 values.
    /// </summary>
    public static float UI_mainScrollPositionX_Max;
    /// <summary>
    /// Current left scroll bound of the main menu; one of the _1/_2/_3 values.
    /// </summary>
    public static float UI_mainScrollPositionX_Min;

    /// <summary>
    /// Seconds between the league start effect and the start of the run.
    /// </summary>
    public static float Ladder_StartEffect_Time
    {
        get
        {
            return 2f;
        }
    }

    /// <summary>
    /// Right scroll bound of the main menu while the role page is locked.
    /// </summary>
    public static float UI_mainScrollPositionX_Max_1
    {
        get
        {
            return 0f;
        }
    }

    /// <summary>
    /// Right scroll bound while the store page is locked.
    /// </summary>
    public static float UI_mainScrollPositionX_Max_2
    {
        get
        {
            return 720f;
        }
    }

    /// <summary>
    /// Right scroll bound with every page open.
    /// </summary>
    public static float UI_mainScrollPositionX_Max_3
    {
        get
        {
            return 1440f;
        }
    }

    /// <summary>
    /// Left scroll bound while the theme page is locked.
    /// </summary>
    public static float UI_mainScrollPositionX_Min_1
    {
        get
        {
            return 0f;
        }
    }

    /// <summary>
    /// Left scroll bound while the options page is locked.
    /// </summary>
    public static float UI_mainScrollPositionX_Min_2
    {
        get
        {
            return -720f;
        }
    }

    /// <summary>
    /// Left scroll bound with every page open.
    /// </summary>
    public static float UI_mainScrollPositionX_Min_3
    {
        get
        {
            return -1440f;
        }
    }

    /// <summary>
    /// Most energy (fatigue) points a player can have.
    /// </summary>
    public static int MaxFatiguePoint
    {
        get
        {
            return 5;
        }
    }

    /// <summary>
    /// Runs played before the banner ad shows.
    /// </summary>
    public static int ShowBanner_BoardCount
    {
        get
        {
            return 3;
        }
    }

    /// <summary>
    /// Level that must be cleared before each prop can be taken into a level.
    /// </summary>
    public static Dictionary<PropsDataModule.PropType, int> KVP_Props
    {
        get
        {
            // The props table's Open is the level whose run first offers the prop.
            Dictionary<PropsDataModule.PropType, int> levels = new Dictionary<PropsDataModule.PropType, int>();
            foreach (LocalModels.Bean.Z_Props_Details prop in PropsDataModule.GetInstance.PropsList)
            {
                levels[(PropsDataModule.PropType)prop.PropID] = prop.Open - 1;
            }
            return levels;
        }
    }
}
