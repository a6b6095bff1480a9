using System.Linq;
using LocalModels;
using LocalModels.Bean;

/// <summary>
/// The chest column of the main menu and the chests won in runs. Registered under
/// DataNames.BoxDataModule.
/// </summary>
public class BoxDataModule : IZDataInterface, ZEventExecute
{
    const string KEY_COLUMN = "Box_ColumnData";
    const int COLUMN_COUNT = 4;

    /// <summary>
    /// The chest slots of the column, at most four.
    /// </summary>
    public BoxDataInfo[] boxColumnDatas;
    /// <summary>
    /// Chest id the open-chest view shows.
    /// </summary>
    public int showBoxID;
    /// <summary>
    /// Chest id won in the last run.
    /// </summary>
    public int curGetBoxType;

    public string GetName()
    {
        return DataNames.BoxDataModule;
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        InitBoxData();
    }

    /// <summary>
    /// Whether a won chest has a free slot.
    /// </summary>
    public bool IsCanGetBox
    {
        get { return boxColumnDatas.Any(b => !b.isExist); }
    }

    /// <summary>
    /// The chest detail panel is open.
    /// </summary>
    public bool IsOpenedBoxDetial { get; set; }

    /// <summary>
    /// Reads the slots once ("boxID,isExist,state,leftTime" per slot, ';' between); later calls
    /// keep the slots in memory, which the box timer counts down.
    /// </summary>
    public void InitBoxData()
    {
        if (boxColumnDatas != null)
        {
            return;
        }
        boxColumnDatas = new BoxDataInfo[COLUMN_COUNT];
        string[] slots = ModulePrefs.GetString(KEY_COLUMN, "").Split(';');
        for (int i = 0; i < COLUMN_COUNT; i++)
        {
            BoxDataInfo info = new BoxDataInfo();
            if (i < slots.Length && slots[i].Length > 0)
            {
                string[] v = slots[i].Split(',');
                info.boxID = int.Parse(v[0]);
                info.isExist = v[1] == "1";
                info.unlockState = (BoxDataInfo.BoxStateType)int.Parse(v[2]);
                info.leftTime = int.Parse(v[3]);
            }
            boxColumnDatas[i] = info;
        }
    }

    public void SaveBoxColumnData()
    {
        ModulePrefs.SetString(KEY_COLUMN, string.Join(";", boxColumnDatas.Select(b =>
            b.boxID + "," + (b.isExist ? 1 : 0) + "," + (int)b.unlockState + "," + b.leftTime)));
    }

    public BoxDataInfo GetBoxDataInfo(int index)
    {
        return boxColumnDatas[index];
    }

    /// <summary>
    /// The slot whose chest is unlocking, or null.
    /// </summary>
    public BoxDataInfo GetUnlockingBoxDataInfo()
    {
        int index = GetUnlockingBoxColumnIndex();
        return index < 0 ? null : boxColumnDatas[index];
    }

    /// <summary>
    /// Index of the slot whose chest is unlocking, or -1.
    /// </summary>
    public int GetUnlockingBoxColumnIndex()
    {
        return System.Array.FindIndex(boxColumnDatas, b => b.isExist && b.unlockState == BoxDataInfo.BoxStateType.Unlocking);
    }

    /// <summary>
    /// A slot whose chest is unlocked and ready to open, or null.
    /// </summary>
    public BoxDataInfo GetUnlocedBoxDataInfo()
    {
        return boxColumnDatas.FirstOrDefault(b => b.isExist && b.unlockState == BoxDataInfo.BoxStateType.UnLocked);
    }

    public void UnlockedBoxColumn(int index)
    {
        UnlockedBoxColumn(boxColumnDatas[index]);
    }

    public void UnlockedBoxColumn(BoxDataInfo info)
    {
        info.unlockState = BoxDataInfo.BoxStateType.UnLocked;
        info.leftTime = 0;
        SaveBoxColumnData();
    }

    /// <summary>
    /// Empties the slot of an opened chest.
    /// </summary>
    public void OpenBoxColumnData(int curBoxColumeIndex)
    {
        boxColumnDatas[curBoxColumeIndex] = new BoxDataInfo();
        SaveBoxColumnData();
    }

    /// <summary>
    /// The chest's row; the table has one row per chest, the same for every role level.
    /// </summary>
    public Z_Box_Sheet1 GetBoxElementByBoxID(int boxID, int roleLvl)
    {
        return ZEntity<LocalModelManager>.GetEntity().GetZ_Box_Sheet1ModelInstance().GetElementById(boxID);
    }

    /// <summary>
    /// The fixedReward field, "AwardType|num;..." as LevelBoxDataModule reads it, empty for none.
    /// </summary>
    public BoxFixedRewardInfo[] GetBoxFixedRewarInfo(Z_Box_Sheet1 element)
    {
        if (element.fixedReward.Length == 0)
        {
            return new BoxFixedRewardInfo[0];
        }
        return LevelBoxDataModule.GetInstance.GetRewardList(element.fixedReward).Select(r =>
        {
            BoxFixedRewardInfo info = new BoxFixedRewardInfo();
            info.type = (AwardType)r.itemID;
            info.num = r.num;
            info.Name = ViewTools.GetAwardTypeName(info.type);
            return info;
        }).ToArray();
    }

    public string GetItemIconName(int itemID)
    {
        return ZEntity<LocalModelManager>.GetEntity().GetZ_Item_AwardModelInstance().GetElementById(itemID).icon;
    }
}
