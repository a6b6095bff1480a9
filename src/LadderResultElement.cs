/*
 * Wraps one ladder config entry, fetched by ID at construction. Its completion flag, role and
 * score are kept in ModulePrefs under keys made of a fixed prefix plus the ladder ID. Each getter
 * rereads prefs on every access, so values written through the setters show up at once.
 */
using LocalModels.Bean;
using UnityEngine;


public class LadderResultElement
{
    LocalModels.Bean.Z_Ladder_Ladder ladderData;
    public LadderResultElement(int mID)
    {
        ladderData = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Ladder_LadderModelInstance().GetElementById(mID);
    }

    public LocalModels.Bean.Z_Ladder_Ladder LadderData
    {
        get
        {
            return ladderData;
        }
    }
    bool isComplate;
    public bool IsComplate
    {
        get
        {
            // Key example: ladder ID 7 gives "Prefs_Ladder_SaveData_Complate7". The flag reads
            // false when it was never saved.
            isComplate = ModulePrefs.GetBool(string.Format("{0}{1}", "Prefs_Ladder_SaveData_Complate", ladderData.ID), false);
            return isComplate;
        }
        
    }
    public void SetIsComplate(bool mValue)
    {
        ModulePrefs.SetBool(string.Format("{0}{1}", "Prefs_Ladder_SaveData_Complate", ladderData.ID), mValue);
    }

    private int complateRolo;
    public int ComplateRole
    {
        get
        {
            // -1 means no role has been stored for this ladder.
            complateRolo = ModulePrefs.GetInt(string.Format("{0}{1}", "Prefs_Ladder_SaveData_Icon", ladderData.ID), -1);
            return complateRolo;
        }
    }
    public void SetComplateRole(int mValue)
    {
        ModulePrefs.SetInt(string.Format("{0}{1}", "Prefs_Ladder_SaveData_Icon", ladderData.ID), mValue);
    }

    private int complateScore;
    public int ComplateScore
    {
        get
        {
            // -1 likewise marks a score that was never saved.
            complateScore = ModulePrefs.GetInt(string.Format("{0}{1}", "Prefs_Ladder_SaveData_Score", ladderData.ID), -1);
            return complateScore;
        }
    }

    public void SetComplateScore(int mValue)
    {
        ModulePrefs.SetInt(string.Format("{0}{1}", "Prefs_Ladder_SaveData_Score", ladderData.ID), mValue);
    }
    public string GetIcon()
    {
        // Looks up the stored role ID through the role data module and returns that role's icon
        // name.
        return ZModuleManager.GetRoleDataModule().GetRoleAsID(this.ComplateRole).roleData.icon;
    }
}
