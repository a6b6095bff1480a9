/*
 * Marks the end point of a ladder. DoInit readies the target by hiding the particle child, showing
 * Group_Info and enabling the collider. The first collision after that disables the collider,
 * shows the effect, dispatches e_ArriveLadderTarget with true, detaches the player from its parent
 * and hides Group_Info.
 */
using UnityEngine;

public class Effect_LadderTarget : MonoBehaviour
{
    private GameObject Group_Info;
    public string effect_Name = "lizi";
    private Transform effectTrans;

    private bool isActive;

    private BoxCollider boxCollider;

    private void Start()
    {
        effectTrans = transform.Find(effect_Name);
        Group_Info = transform.Find("Group_Info").gameObject;
        boxCollider = this.gameObject.GetComponent<BoxCollider>();
    }

    void OnEnable()
    {
    }

    public void DoInit()
    {
        // If DoInit runs before Start has cached the children, these fields are still null and
        // each step is skipped.
        if (effectTrans != null)
            effectTrans.gameObject.SetActive(false);
        isActive = true;
        if (Group_Info != null)
            Group_Info.SetActive(true);
        if (boxCollider)
            boxCollider.enabled = true;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (boxCollider)
            boxCollider.enabled = false;

        if (effectTrans != null)
            effectTrans.gameObject.SetActive(true);
        isActive = false;

        // 接受到说明达到终点
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_ArriveLadderTarget, true);
        ZPlayerController.instance.transform.parent = null;

        Group_Info.SetActive(false);

    }
}
