using UnityEngine;

/// <summary>
/// The role picker on the first cannon of an endless run: the player's role stands in front, and
/// the main menu hears whether it can be played (ChangeRoleCallback) or still has to be bought.
/// </summary>
public class SelectRoleBehaviourScript : MonoBehaviour
{
    private int m_roleID;

    void Start()
    {
        ShowRole(ZModuleManager.GetRoleDataModule().GetCurrRole().roleData.ID);
    }

    private void ShowRole(int roleID)
    {
        m_roleID = roleID;
        if (ZModuleManager.GetRoleDataModule().GetRoleAsID(roleID).IsUnLock)
        {
            ZModuleManager.GetRoleDataModule().SetRoleSelectedID(roleID);
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData(ZEventTypeList.ChangeRoleCallback, null));
        }
    }

    /// <summary>
    /// Brings role roleID to the front and plays its unlock.
    /// </summary>
    public void SelectAndUnlcokRole(int roleID)
    {
        ShowRole(roleID);
    }

    /// <summary>
    /// Shows role roleID as unlocked.
    /// </summary>
    public void UpdateUnLock(int roleID)
    {
        ShowRole(roleID);
    }

    /// <summary>
    /// Moves to the next unlocked role.
    /// </summary>
    public void MatchNextUnlockedPosition()
    {
        int next = -1;
        foreach (RoleDataElement role in ZModuleManager.GetRoleDataModule().dicRole.Values)
        {
            if (role.IsUnLock && role.roleData.ID > m_roleID && (next == -1 || role.roleData.ID < next))
            {
                next = role.roleData.ID;
            }
        }
        if (next != -1)
        {
            ShowRole(next);
        }
    }

    /// <summary>
    /// Refreshes which roles can be used after the gift or time-scene choice closes.
    /// </summary>
    public void OpenGiftRefreshRoleState()
    {
        ShowRole(m_roleID);
    }

    /// <summary>
    /// Removes the picker from the cannon.
    /// </summary>
    public void Clear()
    {
        Destroy(this);
    }
}
