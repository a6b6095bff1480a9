using System;
using Xunit;

public class LadderTests
{
    static dynamic Ladder(GameRun game)
    {
        game.Call("GameDataModule", "UnlockGameLadder");
        return game.Call("ZModuleManager", "GetLadderDataModule");
    }

    [Fact]
    public void ARunKeepsTheSeasonBestAndReachingTheTargetPromotesForGood()
    {
        GameRun game = new GameRun();
        dynamic ladder = Ladder(game);
        ladder.AddScore(30);
        ladder.AddScore(20);
        Assert.Equal(30, (int)ladder.GetMyScore());
        Assert.Equal(1, (int)ladder.LadderElement.LadderData.ID);

        ladder.AddScore(60); // tier 1's instantScore is 50
        game = game.Restart();
        ladder = Ladder(game);
        Assert.Equal(2, (int)ladder.LadderElement.LadderData.ID);
        Assert.Equal(0, (int)ladder.GetMyScore());
        dynamic result = Activator.CreateInstance(game.FindType("LadderResultElement"), 1);
        Assert.True((bool)result.IsComplate);
        Assert.Equal(60, (int)result.ComplateScore);
        Assert.Equal(1, (int)ladder.ShowRewardID);
    }

    [Fact]
    public void ASeasonOverInWallTimeMovesTheTierAndItsRewardWaits()
    {
        GameRun game = new GameRun();
        dynamic ladder = Ladder(game);
        ladder.AddScore(48); // above every rival (under 95% of 50), below the target
        Assert.Equal(1, (int)ladder.GetMyRanking());
        game.Call("ModulePrefs", "SetString", "Prefs_Ladder_SeasonStart", DateTime.Now.AddDays(-7.5).Ticks.ToString());
        game = game.Restart();
        ladder = Ladder(game);
        Assert.Equal(2, (int)ladder.LadderElement.LadderData.ID);
        Assert.Equal(0, (int)ladder.GetMyScore());
        Assert.Equal(1, (int)ladder.ShowRewardID);
        Assert.Equal(0, (int)ladder.ShowRewardType); // Up
    }

    [Fact]
    public void AClockSetBackStopsTheLeague()
    {
        GameRun game = new GameRun();
        dynamic ladder = Ladder(game);
        game.Call("ModulePrefs", "SetString", "Prefs_Ladder_LastTime", DateTime.Now.AddDays(1).Ticks.ToString());
        Assert.False((bool)game.Call("LocalTime", "HaveLocal"));
        ladder.AddScore(30);
        Assert.Equal(0, (int)ladder.GetMyScore());
    }
}
