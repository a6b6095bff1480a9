using System;
using UnityEngine;

/// <summary>
/// The player in a run: rides a cannon, is launched by a tap, flies to the next cannon, and dies
/// on walls and gas. ZGameController builds one per run with Building.
/// </summary>
public class ZPlayerController : MonoBehaviour
{
    public static ZPlayerController instance;

    /// <summary>
    /// While set (by a switch's safe cannon), walls do not kill the player.
    /// </summary>
    public static bool isSwitchTriggerInvincible;

    public PlayerType m_playerType;

    /// <summary>
    /// The cannon the player is in, or null while flying.
    /// </summary>
    public ZSBoomAbstract CurrentCannonBase;

    /// <summary>
    /// m_Index of the map section of the current cannon.
    /// </summary>
    public int m_currentElementName;

    /// <summary>
    /// m_index of the current cannon within its section.
    /// </summary>
    public int m_currentCannonID;

    /// <summary>
    /// The map section the player is in.
    /// </summary>
    public MapElement currLevel;

    public bool isReflecting;

    /// <summary>
    /// The trail effect of the player's rocket.
    /// </summary>
    public Transform Effect_weiyan;

    public GameObject main_Rocket;

    /// <summary>
    /// Creates the player of role roleID in cannon and makes it the instance.
    /// </summary>
    public static ZPlayerController Building(ZSBoomAbstract cannon, int roleID)
    {
        throw new NotImplementedException("issue 9");
    }

    public ZSBoomAbstract GetCurrentCannonBase()
    {
        throw new NotImplementedException("issue 9");
    }

    public void SetCurrentCannonBase(ZSBoomAbstract cannon)
    {
        throw new NotImplementedException("issue 9");
    }

    public void SetCurrCannonNull()
    {
        throw new NotImplementedException("issue 9");
    }

    public void SwitchType(PlayerType playerType)
    {
        throw new NotImplementedException("issue 9");
    }

    public void CrashDeath(OverType overType)
    {
        throw new NotImplementedException("issue 9");
    }

    public void OnRoleDeath(PlayerType deathType)
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// The cannon fires the player with the given force.
    /// </summary>
    public void OnBomb(float force)
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// Moves the player to the position sent with EventID.Update_RolePosition.
    /// </summary>
    public void RefreshRolePosition(object eventObject)
    {
        throw new NotImplementedException("issue 9");
    }

    public void PlayerSkillSprint()
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// How far the player got through the level, 0 at the start and 1 at the end.
    /// </summary>
    public float PlayerDistance()
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// How far the player is through the level right now, 0 at the start and 1 at the end.
    /// </summary>
    public float PlayerCurrDistance()
    {
        throw new NotImplementedException("issue 9");
    }

    public Vector3 GetMyPosition()
    {
        throw new NotImplementedException("issue 9");
    }

    public void DestroyLocal()
    {
        throw new NotImplementedException("issue 9");
    }
}
