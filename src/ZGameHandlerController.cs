using UnityEngine;

/// <summary>
/// The player's controls in a run: the tap listener and whether starting a run costs fatigue.
/// ZGameController makes a new one for each run.
/// </summary>
public class ZGameHandlerController
{
    /// <summary>
    /// Listens for the player's taps; it is switched off while a view covers the run.
    /// </summary>
    public ZOperationListener m_opListen;

    public bool canCostFatigue;

    /// <summary>
    /// Creates the tap listener.
    /// </summary>
    public ZGameHandlerController()
    {
        m_opListen = new GameObject("OperationListener").AddComponent<ZOperationListener>();
    }
}
