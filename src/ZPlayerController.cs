using UnityEngine;

/// <summary>
/// The player in a run: rides a cannon, is launched by a tap, flies along the barrel to the next
/// cannon, and dies on walls and gas. ZGameController builds one per run with Building; the role's
/// model layout (Prefabs/GamePre/GameRole/Role_&lt;id&gt;) carries it with the role's flight speed.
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
    /// The cannon the player is in, or last left.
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
    /// Flight speed of the role in units a second.
    /// </summary>
    public float m_speed = 15f;

    private Vector3 m_direction = Vector3.up;

    /// <summary>
    /// Creates the player of role roleID in cannon and makes it the instance.
    /// </summary>
    public static ZPlayerController Building(ZSBoomAbstract cannon, int roleID)
    {
        GameObject role = Instantiate(ZLoadManager.Load<GameObject>("Prefabs/GamePre/GameRole/Role_" + roleID));
        role.name = "mainrole";
        instance = role.GetComponent<ZPlayerController>();
        instance.SetCurrentCannonBase(cannon);
        return instance;
    }

    public ZSBoomAbstract GetCurrentCannonBase()
    {
        return CurrentCannonBase;
    }

    /// <summary>
    /// The player enters cannon: it sits in the barrel, the cannon is loaded and the camera looks at it.
    /// </summary>
    public void SetCurrentCannonBase(ZSBoomAbstract cannon)
    {
        CurrentCannonBase = cannon;
        m_playerType = PlayerType.MAIN;
        isReflecting = false;
        m_currentCannonID = cannon.m_index;
        currLevel = cannon.GetComponentInParent<MapElement>();
        if (currLevel != null)
        {
            m_currentElementName = currLevel.m_Index;
        }
        transform.position = cannon.m_barrel.transform.position;
        cannon.SwitchBoomType(BoomType.FULL_TYPE);
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.On_ArriveCannonCount));
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.UPDATE_CAMERATYPE, CameraType.LOOKCANNON));
    }

    /// <summary>
    /// A sprint-catch cannon takes the player without loading: the next cannon is any cannon.
    /// </summary>
    public void SetCurrCannonNull()
    {
        CurrentCannonBase = null;
    }

    /// <summary>
    /// EMISSION (and the jump's JumpEmission) fires the player from its cannon; DEATH kills it; the
    /// other states are taken as they are. A dead player stays dead.
    /// </summary>
    public void SwitchType(PlayerType playerType)
    {
        if (m_playerType == PlayerType.DEATH || m_playerType == PlayerType.Death_By_PoisonGas)
        {
            return;
        }
        if (playerType == PlayerType.EMISSION || playerType == PlayerType.JumpEmission)
        {
            if (m_playerType == PlayerType.MAIN && CurrentCannonBase != null)
            {
                Launch(playerType);
            }
        }
        else if (playerType == PlayerType.DEATH || playerType == PlayerType.Death_By_PoisonGas)
        {
            OnRoleDeath(playerType);
        }
        else
        {
            m_playerType = playerType;
        }
    }

    private void Launch(PlayerType playerType)
    {
        m_playerType = playerType;
        m_direction = CurrentCannonBase.m_barrel.transform.up;
        CurrentCannonBase.SwitchBoomType(BoomType.LAUNCH_TYPE);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_PlayerEMISSION, null);
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.UPDATE_CAMERATYPE, CameraType.LOOKPLAYER));
    }

    /// <summary>
    /// The crash that ends the player's life: the player is gone from the screen.
    /// </summary>
    public void CrashDeath(OverType overType)
    {
        SwitchType(PlayerType.DEATH);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The player stops where it is and the run hears of its death.
    /// </summary>
    public void OnRoleDeath(PlayerType deathType)
    {
        m_playerType = deathType;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnPlayerDeath, deathType);
    }

    /// <summary>
    /// The cannon's bomb countdown speeds up: the player's animation shakes at that speed.
    /// </summary>
    public void OnBomb(float force)
    {
        Animator animator = GetComponentInChildren<Animator>();
        if (animator != null)
        {
            animator.speed = force;
        }
    }

    /// <summary>
    /// Moves the player to the position sent with EventID.Update_RolePosition.
    /// </summary>
    public void RefreshRolePosition(object eventObject)
    {
        transform.position = (Vector3)eventObject;
    }

    /// <summary>
    /// The normal match's opening sprint: the sprint buff.
    /// </summary>
    public void PlayerSkillSprint()
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, BuffType.sprint);
    }

    /// <summary>
    /// How far the player got through the level, 0 at the start and 1 at the end: the height of
    /// the last cannon reached.
    /// </summary>
    public float PlayerDistance()
    {
        if (CurrentCannonBase == null)
        {
            return PlayerCurrDistance();
        }
        return CurrentCannonBase.transform.position.y / ZSceneController.instance.levelMeters;
    }

    /// <summary>
    /// How far the player is through the level right now, 0 at the start and 1 at the end.
    /// </summary>
    public float PlayerCurrDistance()
    {
        return transform.position.y / ZSceneController.instance.levelMeters;
    }

    public Vector3 GetMyPosition()
    {
        return transform.position;
    }

    public void DestroyLocal()
    {
        Destroy(gameObject);
    }

    void Update()
    {
        if (m_playerType == PlayerType.MAIN && CurrentCannonBase != null)
        {
            transform.position = CurrentCannonBase.m_barrel.transform.position;
        }
        else if (m_playerType == PlayerType.EMISSION || m_playerType == PlayerType.JumpEmission || m_playerType == PlayerType.EMISSIONSmall)
        {
            float speed = m_playerType == PlayerType.EMISSIONSmall ? m_speed / 2f : m_speed;
            transform.position += m_direction * speed * ZGameController.speedMultiply * Time.deltaTime;
        }
        else if (m_playerType == PlayerType.RocketReady || m_playerType == PlayerType.RocketStay || m_playerType == PlayerType.RocketExit)
        {
            transform.position += Vector3.up * m_speed * 1.5f * ZGameController.speedMultiply * Time.deltaTime;
        }
    }

    /// <summary>
    /// The flight direction, as a reflector turns it.
    /// </summary>
    public Vector3 Direction
    {
        get { return m_direction; }
        set { m_direction = value; }
    }
}
