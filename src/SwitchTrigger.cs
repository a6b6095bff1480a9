/*
 * Switch obstacle. Each collision flips SwitchState, whose setter swaps the on and off textures
 * and drives the linked tweens. For Time switches, leaving startState starts a countdown that
 * flips the switch back, and returning to startState stops it. Init either reapplies the current
 * state on respawn or resets every tween and applies startState. A static flag records that a
 * switch has been hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwitchTrigger : ObstacleBase
{

    private ZBoomOnTriggerController collisionRegister;
    [SerializeField]
    private MeshRenderer mesh;

    [SerializeField]
    public int id;
    [SerializeField]
    private ZSBoomAbstract safeCannon;
    [SerializeField]
    public float time;

    [SerializeField]
    public SwitchType switchType;
    [SerializeField]
    public SwitchState startState;
    private SwitchState switchState;

    public SwitchState SwitchState
    {
        get
        {
            return switchState;
        }
        set
        {
            switchState = value;
            if (switchState == SwitchState.ON)
            {
                // The texture is loaded on every set, and reading mesh.material gives this
                // renderer its own material instance.
                mesh.material.mainTexture = ZLoadManager.Load<Texture>("GameTexture/Theme/Switch_On");
                for (int i = 0; i < listTween.Count; i++)
                {
                    // Loop and PingPong tweens run without end, so they are switched by enabling
                    // them; other styles play toward their end or back to their start.
                    if (listTween[i].style == UITweener.Style.Loop || listTween[i].style == UITweener.Style.PingPong)
                    {
                        listTween[i].enabled = true;
                    }
                    else
                    {
                        listTween[i].PlayForward();
                    }
                }
            }
            else
            {
                mesh.material.mainTexture = ZLoadManager.Load<Texture>("GameTexture/Theme/Switch_Off");
                for (int i = 0; i < listTween.Count; i++)
                {
                    if (listTween[i].style == UITweener.Style.Loop || listTween[i].style == UITweener.Style.PingPong)
                    {
                        listTween[i].enabled = false;
                    }
                    else
                    {
                        listTween[i].PlayReverse();
                    }
                }
            }
            // For example, with startState OFF and time 3, a hit sets ON and starts the countdown.
            // About 3 s later the switch is OFF again, which equals startState and stops the
            // countdown.
            if (switchType == SwitchType.Time)
            {
                SwitchTime(switchState != startState);
            }
        }
    }


    public List<GameObject> listTweenGameObject = new List<GameObject>();
    [HideInInspector]
    public List<UITweener> listTween = new List<UITweener>();///处理开关事件的动效脚本

    [HideInInspector]
    public string[] tweenTriggerGroups;///记录多控开控组数据
    /// <summary>
    /// Static, so it is shared by every switch; OnCollisionRegister only ever sets it to true.
    /// </summary>
    public static bool isTrigger = false;///记录是否已经被触发

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public void Init(bool isRespawn)
    {
        if (isRespawn)
        {
            // On respawn, reassigning the current state reruns the setter so texture and tweens
            // match it again.
            SwitchState = switchState;
        }
        else
        {
            for (int i = 0; i < listTween.Count; i++)
            {
                // Tweens are reset to their start before startState is applied, so non-looping
                // tweens play from a known position.
                listTween[i].ResetToBeginning();
            }
            SwitchState = startState;
        }
    }


    Coroutine timeCoroutine;
    float switchTimeCount;
    void SwitchTime(bool isTime)
    {
        if (isTime)
        {
            timeCoroutine = StartCoroutine(YiledStartTime(time));
        }
        else
        {
            // Only the last started countdown is tracked, and that one is the only countdown
            // stopped.
            if (timeCoroutine != null)
            {
                StopCoroutine(timeCoroutine);
            }
        }
    }
    /// <summary>
    /// Counts down in one-second steps and toggles once the counter reaches 0 or below. For
    /// example, time 3 toggles after about 3 s, and time 2.5 after about 3 s.
    /// </summary>
    IEnumerator YiledStartTime(float time)
    {
        switchTimeCount = time;
        while (switchTimeCount > 0)
        {
            yield return new WaitForSeconds(1);
            switchTimeCount--;
        }
        if (switchTimeCount <= 0)
        {
            // The toggle goes through the SwitchState setter, so coming back to startState also
            // stops the countdown.
            ChangeSwitchState();
        }
    }

    void ChangeSwitchState()
    {
        if (SwitchState == SwitchState.OFF)
        {
            SwitchState = SwitchState.ON;
        }
        else
        {
            SwitchState = SwitchState.OFF;
        }
    }

    public override void OnCollisionRegister(Collision collision)
    {
        if (!isTrigger)
        {
            isTrigger = true;
        }
        // Every collision toggles, whatever the flag was; the safeCannon reference goes out with
        // the switch event.
        ChangeSwitchState();

        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RoleTriggerSwitch, safeCannon);
    }

    public override string GetModelName()
    {
        return "SwitchTrigger";
    }

    public override int GetSubType()
    {
        return 5;
    }
}
