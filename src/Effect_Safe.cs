using UnityEngine;

/// <summary>
/// The safe pad effect on a cannon while the safe-cannon prop is on; its animator plays the pad's
/// states.
/// </summary>
public class Effect_Safe : MonoBehaviour
{
    /// <summary>
    /// Shows the pad: it appears with its animation the first time, else it is already there.
    /// </summary>
    public void OnInitSafe(bool mValue)
    {
        Play(mValue ? "appear" : "idle");
    }

    public void PlayLoad()
    {
        Play("load");
    }

    public void PlayEmission()
    {
        Play("emission");
    }

    public void PlayAni()
    {
        Play("appear");
    }

    public void OnRecovery()
    {
        Play("idle");
    }

    private void Play(string state)
    {
        GetComponentInChildren<Animator>(true).Play(state, 0, 0);
    }
}
