using System.Collections.Generic;
using LocalModels.Bean;

/// <summary>
/// The roles: one RoleDataElement per row of the role table, and the role the player has
/// selected (ModulePrefs "RoleSelectedID"). Registered under DataNames.RoleDataModule.
/// </summary>
public class RoleDataModule : IZDataInterface, ZEventExecute
{
    public RoleDataModule()
    {
        dicRole = new Dictionary<int, RoleDataElement>();
        int firstUnlocked = 0;
        foreach (Z_Role_Role row in ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Role_RoleModelInstance().GetAllElements())
        {
            dicRole[row.ID] = new RoleDataElement(row);
            if (firstUnlocked == 0 && row.defaultUnlocking == 1)
            {
                firstUnlocked = row.ID;
            }
        }
        RoleSelectedID = ModulePrefs.GetInt("RoleSelectedID", firstUnlocked);
    }

    public string GetName()
    {
        return DataNames.RoleDataModule;
    }

    /// <summary>
    /// Listens to nothing: the views call this module directly.
    /// </summary>
    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    /// <summary>
    /// Every role, by role ID.
    /// </summary>
    public Dictionary<int, RoleDataElement> dicRole;

    /// <summary>
    /// ID of the role the player plays with.
    /// </summary>
    public int RoleSelectedID;

    /// <summary>
    /// The selected role.
    /// </summary>
    public RoleDataElement GetCurrRole()
    {
        return GetRoleAsID(RoleSelectedID);
    }

    public RoleDataElement GetRoleAsID(int roleID)
    {
        RoleDataElement role;
        dicRole.TryGetValue(roleID, out role);
        return role;
    }

    /// <summary>
    /// The role that unlocks at level levelID, or null.
    /// </summary>
    public RoleDataElement GetRoleDataElementByLevel(int levelID)
    {
        foreach (RoleDataElement role in dicRole.Values)
        {
            if (role.roleData.unlock_level == levelID)
            {
                return role;
            }
        }
        return null;
    }

    /// <summary>
    /// Selects role roleID, saves the choice and raises Refresh_RoleSelectedID with it.
    /// </summary>
    public void SetRoleSelectedID(int roleID)
    {
        RoleSelectedID = roleID;
        ModulePrefs.SetInt("RoleSelectedID", roleID);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleSelectedID, roleID);
    }

    /// <summary>
    /// Whether some role can be unlocked or raised a star now.
    /// </summary>
    public bool HaveCanUnlock()
    {
        foreach (RoleDataElement role in dicRole.Values)
        {
            if (role.HaveCanUnlock())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sprite name of the piece icon of role roleID: the first award row (Z_Item_Award) of that
    /// role, as the wheel finds it.
    /// </summary>
    public string GetPieceIconAsRoleID(int roleID)
    {
        foreach (Z_Item_Award award in ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Item_AwardModelInstance().GetAllElements())
        {
            if (award.roleID == roleID)
            {
                return award.icon;
            }
        }
        return null;
    }
}
