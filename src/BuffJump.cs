/*
 * One-shot jump buff with a fixed 2-second duration. Registration sends the JumpEmission player
 * event and plays the jump sound. Initialization also turns off the cancellation event and logs an
 * item-use analytics message with id 4.
 */
using KEngine;
using UnityEngine;


/// <summary>
/// buff跳转道具
/// </summary>
public class BuffJump : BuffBase
{
    public BuffJump()
    {
    }

    /// <summary>
    /// 初始化Buff的信息
    /// </summary>
    /// <param name="mAdditionalTime">附加时间</param>
    public override void Initialization(float mAdditionalTime)
    {
        buffType = BuffType.JumpCannon1;
        max_BuffTime = 2;

        // Type and max time are set before registration here, so the refresh event sees them; the
        // extra time is passed on but never added to the 2 s.
        base.Initialization(mAdditionalTime);
       
        buffTime = max_BuffTime;

        //注册UI效果
        buffIcon = "jineng_shuangbeijiangli";
        buffIcon_bg = "jineng_shuangbeijiangli_2";

        // With this false, OnUpdateBuff keeps lowering buffTime below zero without firing
        // e_BuffCancellation.
        isSendBuffEvent = false;

        UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Use, 4+"");
    }

    protected override void RegisterBuff()
    {
        base.RegisterBuff();

        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventsType.BasicEvent, PlayerType.JumpEmission));
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/daoju_Jump", 1f);
    }

    /// <summary>
    /// buff效果消失
    /// </summary>
    protected override void CancellationBuff()
    {
        base.CancellationBuff();
    }
}
