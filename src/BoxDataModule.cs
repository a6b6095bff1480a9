using LocalModels.Bean;

/// <summary>
/// The chest column of the main menu and the chests won in runs. Registered under
/// DataNames.BoxDataModule.
/// </summary>
public class BoxDataModule : IZDataInterface, ZEventExecute
{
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
        throw new System.NotImplementedException("issue 7");
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        throw new System.NotImplementedException("issue 7");
    }

    /// <summary>
    /// Whether a won chest has a free slot.
    /// </summary>
    public bool IsCanGetBox
    {
        get
        {
            throw new System.NotImplementedException("issue 7");
        }
    }

    /// <summary>
    /// The chest detail panel is open.
    /// </summary>
    public bool IsOpenedBoxDetial
    {
        get
        {
            throw new System.NotImplementedException("issue 7");
        }
        set
        {
            throw new System.NotImplementedException("issue 7");
        }
    }

    public void InitBoxData()
    {
        throw new System.NotImplementedException("issue 7");
    }

    public void SaveBoxColumnData()
    {
        throw new System.NotImplementedException("issue 7");
    }

    public BoxDataInfo GetBoxDataInfo(int index)
    {
        throw new System.NotImplementedException("issue 7");
    }

    /// <summary>
    /// The slot whose chest is unlocking, or null.
    /// </summary>
    public BoxDataInfo GetUnlockingBoxDataInfo()
    {
        throw new System.NotImplementedException("issue 7");
    }

    /// <summary>
    /// Index of the slot whose chest is unlocking, or -1.
    /// </summary>
    public int GetUnlockingBoxColumnIndex()
    {
        throw new System.NotImplementedException("issue 7");
    }

    /// <summary>
    /// A slot whose chest is unlocked and ready to open, or null.
    /// </summary>
    public BoxDataInfo GetUnlocedBoxDataInfo()
    {
        throw new System.NotImplementedException("issue 7");
    }

    public void UnlockedBoxColumn(int index)
    {
        throw new System.NotImplementedException("issue 7");
    }

    public void UnlockedBoxColumn(BoxDataInfo info)
    {
        throw new System.NotImplementedException("issue 7");
    }

    /// <summary>
    /// Empties the slot of an opened chest.
    /// </summary>
    public void OpenBoxColumnData(int curBoxColumeIndex)
    {
        throw new System.NotImplementedException("issue 7");
    }

    public Z_Box_Sheet1 GetBoxElementByBoxID(int boxID, int roleLvl)
    {
        throw new System.NotImplementedException("issue 7");
    }

    public BoxFixedRewardInfo[] GetBoxFixedRewarInfo(Z_Box_Sheet1 element)
    {
        throw new System.NotImplementedException("issue 7");
    }

    public string GetItemIconName(int itemID)
    {
        throw new System.NotImplementedException("issue 7");
    }
}
