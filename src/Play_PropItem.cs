using UnityEngine;

/// <summary>
/// One prop button of the play view (level runs): its count, and whether it can be used now. A tap
/// uses one of the prop and starts its buff.
/// </summary>
public class Play_PropItem : MonoBehaviour
{
    public PropsDataModule.PropType PType;
    public UILabel lbl_Count;
    public GameObject pic_Using;
    public GameObject pic_Locked;
    public GameObject pic_Start;

    private bool m_canUse = true;
    private bool m_using;
    private bool m_locked;

    /// <summary>
    /// Sets the button up at a run's start (false) or after a respawn (true): unlocked, unused.
    /// </summary>
    public void Init(bool isStart)
    {
        m_canUse = true;
        OnUsingEvent(false);
        OnLockedEvent(false);
        OnRefreshCount();
    }

    /// <summary>
    /// Whether props can be used now.
    /// </summary>
    public void OnPropEvent(bool canUse)
    {
        m_canUse = canUse;
    }

    /// <summary>
    /// The prop's buff started (true) or ended (false); a prop chosen before the run was used for it.
    /// </summary>
    public void OnUsingEvent(bool isUsing)
    {
        m_using = isUsing;
        pic_Using.SetActive(isUsing);
        OnRefreshCount();
    }

    public void OnLockedEvent(bool isLocked)
    {
        m_locked = isLocked;
        pic_Locked.SetActive(isLocked);
    }

    public void OnRefreshCount()
    {
        lbl_Count.text = PropsDataModule.GetInstance.GetPropCount(PType).ToString();
    }

    /// <summary>
    /// Marks the prop chosen to start the run with.
    /// </summary>
    public void OnRefreshStartIcon(bool show)
    {
        pic_Start.SetActive(show && PropsDataModule.GetInstance.IsCheckProp(PType));
    }

    void OnClick()
    {
        if (!m_canUse || m_using || m_locked || PropsDataModule.GetInstance.GetPropCount(PType) <= 0)
        {
            return;
        }
        // A tutorial that points at the prop moves on once it is used.
        if (ZTutorialManager.instance.getTutorialView() != null)
        {
            ZTutorialManager.instance.getTutorialView().StartTutorial(null);
        }
        PropsDataModule.GetInstance.UseProp(PType);
        OnRefreshCount();
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, PropsDataModule.GetInstance.SwitchBuff(PType));
    }
}
