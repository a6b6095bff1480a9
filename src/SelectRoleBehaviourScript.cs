using LocalModels;
using LocalModels.Bean;
using UnityEngine;

/// <summary>
/// The role picker on the first cannon of an endless run: the role in front is played when it is
/// unlocked (ChangeRoleCallback); a locked one is offered for its stars (RoleLock when the stars are
/// there, RoleCoin when they are not, again whenever the stars change; unlocked on the Role page, it
/// gives way to the role the player plays). The next-day gift
/// (ZET_GetMyNextDayGift) brings the first gift role (Z_gift_Sheet1) still locked to the front; every
/// later start brings that role again while it is locked.
/// </summary>
public class SelectRoleBehaviourScript : MonoBehaviour, ZEventExecute
{
    private const string GiftRoleKey = "NextDayGift_RoleID";
    private int m_roleID;

    void Start()
    {
        ZEntity<ZEventManager>.GetEntity().EventRegister(ZEventTypeList.ZET_GetMyNextDayGift, this);
        ZEntity<ZEventManager>.GetEntity().EventRegister(ZEventTypeList.playGameUi_ChangeStarCount, this);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleUnlock, OnRoleUnlock);
        ShowRole(ZModuleManager.GetRoleDataModule().GetCurrRole().roleData.ID);
        // The role a gift claimed before (in an earlier game too) brought is offered again while it is locked.
        int giftRoleID = ModulePrefs.GetInt(GiftRoleKey, -1);
        if (giftRoleID != -1 && !ZModuleManager.GetRoleDataModule().GetRoleAsID(giftRoleID).IsUnLock)
        {
            ShowRole(giftRoleID);
        }
    }

    public void OperateEvent(ZEventData eventObject)
    {
        // A picker removed from its cannon stays registered; only the live one answers.
        if (this == null)
        {
            return;
        }
        if (eventObject.m_eventId == ZEventTypeList.playGameUi_ChangeStarCount)
        {
            // A locked role in front follows the stars the player has now.
            if (!ZModuleManager.GetRoleDataModule().GetRoleAsID(m_roleID).IsUnLock)
            {
                ShowRole(m_roleID);
            }
            return;
        }
        foreach (Z_gift_Sheet1 gift in ZEntity<LocalModelManager>.GetEntity().GetZ_gift_Sheet1ModelInstance().GetAllElements())
        {
            if (!ZModuleManager.GetRoleDataModule().GetRoleAsID(gift.ID).IsUnLock)
            {
                ModulePrefs.SetInt(GiftRoleKey, gift.ID);
                ShowRole(gift.ID);
                return;
            }
        }
    }

    /// <summary>
    /// The role in front unlocked elsewhere (the Role page) leaves the cannon to the role the player plays.
    /// </summary>
    private void OnRoleUnlock(object roleID)
    {
        if (this != null && (int)roleID == m_roleID)
        {
            ShowRole(ZModuleManager.GetRoleDataModule().GetCurrRole().roleData.ID);
        }
    }

    private void ShowRole(int roleID)
    {
        m_roleID = roleID;
        Z_gift_Sheet1 gift = ZEntity<LocalModelManager>.GetEntity().GetZ_gift_Sheet1ModelInstance().GetElementById(roleID);
        int eventId = ZEventTypeList.ChangeRoleCallback;
        if (ZModuleManager.GetRoleDataModule().GetRoleAsID(roleID).IsUnLock)
        {
            ZModuleManager.GetRoleDataModule().SetRoleSelectedID(roleID);
        }
        else
        {
            eventId = ZModuleManager.GetGameDataModule().StarCount >= gift.NeedStar ? ZEventTypeList.RoleLock : ZEventTypeList.RoleCoin;
        }
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData(eventId, gift));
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
