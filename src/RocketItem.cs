/*
 * Rocket pickup piece whose behaviour depends on its child collider's tag. Awake hooks that
 * collider's trigger callback. An EnterRocket piece starts the rocket-ready state and hides the
 * rocket model. An ExitRocket piece sends the rocket exit and hands the parent MapElement to the
 * game controller. Ten frames after enabling, the rocket model is shown again, except on
 * ExitRocket pieces.
 */
using KEngine;
using UnityEngine;

/// <summary>
/// 道具火箭 TriggerEnter
/// </summary>
public class RocketItem : ObstacleBase
{
    public Collider _collider;

    /// <summary>
    /// 目前主推视图
    /// </summary>
    public GameObject rocketObj;

    public override void Awake()
    {
        // Without a child collider no trigger callback is registered, so TriggerEnter never runs
        // and _collider stays null.
        _collider = this.transform.GetComponentInChildren<Collider>();
        if (_collider != null)
        {
            m_collisionRegister = ZBoomOnTriggerController.Instance(_collider.gameObject);
            m_collisionRegister.TriggerEnterBack = TriggerEnter;
        }
    }

    /// <summary>
    /// The empty override keeps the base Start from running.
    /// </summary>
    protected override void Start()
    {
    }

    public override void OnEnable()
    {
        // The model is shown only after ten frames, and the base OnEnable is not called here.
        KAsync.Start().WaitForFrames(10).Then(() =>
        {
            rocketObj.gameObject.SetActive(true);

            if (_collider != null && _collider.tag == "ExitRocket")
            {
                rocketObj.gameObject.SetActive(false);  //把显示的火箭隐藏掉 
            }
        });
    }

    void TriggerEnter(Collider other)
    {
        // Switches on the piece's own collider tag. EnterRocket starts the ride and hides the pickup,
        // ExitRocket ends it with the parent MapElement, and any other tag is ignored.
        if (_collider.tag == "EnterRocket")
        {
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)(EventsType.BasicEvent), PlayerType.RocketReady)); 

            rocketObj.gameObject.SetActive(false);
        }
        else if (_collider.tag == "ExitRocket")
        {
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)(EventsType.BasicEvent), PlayerType.RocketExit));

            // The parent of this piece must carry a MapElement, which is passed on to the
            // controller.
            ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetRocketEndMap(transform.parent.GetComponent<MapElement>());
        }
    }
    public override void OnCollisionRegister(Collision collision)
    {
    }
    public override int GetSubType()
    {
        return 6;
    }
    public override string GetModelName()
    {
        return "ObstacleRocket";
    }
}
