using Xunit;

/// <summary>
/// Runs as the player plays them (issue 9): level 1 from a new save, then the endless run from the
/// main menu; a bare tap fires the player from its cannon, a wait lets it fly.
/// </summary>
public class RunTests
{
    /// <summary>A new save plays level 1 to its end and goes home; the endless run is open.</summary>
    static GameRun Level1Cleared()
    {
        GameRun game = new GameRun();
        game.Do(GameRun.Taps(12));
        game.Do("wait 3", "tap btn_Home", "wait 2", "tap Btn_InfiniteStart", "wait 1");
        return game;
    }

    [Fact]
    public void StarsPickedUpRaiseTheStarCount()
    {
        GameRun game = new GameRun();
        Assert.Contains("StarNum: 0", game.Do(GameRun.Taps(1)) + game.Screen());
        Assert.Contains("StarNum: 1", game.Do(GameRun.Taps(1)) + game.Screen());
        Assert.Equal(1, (int)game.Data.StarCount);
    }

    [Fact]
    public void AGuideCannonHoldsTheGameUntilTheTap()
    {
        GameRun game = new GameRun();
        game.Do(GameRun.Taps(10));
        Assert.Contains("lblPromptUp: Tap to fire", game.Do("wait 8", "screen"));
        Assert.Equal(0f, (float)game.Call("UnityEngine.Time", "timeScale"));
        Assert.DoesNotContain("lblPromptUp", game.Do("tap", "wait 1", "screen"));
        Assert.Equal(1f, (float)game.Call("UnityEngine.Time", "timeScale"));
    }

    [Fact]
    public void ACannonHeldTooLongExplodesAndEndsTheLevelTooEarlyForARespawn()
    {
        GameRun game = new GameRun();
        game.Do(GameRun.Taps(1));
        string report = game.Do("wait 8", "screen");
        Assert.Contains("[Restart]", report);
        Assert.DoesNotContain("[btn_Next]", report);
        Assert.Contains("lbl_ProssText_Pross: 7%", report);
    }

    [Fact]
    public void AnEndlessRunGoesOnSectionAfterSectionAndCountsItsScore()
    {
        GameRun game = Level1Cleared();
        string screen = game.Do(GameRun.Taps(20, "wait 0.5")) + game.Screen();
        int score = (int)game.Data.AllCount;
        Assert.True(score >= 30, "score " + score);
        Assert.Contains("ScoreLabel: " + score, screen);
    }

    /// <summary>In the endless run's section 103, whose cannon swings past the next one.</summary>
    static GameRun AtTheSwingingCannon()
    {
        GameRun game = Level1Cleared();
        game.Do(GameRun.Taps(25, "wait 0.5"));
        return game;
    }

    [Fact]
    public void AShotIntoTheWallKills()
    {
        GameRun game = AtTheSwingingCannon();
        Assert.Contains("lbl_RespawnTime", game.Do("wait 0.1", "tap", "wait 3", "screen"));
        Assert.Equal("DEATH", ((dynamic)game.Call("ZPlayerController", "instance")).m_playerType.ToString());
        Assert.Contains("Event(Level_0_map103_Dead, 1)", game.Recorded);
    }

    [Fact]
    public void AShotPastTheNextCannonLeavesTheViewAndKills()
    {
        GameRun game = AtTheSwingingCannon();
        Assert.Contains("lbl_RespawnTime", game.Do("wait 1.1", "tap", "wait 3", "screen"));
        Assert.DoesNotContain("map103_Dead", game.Recorded);
    }
}
