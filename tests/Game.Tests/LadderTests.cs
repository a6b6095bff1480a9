using System;
using Xunit;

public class LadderTests
{
    static object Ladder(GameRun game)
    {
        return game.Call("ZModuleManager", "GetLadderDataModule");
    }

    // A member of the ladder module (or of what it returns), read or called as the game's code does.
    static object Get(object target, string member, params object[] args)
    {
        var property = target.GetType().GetProperty(member);
        return property != null ? property.GetValue(target) : target.GetType().GetMethod(member).Invoke(target, args);
    }

    static int Tier(GameRun game)
    {
        object data = Get(Get(Ladder(game), "LadderElement"), "LadderData");
        return (int)data.GetType().GetField("ID").GetValue(data);
    }

    [Fact]
    public void ARunKeepsTheSeasonBestAndReachingTheTargetPromotesForGood()
    {
        GameRun game = new GameRun();
        game.Call("GameDataModule", "UnlockGameLadder");
        Get(Ladder(game), "AddScore", 30);
        Get(Ladder(game), "AddScore", 20);
        Assert.Equal(30, Get(Ladder(game), "GetMyScore"));
        Assert.Equal(1, Tier(game));

        Get(Ladder(game), "AddScore", 60); // tier 1's instantScore is 50
        game = game.Restart();
        Assert.Equal(2, Tier(game));
        Assert.Equal(0, Get(Ladder(game), "GetMyScore"));
        object result = Activator.CreateInstance(game.FindType("LadderResultElement"), 1);
        Assert.Equal(true, Get(result, "IsComplate"));
        Assert.Equal(60, Get(result, "ComplateScore"));
        Assert.Equal(1, Get(Ladder(game), "ShowRewardID"));
    }

    [Fact]
    public void ASeasonOverInWallTimeMovesTheTierAndItsRewardWaits()
    {
        GameRun game = new GameRun();
        game.Call("GameDataModule", "UnlockGameLadder");
        Get(Ladder(game), "AddScore", 48); // above every rival (under 95% of 50), below the target
        Assert.Equal(1, Get(Ladder(game), "GetMyRanking"));
        game.Call("ModulePrefs", "SetString", "Prefs_Ladder_SeasonStart", DateTime.Now.AddDays(-7.5).Ticks.ToString());
        game = game.Restart();
        Assert.Equal(2, Tier(game));
        Assert.Equal(0, Get(Ladder(game), "GetMyScore"));
        Assert.Equal(1, Get(Ladder(game), "ShowRewardID"));
        Assert.Equal(0, Get(Ladder(game), "ShowRewardType")); // Up
    }

    [Fact]
    public void AClockSetBackStopsTheLeague()
    {
        GameRun game = new GameRun();
        game.Call("GameDataModule", "UnlockGameLadder");
        game.Call("ModulePrefs", "SetString", "Prefs_Ladder_LastTime", DateTime.Now.AddDays(1).Ticks.ToString());
        Assert.Equal(false, game.Call("LocalTime", "HaveLocal"));
        Get(Ladder(game), "AddScore", 30);
        Assert.Equal(0, Get(Ladder(game), "GetMyScore"));
    }
}
