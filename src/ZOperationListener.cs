using UnityEngine;

/// <summary>
/// Listens for the player's taps on the screen during a run (a tap launches the player from its
/// cannon) while IsListen is on. Held by ZGameHandlerController.m_opListen.
/// </summary>
public class ZOperationListener : MonoBehaviour
{
    public bool IsListen;

    void Update()
    {
        if (IsListen && Input.GetMouseButtonDown(0))
        {
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.UPDATE_PLAYERTYPE, PlayerType.EMISSION));
        }
    }

    /// <summary>
    /// Removes the listener's object.
    /// </summary>
    public void DestroyLocal()
    {
        Destroy(gameObject);
    }
}
