/*
 * At construction it builds a dictionary of chapters from config and attaches each level to the
 * chapter whose ID equals its shopID. Unlock state for each level comes from whether a
 * "Chapter_ID_{ID}" pref key exists. It tracks the current chapter and level index, persisting
 * only the index, and fires On_EnterChapterLvl with "chapter|index" to start or restart play.
 * LevelDataElement.SaveData calls SaveLevelID, which updates the unlock table and refreshes the
 * cached next playable level.
 */
using LitJson;
using LocalModels.Bean;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelDataModule : IZDataInterface, ZEventExecute
{
    public int curChapter = 1;
    public int curLvl_Index = 1;

    public bool isSelectingLVL = false;

    public Dictionary<int, ChapterDataElement> chapterDic = new Dictionary<int, ChapterDataElement>();
    public IList<Z_Cannon_level> levelConfigs;

    /// <summary>
    /// Chapter 2, index 5 gives "2_5"; LevelDataElement sends this as its analytics level label.
    /// </summary>
    public string CurrChapter_LevelID
    {
        get
        {
            return curChapter + "_" + curLvl_Index;
        }
    }
    public LevelDataModule()
    {
        IList<Z_Cannon_chapter> chapterConfigs = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Cannon_chapterModelInstance().GetAllElements();
        for (int i = 0; i < chapterConfigs.Count; i++)
        {
            chapterDic[chapterConfigs[i].ID] = new ChapterDataElement(chapterConfigs[i]);
        }

        levelConfigs = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Cannon_levelModelInstance().GetAllElements();
        for (int i = 0; i < levelConfigs.Count; i++)
        {
            // A level whose shopID names no chapter belongs to no chapter but still gets an unlock
            // entry below.
            if (chapterDic.ContainsKey(levelConfigs[i].shopID))
            {
                chapterDic[levelConfigs[i].shopID].AddLvl(new LevelDataElement(levelConfigs[i]));
            }

            string key = string.Format("Chapter_ID_{0}", levelConfigs[i].ID);
            // Only the key's presence matters; SaveLevelID writes 1, but nothing here reads the
            // value.
            dicUnLockLevel[levelConfigs[i].ID] = ModulePrefs.HasKey(key);
        }

        // curChapter is not restored here and stays 1 until it is changed.
        curLvl_Index = ModulePrefs.GetInt("curLvl_Index", 1);
    }

    #region IZDataInterface 实现
    private GameDataModule GameDM { get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME); } }

    public string GetName()
    {
        return DataNames.LEVEL;
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    #endregion
    #region 公共方法
    public ChapterDataElement GetChapterDataElement(int chapter)
    {
        return chapterDic.ContainsKey(chapter) ? chapterDic[chapter] : null;
    }

    public ChapterDataElement GetCurrChapterDataElement()
    {
        return chapterDic.ContainsKey(curChapter) ? chapterDic[curChapter] : null;
    }

    public LevelDataElement GetCurrentLevelElement()
    {
        return GetLevelDataElement(curChapter, curLvl_Index);
    }

    /// <summary>
    /// The chapter must exist, since the indexer throws otherwise. Returns null when no level in it
    /// has lvl_index.
    /// </summary>
    public LevelDataElement GetLevelDataElement(int chapter, int lvl_index)
    {
        return chapterDic[chapter].listLevel.Find(it => it.data.index == lvl_index);
    }

    Dictionary<int, bool> dicUnLockLevel = new Dictionary<int, bool>();

    public bool IsUnLockLevel(int ID)
    {
        // ID 0 is treated as always unlocked so it can stand for "no prerequisite". Any other ID
        // must be a configured level, or the dictionary indexer throws KeyNotFoundException.
        return ID == 0 ? true : dicUnLockLevel[ID];
    }

    public bool IsUnLockItem(PropsDataModule.PropType type)
    {
        string key = "IsUnLockItem_" + (int)type;
        return ModulePrefs.HasKey(key);
    }

    public void SaveLevelID(int ID)
    {
        dicUnLockLevel[ID] = true;
        string key = string.Format("Chapter_ID_{0}", ID);
        ModulePrefs.SetInt(key, 1);
        // Recomputed after each unlock, because unlocking one level can move later levels from
        // Lock to Locking.
        mNextLevelID = GetNextLevelID();
    }

    public bool IsUnLockLastLvl_CurChapter()
    {
        return IsUnLockLastLvl(curChapter);
    }
    /// <summary>
    /// 判断获取最后一关是否解锁 
    /// </summary>
    /// <param name="chapterID"></param>
    /// <returns></returns>
    bool IsUnLockLastLvl(int chapterID)
    {
        // Uses the highest index, not the last list entry, so config order does not matter.
        int lastLvl = chapterDic[chapterID].listLevel.Max(it => it.data.index);
        LevelDataElement lastLevel = GetLevelDataElement(chapterID, lastLvl);
        return IsUnLockLevel(lastLevel.data.ID);
    }

    public bool IsHasNextLvl()
    {
        LevelDataElement nextLevel = GetLevelDataElement(curChapter, curLvl_Index + 1);
        return nextLevel != null;
    }

    public void StartNextLvl()
    {
        int index = curLvl_Index + 1;
        LevelDataElement nextLevel = GetLevelDataElement(curChapter, index);
        if (nextLevel != null)
        {
            curLvl_Index = index;
            ModulePrefs.SetInt("curLvl_Index", curLvl_Index);
            // Moves ahead only when the next index exists, and persists it before notifying
            // listeners.
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, curChapter + "|" + curLvl_Index);
        }
    }

    public int GetNextLevelID()
    {
        // Returns the ID of the first level in the current chapter, in list order, that is in the
        // Locking state; returns -1 when there is none.
        for (int i = 0; i < GetCurrChapterDataElement().listLevel.Count; i++)
        {
            if (GetCurrChapterDataElement().listLevel[i].GetLVL_Process() == (int)LevelDataElement.Level_State.Locking)
            {
                return GetCurrChapterDataElement().listLevel[i].data.ID;
            }
        }

        return -1;
    }

    int mNextLevelID;
    /// <summary>
    /// Returns the value cached by SaveLevelID or RefreshNextLevelID; it is 0 until one of them
    /// runs.
    /// </summary>
    public int GetNextLevelIDForce()
    {
        return mNextLevelID;
    }

    public void RefreshNextLevelID()
    {
        mNextLevelID = GetNextLevelID();
    }

    public void RestartCurLvl()
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, curChapter + "|" + curLvl_Index);
    }
    #endregion

    public bool IsClearFirstLevel()
    {
        return IsUnLockLevel(GetChapterDataElement(1).GetLevelAsIndex(1).data.ID);
    }

    public bool IsFirstClickLevel()
    {
        // Returns true only after SaveClickLevel has run.
        return ModulePrefs.GetBool("Prefs_IsFirstClickLevel", false);
    }
    public void SaveClickLevel()
    {
        ModulePrefs.SetBool("Prefs_IsFirstClickLevel", true);
    }
}
