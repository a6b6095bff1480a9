using UnityEngine;

/// <summary>
/// The safe pad effect on a cannon while the safe-cannon prop is on.
/// </summary>
public class Effect_Safe : MonoBehaviour
{
    public void OnInitSafe(bool mValue)
    {
        throw new System.NotImplementedException("issue 9");
    }

    public void PlayLoad()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public void PlayEmission()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public void PlayAni()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public void OnRecovery()
    {
        throw new System.NotImplementedException("issue 9");
    }
}
