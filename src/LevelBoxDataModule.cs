/***
  ~说明：新关卡相关 
***/

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LocalModels.Bean;
using LocalModels;

public class LevelBoxDataModule : IZDataInterface, ZEventExecute
{
    /// <summary>
    /// Cache of every LevelBox config row, filled on first access of BoxList and never reloaded.
    /// </summary>
    private List<Z_LevelBox_LevelBox> _BoxList = null;

    /// <summary>
    /// Prefixes for per-level PlayerPrefs keys; the level ID is appended, e.g. "Key_PathLight" + 3.
    /// </summary>
    public const string KEY_PATHLIGHT = "Key_PathLight";
    public const string KEY_BOXOPENED = "Key_BoxOpened";
    #region 注册事件

    public LevelBoxDataModule()
    {
         
    }

    public string GetName()
    {
        return DataNames.LevelBox;
    }

    /// <summary>
    /// 注册(处理其他模块)的事件
    /// </summary>
    /// <param name="eventObject"></param>
    public void OperateEvent(ZEventData eventObject)
    {
    }

    /// <summary>
    /// 发起事件
    /// </summary>
    /// <param name="eventSystem"></param>
    public void RegisterEvents(ZEventManager eventSystem)
    {
    }
    #endregion
    /// <summary>
    /// Looks up the module registered under DataNames.LevelBox on each access rather than holding a
    /// static reference.
    /// </summary>
    public static LevelBoxDataModule GetInstance
    {
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LevelBoxDataModule>(DataNames.LevelBox); }
    }

    /// <summary>
    /// 获取宝箱列表
    /// </summary>
    public List<Z_LevelBox_LevelBox> BoxList
    {
        get
        {
            if (_BoxList == null)
            {
                _BoxList = ZEntity<LocalModelManager>.GetEntity().GetZ_LevelBox_LevelBoxModelInstance().GetAllElements().ToList<Z_LevelBox_LevelBox>();
            }
            return _BoxList;
        }
    }

    /// <summary>
    /// 查找宝箱 Box_Stars
    /// </summary>
    /// <param name="boxID"></param>
    /// <returns></returns>
    public Z_LevelBox_LevelBox FindBox(int boxID)
    {
        // Returns the first box with this BoxID, or null if none. GetLevelID and GetRewards
        // dereference the result, so they need an existing box.
        return BoxList.Find(c => c.BoxID == boxID);
    }
    /// <summary>
    /// Same lookup keyed on the level that spawns the box; null when no box belongs to that level.
    /// </summary>
    public Z_LevelBox_LevelBox FindBoxByLevelID(int levelID)
    {
        return BoxList.Find(c => c.LevelID == levelID);
    }

    /// <summary>
    /// 获取生成宝箱的关卡
    /// </summary>
    /// <param name="boxID"></param>
    /// <returns></returns>
    public int GetLevelID(int boxID)
    {
        Z_LevelBox_LevelBox Box = FindBox(boxID);
        return Box.LevelID;
    }

    /// <summary>
    /// 获取宝箱的奖励
    /// </summary>
    /// <param name="boxID"></param>
    /// <returns></returns>
    public string GetRewards(int boxID)
    {
        Z_LevelBox_LevelBox Box = FindBox(boxID);
        return Box.Rewards;
    }

    /// <summary>
    /// 获取奖励
    /// </summary>
    /// <param name="boxID"></param>
    /// <returns></returns>
    public List<BoxReward> GetRewardList(int boxID)
    {
        string rewardString = GetRewards(boxID);
        return GetRewardList(rewardString);
    }

    /// <summary>
    /// Entries are separated by ';' and each has the form "itemID|count". For example,
    /// "101|5;102|1" yields two rewards: item 101 ×5 and item 102 ×1. Every entry needs both
    /// numeric fields, since int.Parse rejects empty or non-numeric text.
    /// </summary>
    public List<BoxReward> GetRewardList(string rewardString)
    {
        List<BoxReward> rewards = new List<BoxReward>();
        string[] rewardEntries = rewardString.Split(';');
        for (int i = 0; i < rewardEntries.Length; i++)
        {
            string[] idAndNum = rewardEntries[i].Split('|');
            BoxReward rewardData = new BoxReward();
            rewardData.itemID = int.Parse(idAndNum[0]);
            rewardData.num = int.Parse(idAndNum[1]);
            rewards.Add(rewardData);
        }
        return rewards;
    }

    /// <summary>
    /// Writes the flag for every level from 1 up to levelID inclusive, so lighting level 4 also
    /// lights levels 1–3. A levelID of 0 or less writes nothing.
    /// </summary>
    public void SetPathLight(int levelID,bool light)
    {
        for (int i = 1; i <= levelID; i++)
        {
            PlayerPrefs.SetInt(KEY_PATHLIGHT+i, light?1:0);
        }
    }
    /// <summary>
    /// 获取是否显示发亮标志
    /// </summary>
    /// <param name="levelID"></param>
    /// <returns></returns>
    public bool IsPathLight(int levelID)
    {
        // Unset keys read as 0, so a level stays dark until SetPathLight covers it.
        return PlayerPrefs.GetInt(KEY_PATHLIGHT+levelID, 0) == 1? true:false;
    }

    public void SetBoxOpened(int levelID, bool opened)
    {
        PlayerPrefs.SetInt(KEY_BOXOPENED + levelID, opened ? 1 : 0);
    }

    public bool IsBoxOpened(int levelID)
    {
        // The opened state is tracked per level ID, not per box ID; an unset key reads as closed.
        return PlayerPrefs.GetInt(KEY_BOXOPENED + levelID, 0) == 1 ? true : false;
    }

    public void GetBoxReward(int levelID)
    {
    }
}
