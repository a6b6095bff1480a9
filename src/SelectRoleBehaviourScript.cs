using System;
using UnityEngine;

/// <summary>
/// The role picker on the first cannon of an endless run: the roles stand in a row and the
/// player's role is the one in front.
/// </summary>
public class SelectRoleBehaviourScript : MonoBehaviour
{
    /// <summary>
    /// Brings role roleID to the front and plays its unlock.
    /// </summary>
    public void SelectAndUnlcokRole(int roleID)
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// Shows role roleID as unlocked.
    /// </summary>
    public void UpdateUnLock(int roleID)
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// Moves to the next unlocked role.
    /// </summary>
    public void MatchNextUnlockedPosition()
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// Refreshes which roles can be used after the gift or time-scene choice closes.
    /// </summary>
    public void OpenGiftRefreshRoleState()
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// Removes the row of roles.
    /// </summary>
    public void Clear()
    {
        throw new NotImplementedException("issue 9");
    }
}
