using System;
using System.Collections.Generic;

/// <summary>
/// The roles: one RoleDataElement per row of the role table, and the role the player has
/// selected. Registered under DataNames.RoleDataModule.
/// </summary>
public class RoleDataModule : IZDataInterface, ZEventExecute
{
    public string GetName()
    {
        return DataNames.RoleDataModule;
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        throw new NotImplementedException("issue 6");
    }

    public void OperateEvent(ZEventData eventObject)
    {
        throw new NotImplementedException("issue 6");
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
        throw new NotImplementedException("issue 6");
    }

    public RoleDataElement GetRoleAsID(int roleID)
    {
        throw new NotImplementedException("issue 6");
    }

    /// <summary>
    /// The role that unlocks at level levelID.
    /// </summary>
    public RoleDataElement GetRoleDataElementByLevel(int levelID)
    {
        throw new NotImplementedException("issue 6");
    }

    /// <summary>
    /// Selects role roleID and saves the choice.
    /// </summary>
    public void SetRoleSelectedID(int roleID)
    {
        throw new NotImplementedException("issue 6");
    }

    /// <summary>
    /// Whether some role can be unlocked now.
    /// </summary>
    public bool HaveCanUnlock()
    {
        throw new NotImplementedException("issue 6");
    }

    /// <summary>
    /// Sprite name of the piece icon of role roleID.
    /// </summary>
    public string GetPieceIconAsRoleID(int roleID)
    {
        throw new NotImplementedException("issue 6");
    }
}
