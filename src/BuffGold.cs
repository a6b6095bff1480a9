/*
 * Double-gold buff. Initialization first runs the base registration, which turns double gold on in
 * the game data module. It then sets the type, prop, a 20-second base duration plus the extra
 * time, and the icon names. Cancellation turns double gold off again.
 */
using UnityEngine;


/// <summary>
/// buff金币
/// </summary>
public class BuffGold : BuffBase
{
	public BuffGold()
	{
	}

    /// <summary>
    /// 初始化Buff的信息
    /// </summary>
    /// <param name="mAdditionalTime">附加时间</param>
   public override void Initialization(float mAdditionalTime)
    {
        // RegisterBuff runs here, before buffType and the times below are set, so the
        // On_RefreshBuffTime event carries this buff with the field values it had before this
        // call.
        base.Initialization(mAdditionalTime);
        buffType = BuffType.doubleGold;
        propType = PropObstacleType.doubleStar;
        propProbability = 0.002f;

        // With 5 extra seconds the buff lasts 25 s; buffTime starts full and is counted down by
        // OnUpdateBuff.
        max_BuffTime = 20 + mAdditionalTime;
        buffTime = max_BuffTime;

        //注册UI效果
        buffIcon = "jineng_shuangbeijiangli";
        buffIcon_bg = "jineng_shuangbeijiangli_2";
    }

   protected override void RegisterBuff()
   {
       base.RegisterBuff();
       ZModuleManager.GetGameDataModule().SetIsDoubleGold(true);
   }

    /// <summary>
    /// buff效果消失
    /// </summary>
   protected override void CancellationBuff()
    {
        base.CancellationBuff();
        ZModuleManager.GetGameDataModule().SetIsDoubleGold(false);
    }
}
