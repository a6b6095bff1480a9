using UnityEngine;

/// <summary>
/// Listens for the player's touches: a tap launches the player from its cannon while IsListen is on,
/// and every press, move and release is told as the drag events the menu pages follow.
/// Held by ZGameHandlerController.m_opListen.
/// </summary>
public class ZOperationListener : MonoBehaviour
{
    public bool IsListen;
    /// <summary>Below this many pixels a release is no swipe.</summary>
    const float SwipeDistance = 50f;
    Vector3 m_pressPosition;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_pressPosition = Input.mousePosition;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_OP_Drag_Start, m_pressPosition);
            if (IsListen)
            {
                ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.UPDATE_PLAYERTYPE, PlayerType.EMISSION));
            }
        }
        else if (Input.GetMouseButton(0))
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_OP_Drag_Horizontal, Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_OP_Drag_End, Swipe(Input.mousePosition - m_pressPosition));
        }
    }

    static DragDirection Swipe(Vector3 move)
    {
        if (Mathf.Abs(move.x) < SwipeDistance && Mathf.Abs(move.y) < SwipeDistance)
            return DragDirection.None;
        if (Mathf.Abs(move.x) >= Mathf.Abs(move.y))
            return move.x < 0 ? DragDirection.Left : DragDirection.Right;
        return move.y > 0 ? DragDirection.Up : DragDirection.Down;
    }

    /// <summary>
    /// Removes the listener's object.
    /// </summary>
    public void DestroyLocal()
    {
        Destroy(gameObject);
    }
}
