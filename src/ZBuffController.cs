using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The buffs active on the player during a run (props and pickups): registers them on
/// e_BuffRegister, counts them down each frame, cancels them on e_BuffCancellation, and keeps the
/// HUD's buff icons (e_BuffRegisterUI / e_BuffCancellationUI / e_BuffUpdate) and prop items
/// (On_PropState) told.
/// </summary>
public class ZBuffController : MonoBehaviour
{
    public static ZBuffController instance;

    private List<BuffBase> m_buffs = new List<BuffBase>();
    private bool m_paused;

    /// <summary>
    /// Adds the controller to the player's object and makes it the instance.
    /// </summary>
    public static ZBuffController Building(GameObject gameObject)
    {
        instance = gameObject.AddComponent<ZBuffController>();
        return instance;
    }

    void Awake()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffRegister, e_BuffRegister);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffCancellation, e_BuffCancellation);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_ShieldCrash, Refresh_ShieldCrash);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_PausePlayer, e_PausePlayer);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RoleTriggerSwitch, On_RoleTriggerSwitch);
    }

    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_BuffRegister, e_BuffRegister);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_BuffCancellation, e_BuffCancellation);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_ShieldCrash, Refresh_ShieldCrash);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_PausePlayer, e_PausePlayer);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_RoleTriggerSwitch, On_RoleTriggerSwitch);
    }

    public bool HaveBuff(BuffType buffType)
    {
        return m_buffs.Exists(buff => buff.buffType == buffType);
    }

    /// <summary>
    /// Picks the prop a star pickup turns into in a fast match.
    /// </summary>
    public PropObstacleType DoRandomProp()
    {
        PropObstacleType[] props = (PropObstacleType[])System.Enum.GetValues(typeof(PropObstacleType));
        return props[Random.Range(0, props.Length)];
    }

    /// <summary>
    /// A buff already on starts its time again; a new one is made and applied.
    /// </summary>
    private void e_BuffRegister(object mValue)
    {
        BuffType buffType = (BuffType)mValue;
        BuffBase buff = m_buffs.Find(b => b.buffType == buffType);
        if (buff != null)
        {
            buff.RefreshTime();
            return;
        }
        buff = NewBuff(buffType);
        buff.Initialization(0);
        m_buffs.Add(buff);
        OnBuffChanged(buff, true);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegisterUI, m_buffs);
    }

    private void e_BuffCancellation(object mValue)
    {
        BuffBase buff = m_buffs.Find(b => b.buffType == (BuffType)mValue);
        if (buff == null)
        {
            return;
        }
        m_buffs.Remove(buff);
        buff.DestroyLocal();
        OnBuffChanged(buff, false);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellationUI, m_buffs);
    }

    private void OnBuffChanged(BuffBase buff, bool on)
    {
        if (buff.buffType == BuffType.doubleGold)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshDoubleGold, ZModuleManager.GetGameDataModule().IsDoubleGold);
        }
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PropState, new KeyValuePair<BuffBase, bool>(buff, on));
    }

    /// <summary>
    /// A shield takes the hit and is used up.
    /// </summary>
    private void Refresh_ShieldCrash(object mValue)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.shield);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.Shield);
    }

    /// <summary>
    /// A paused player stops where it is, and its buffs stop counting down.
    /// </summary>
    private void e_PausePlayer(object mValue)
    {
        m_paused = (bool)mValue;
        ZPlayerController.instance.enabled = !m_paused;
    }

    /// <summary>
    /// A switch that names a safe cannon lets the player through walls until the next cannon
    /// catches it (ZGameController clears the flag there).
    /// </summary>
    private void On_RoleTriggerSwitch(object mValue)
    {
        ZPlayerController.isSwitchTriggerInvincible = (ZSBoomAbstract)mValue != null;
    }

    private static BuffBase NewBuff(BuffType buffType)
    {
        switch (buffType)
        {
            case BuffType.doubleGold:
                return new BuffGold();
            case BuffType.doubleScore:
                return new BuffDoubleScore();
            case BuffType.shield:
            case BuffType.Shield:
                return new BuffShield(buffType);
            case BuffType.sprint:
                return new BuffSprint();
            case BuffType.Line:
                return new BuffLine();
            case BuffType.SlowTime:
                return new BuffSlowTime();
            case BuffType.JumpCannon1:
                return new BuffJump();
            case BuffType.JumpCannon3:
                return new BuffJumpCannon();
            case BuffType.NewCannon:
                return new BuffNewCannon();
            default:
                throw new System.ArgumentException("no buff " + buffType);
        }
    }

    void Update()
    {
        if (m_paused || m_buffs.Count == 0)
        {
            return;
        }
        for (int i = m_buffs.Count - 1; i >= 0; i--)
        {
            BuffBase buff = m_buffs[i];
            buff.OnUpdateBuff();
            if (buff.buffTime <= 0 && !buff.isSendBuffEvent && m_buffs.Contains(buff))
            {
                e_BuffCancellation(buff.buffType);
            }
        }
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffUpdate, m_buffs);
    }

    /// <summary>
    /// The run is over (or starts again after a respawn): every buff on is cancelled first.
    /// </summary>
    public void DestroyLocal()
    {
        foreach (BuffBase buff in m_buffs.ToArray())
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, buff.buffType);
        }
        Destroy(this);
    }
}
