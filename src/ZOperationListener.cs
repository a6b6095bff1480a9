using System;
using UnityEngine;

/// <summary>
/// Listens for the player's taps on the screen during a run (a tap launches the player from its
/// cannon) while IsListen is on. Held by ZGameHandlerController.m_opListen.
/// </summary>
public class ZOperationListener : MonoBehaviour
{
    public bool IsListen;

    /// <summary>
    /// Removes the listener's object.
    /// </summary>
    public void DestroyLocal()
    {
        throw new NotImplementedException("issue 9");
    }
}
