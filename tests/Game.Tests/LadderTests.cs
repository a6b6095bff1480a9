using System;
using Xunit;

/// <summary>
/// The league's season: endless runs on a save past level 1 with the league unlocked (the wheel not due).
/// </summary>
public class LadderTests
{
    static GameRun League(string ints = "", string strings = "")
    {
        GameRun game = new GameRun(prefsJson: "{\"ints\":{\"Chapter_ID_1\":1,\"UnlockGameLadder\":1,\"Turn_LeftNextShow\":99999" + ints +
            "},\"strings\":{" + strings + "}}");
        game.Do("wait 1");
        return game;
    }

    /// <summary>An endless run of count launches that dies and is given up; its score.</summary>
    static int Run(GameRun game, int count)
    {
        game.Do("tap Btn_InfiniteStart", "wait 1");
        game.Do(GameRun.Taps(count, "wait 0.5"));
        game.Do("wait 9", "tap Btn_Skip", "wait 3");
        return (int)game.Data.AllCount;
    }

    static int SeasonBest(GameRun game)
    {
        return ((dynamic)game.Call("ZModuleManager", "GetLadderDataModule")).GetMyScore();
    }

    [Fact]
    public void ARunSetsTheSeasonBestAndAWeakerRunKeepsIt()
    {
        GameRun game = League();
        int best = Run(game, 4);
        Assert.True(best > 1, "score " + best);
        Assert.Equal(best, SeasonBest(game));
        game.Do("tap btn_Home", "wait 2");
        Assert.True(Run(game, 1) < best);
        Assert.Equal(best, SeasonBest(game));
    }

    [Fact]
    public void ASeasonOverInWallTimeMovesTheTierAndItsRewardWaits()
    {
        // 48 is above every rival (under 95% of tier 1's target of 50) and below the target
        GameRun game = League(",\"Prefs_Ladder_Score\":48", "\"Prefs_Ladder_SeasonStart\":\"" + DateTime.Now.AddDays(-7.5).Ticks + "\"");
        dynamic ladder = game.Call("ZModuleManager", "GetLadderDataModule");
        Assert.Equal(2, (int)ladder.LadderElement.LadderData.ID);
        Assert.Equal(0, (int)ladder.GetMyScore());
        Assert.Equal(1, (int)ladder.ShowRewardID);
        Assert.Equal(0, (int)ladder.ShowRewardType); // Up
    }

    [Fact]
    public void AClockSetBackStopsTheLeague()
    {
        GameRun game = League("", "\"Prefs_Ladder_LastTime\":\"" + DateTime.Now.AddDays(1).Ticks + "\"");
        Assert.True(Run(game, 4) > 1);
        Assert.Equal(0, SeasonBest(game));
    }
}
