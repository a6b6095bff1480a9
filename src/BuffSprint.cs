/// <summary>
/// Sprint: the player smashes through walls, puffers, crates and cannons (GameDataModule.IsSpring);
/// when it ends a fresh section (6000) is put above to catch the player.
/// </summary>
public class BuffSprint : BuffBase
{
    public override void Initialization(float mAdditionalTime)
    {
        buffType = BuffType.sprint;
        propType = PropObstacleType.sprint;
        max_BuffTime = 3 + mAdditionalTime;
        buffTime = max_BuffTime;
        buffIcon = "jineng_chongci";
        buffIcon_bg = "jineng_chongci_2";
        base.Initialization(mAdditionalTime);
    }

    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        ZModuleManager.GetGameDataModule().SetIsSpring(true);
    }

    protected override void CancellationBuff()
    {
        base.CancellationBuff();
        if (ZModuleManager.GetGameDataModule().IsSpring)
        {
            ZModuleManager.GetGameDataModule().SetIsSpring(false);
            ZSceneController.instance.OnCloseSprint();
        }
    }
}
