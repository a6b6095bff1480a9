using System;
using Xunit;

/// <summary>
/// The player's data through the first-commit code that spends it. The scene's analytics object is
/// made here until the start scene has one.
/// </summary>
public class PlayerDataTests
{
    static dynamic Start(GameRun game)
    {
        dynamic analytics = Activator.CreateInstance(game.FindType("UnityEngine.GameObject"), "Umeng");
        analytics.AddComponent(game.FindType("UmengUtils"));
        return game.Call("ZModuleManager", "GetGameDataModule");
    }

    [Fact]
    public void BuyingAPropWithStarsIsRefusedWhenShortAndTakesThemOtherwise()
    {
        GameRun game = new GameRun();
        dynamic data = Start(game);
        data.SetStarCount(40);
        dynamic props = game.Call("PropsDataModule", "GetInstance");
        object line = Enum.ToObject(game.FindType("PropsDataModule+PropType"), 2);
        object star = Enum.ToObject(game.FindType("PropsDataModule+CostType"), 3);
        bool bought = true;
        props.BuyProp((dynamic)line, (dynamic)star, 50, 1, (Action<bool>)(ok => bought = ok));
        Assert.False(bought);
        Assert.Equal(40, (int)data.StarCount);
        props.BuyProp((dynamic)line, (dynamic)star, 30, 1, (Action<bool>)(ok => bought = ok));
        Assert.True(bought);
        Assert.Equal(10, (int)data.StarCount);
        Assert.Equal(1, (int)props.GetPropCount((dynamic)line));
    }

    [Fact]
    public void ARoleUnlockedWithStarsStaysUnlockedAndTheSelectedRoleIsTheCurrentOne()
    {
        GameRun game = new GameRun();
        dynamic data = Start(game);
        dynamic roles = game.Call("ZModuleManager", "GetRoleDataModule");
        data.SetStarCount(40);
        Assert.False(roles.GetRoleAsID(3).DoUnlock());
        Assert.Contains("Not enough stars.", game.Screen());
        data.SetStarCount(60);
        // The unlock is done before its analytics call, which fails while no FlurryTools is in the scene.
        Record.Exception(() => roles.GetRoleAsID(3).DoUnlock());
        Assert.Equal(10, (int)data.StarCount);
        roles.SetRoleSelectedID(3);

        game = game.Restart();
        Start(game);
        roles = game.Call("ZModuleManager", "GetRoleDataModule");
        Assert.True(roles.GetRoleAsID(3).IsUnLock);
        Assert.Equal(3, (int)roles.GetCurrRole().roleData.ID);
        // Level 1 is not cleared, so the game starts in it: the HUD shows the kept total.
        Assert.Contains("StarNum: 10", game.Screen());
    }
}
