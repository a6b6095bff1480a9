using KEngine;
using UnityEngine;

/// <summary>
/// 玩家Buff基类
/// 1.获得Buff
/// 2.Buff效果持续
/// 3.Buff效果结束
/// </summary>
public abstract class BuffBase
{
    /// <summary>
    /// buff类型
    /// </summary>
    public BuffType buffType;

    /// <summary>
    /// 道具类型
    /// </summary>
    public PropObstacleType propType;

    /// <summary>
    /// 获得倍率
    /// </summary>
    public float propProbability;

    /// <summary>
    /// buff持续时间
    /// </summary>
    public float buffTime;

    /// <summary>
    /// buff最大持续时间
    /// </summary>
    public float max_BuffTime;

    /// <summary>
    /// Buff显示的图标
    /// </summary>
    public string buffIcon;
    /// <summary>
    /// 背景色
    /// </summary>
    public string buffIcon_bg;

    /// <summary>
    /// 是否发送Buff事件
    /// </summary>
    public bool isSendBuffEvent = true;
    protected BuffBase()
    {
        
    }



    /// <summary>
    /// 初始化Buff
    /// </summary>
    /// <param name="mAdditionalTime">附加时间</param>
    public virtual void Initialization(float mAdditionalTime)
    {
        RegisterBuff();
    }

    /// <summary>
    /// Buff更新
    /// </summary>
    public virtual void OnUpdateBuff()
    {
        // Counts down once per frame. Once at or below 0, the cancellation event repeats every
        // frame until the buff is removed, unless isSendBuffEvent is false.
        buffTime -= Time.deltaTime;

        if (buffTime <= 0 && isSendBuffEvent)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, buffType);
        }
    }

    /// <summary>
    /// 刷新buff时间
    /// </summary>
    public virtual void RefreshTime()
    {
        // Resets to the full duration rather than adding to what remains. For example, 5 s left on
        // a 20 s buff becomes 20 s.
        buffTime = max_BuffTime;
    }

    /// <summary>
    /// 给玩家应用Buff
    /// 显示-gif
    /// </summary>
    protected virtual void RegisterBuff()
    {
        //通知游戏界面，显示道具
        //生成道具到游戏界面
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshBuffTime, this);
    }

    /// <summary>
    /// buff应用结束
    /// 显示-gif
    /// </summary>
    protected virtual void CancellationBuff()
    {
    }

    /// <summary>
    /// 销毁Buff
    /// </summary>
    public virtual void DestroyLocal()
    {
        // The only path to CancellationBuff, so a buff's effect is undone only when DestroyLocal
        // is called.
        CancellationBuff();
    }
}
