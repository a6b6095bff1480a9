using UnityEngine;

/// <summary>
/// Slow time prop: the game runs at 0.3 of its speed (maps and animators too) and the HUD shows
/// Group_Clock while it lasts.
/// </summary>
public class BuffSlowTime : BuffBase
{
    public override void Initialization(float mAdditionalTime)
    {
        buffType = BuffType.SlowTime;
        max_BuffTime = PropsDataModule.GetInstance.GetDuration(PropsDataModule.PropType.SlowTime) + mAdditionalTime;
        buffTime = max_BuffTime;
        buffIcon = PropsDataModule.GetInstance.GetIcon(PropsDataModule.PropType.SlowTime);
        buffIcon_bg = buffIcon + "_2";
        base.Initialization(mAdditionalTime);
    }

    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        SetSpeed(0.3f);
    }

    protected override void CancellationBuff()
    {
        base.CancellationBuff();
        SetSpeed(1f);
    }

    private static void SetSpeed(float speed)
    {
        ZGameController.speedMultiply = speed;
        if (ZSceneController.instance != null)
        {
            foreach (GameObject map in ZSceneController.instance.m_maps)
            {
                map.GetComponent<MapElement>().SetSlowEffect();
            }
        }
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_Refresh_SpeedSlow, speed != 1f);
    }
}
