/*
 * Groups one chapter's config record with the level elements added to it through AddLvl, and finds
 * levels by their configured index rather than by list position.
 */
using LocalModels.Bean;
using System.Collections.Generic;

public class ChapterDataElement
{
    public Z_Cannon_chapter data;
    public List<LevelDataElement> listLevel = new List<LevelDataElement>();
    public ChapterDataElement(Z_Cannon_chapter mData)
    {
        data = mData;
    }

    public void AddLvl(LevelDataElement level)
    {
        listLevel.Add(level);
    }

    /// <summary>
    /// Linear search on data.index. When nothing matches it falls back to the first level in the
    /// list, so an empty list throws instead of returning.
    /// </summary>
    public LevelDataElement GetLevelAsIndex(int mIndex)
    {
        for (int i = 0; i < listLevel.Count; i++)
        {
            if (listLevel[i].data.index == mIndex)
            {
                return listLevel[i];
            }
        }
        return listLevel[0];
    }
    /// <summary>
    /// Returns null instead of a fallback level when no index matches.
    /// </summary>
    public LevelDataElement GetLevelAsIndexNew(int mIndex)
    {
        for (int i = 0; i < listLevel.Count; i++)
        {
            if (listLevel[i].data.index == mIndex)
            {
                return listLevel[i];
            }
        }
        return null;
    }

    public LevelDataElement GetLevelAsIndexOrNull(int mIndex)
    {
        for (int i = 0; i < listLevel.Count; i++)
        {
            if (listLevel[i].data.index == mIndex)
            {
                return listLevel[i];
            }
        }

        return null;
    }
}
