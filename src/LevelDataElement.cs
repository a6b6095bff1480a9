/*
 * Wraps one level config row, splits its map strings up front and restores the best score saved
 * under "Chapter_ID_{ID}_Data". SaveData records the score, marks the level unlocked in the level
 * module and sends analytics. GetLVL_Process checks this level and its prerequisites against that
 * module's unlock table.
 */
using LocalModels.Bean;
using UnityEngine;

public class LevelDataElement
{
    /// <summary>
    /// Lock: some prerequisite is still locked. Locking: all prerequisites are unlocked but this
    /// level is not. UnLocked: this level itself is unlocked.
    /// </summary>
    public enum Level_State
    {
        Lock = 0,
        Locking,
        UnLocked,
    }

    public int score;
    public Z_Cannon_level data;

    private string[] levels;
    private string[] starLevels;
    private string[] endLevels;
    public LevelDataElement(Z_Cannon_level mData)
    {
        data = mData;
        levels = data.map.Split(',');
        // startAndEndMap must hold two ';'-separated parts, each a ','-separated list; the first
        // gives the start entries, the second the end entries.
        starLevels = data.startAndEndMap.Split(';')[0].Split(',');
        endLevels = data.startAndEndMap.Split(';')[1].Split(',');

        string key = string.Format("Chapter_ID_{0}_Data", data.ID);
        if (ModulePrefs.HasKey(key))
        {
            SetData(ModulePrefs.GetString(key, string.Empty));
        }
    }

    public GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    ChapterDataElement CD { get { return GetGameDataModule().LevelDM.GetChapterDataElement(data.shopID); } }
    #region 公共方法
    public string[] GetLevels()
    {
        return levels;
    }

    public string[] GetStartLevels()
    {
        return starLevels;
    }

    public string[] GetEndLevels()
    {
        return endLevels;
    }

    public void SaveData()
    {
        // The stored score only rises: with 80 saved, a run with AllCount 60 keeps 80.
        score = Mathf.Max(score, (int)GetGameDataModule().AllCount);
        string key = string.Format("Chapter_ID_{0}_Data", data.ID);
        ModulePrefs.SetString(key, GetData());
        GetGameDataModule().LevelDM.SaveLevelID(data.ID);

        UmengUtils.m_builder.SendMessageByID(GAEventType.Chapter_XXX_Complete.Replace("XXX", data.ID.ToString()));
        UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_tongguo_cishu, ZModuleManager.GetLevelDataModule().CurrChapter_LevelID);
        UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_tongguo_renshu, ZModuleManager.GetLevelDataModule().CurrChapter_LevelID);
    }

    /// <summary>
    /// Saved as "ID|score", e.g. "12|80"; SetData reads back only the score field.
    /// </summary>
    private string GetData()
    {
        return string.Format("{0}|{1}", data.ID, score);
    }

    private void SetData(string savedData)
    {
        if (string.IsNullOrEmpty(savedData))
        {
            return;
        }

        string[] savedFields = savedData.Split('|');
        score = int.Parse(savedFields[1]);
    }

    public int GetMaxStarIcon()
    {
        // Thresholds are strict: 101 or more gives 3, 51–100 gives 2, 11–50 gives 1, and 10 or
        // less gives 0.
        if (score > 100)
        {
            return 3;
        }

        if (score > 50)
        {
            return 2;
        }

        if (score > 10)
        {
            return 1;
        }

        return 0;
    }


    public int GetLVL_Process()
    {
        if (GetGameDataModule().LevelDM.IsUnLockLevel(data.ID))
        {
            return (int)Level_State.UnLocked;
        }

        // preposeID is a ','-separated list of level IDs. ID 0 always counts as unlocked, so "0"
        // means no prerequisite.
        string[] preposeIDs = data.preposeID.Split(',');
        for (int i = 0; i < preposeIDs.Length; i++)
        {
            int lvlID = int.Parse(preposeIDs[i]);
            bool isUnLock = GetGameDataModule().LevelDM.IsUnLockLevel(lvlID);
            if (!isUnLock)
            {
                return (int)Level_State.Lock;
            }
        }
        return (int)Level_State.Locking;
    }

    public string GetBackGroundName()
    {
        // BackGroundName has the form "name,number". This returns the part before the comma;
        // GetLevelName parses the part after it.
        return data.BackGroundName.Split(',')[0];
    }


    public int GetLevelName()
    {
        return int.Parse(data.BackGroundName.Split(',')[1]);
    }
    #endregion
}
