using System;
using System.Linq;
using Xunit;

/// <summary>
/// Obstacles, pickups and buffs met in an endless run played from the menu (issue 10). A save with a
/// best score plays the main waves: sections 1, 104 (reflectors, double gold, stars, crate, shield and
/// wall), 105 (switch, rocket), 106 (puffer), 107 (gas, sprint).
/// </summary>
public class ObstacleTests
{
    static GameRun Run(string ints = "")
    {
        GameRun game = new GameRun(prefsJson: "{\"ints\":{\"Chapter_ID_1\":1,\"HistoryScore\":5" + ints + "}}");
        game.Do("wait 1", "tap Btn_InfiniteStart", "wait 1");
        return game;
    }

    /// <summary>count launches half a second apart, then the other commands.</summary>
    static string[] Taps(int count, params string[] then)
    {
        return GameRun.Taps(count, "wait 0.5").Concat(then).ToArray();
    }

    static dynamic Player(GameRun game)
    {
        return game.Call("ZPlayerController", "instance");
    }

    static string At(GameRun game)
    {
        dynamic p = Player(game);
        return p.m_playerType + " " + p.transform.position;
    }

    static dynamic Find(GameRun game, string name)
    {
        return game.Call("UnityEngine.GameObject", "Find", name);
    }

    static bool Has(GameRun game, string buff)
    {
        object buffs = game.Call("ZBuffController", "instance");
        return (bool)buffs.GetType().GetMethod("HaveBuff").Invoke(buffs, new[] { Enum.Parse(game.FindType("BuffType"), buff) });
    }

    /// <summary>From the puffer's death in 106, a video respawn: section 6000, then 107 with its gas on.</summary>
    static GameRun AfterThePuffer(string ints = "")
    {
        GameRun game = Run(ints);
        game.Do(Taps(10));
        game.Do("wait 3", "tap Btn_AD", "wait 1");
        game.Do(Taps(3));
        return game;
    }

    [Fact]
    public void ReflectorsStarsDoubleGoldACrateAndAShieldAgainstAWall()
    {
        GameRun game = Run();
        game.Do(Taps(4));
        Assert.Equal("MAIN (2.5, 16.5, 0.0)", At(game)); // the n pad turned the flight right, into a side cannon
        Assert.True(Has(game, "doubleGold"));
        Assert.NotNull(Find(game, "UIEffect_Buffer")); // its HUD icon
        string screen = game.Do(Taps(1)) + game.Screen();
        Assert.Contains("+2", screen);
        Assert.Contains("StarNum: 3", screen);
        Assert.False((bool)Find(game, "Box").GetComponent(game.FindType("UnityEngine.BoxCollider")).enabled);
        game.Do(Taps(1));
        Assert.Equal("MAIN (0.0, 24.0, 0.0)", At(game)); // the z pad sent it back left
        game.Do("tap");
        Assert.True(Has(game, "shield"));
        game.Do("wait 0.5");
        Assert.Equal("MAIN (0.0, 29.0, 0.0)", At(game)); // through the wall
        Assert.False(Has(game, "shield"));
        Assert.False((bool)game.Data.IsEquipShield);
    }

    /// <summary>The new-cannon prop taken into a run keeps a held cannon from blowing up while it lasts.</summary>
    [Fact]
    public void TheNewCannonPropKeepsAHeldCannonFromBlowingUp()
    {
        GameRun game = Run(",\"KeyPropHave_NewCannon\":1,\"KeyPropCheck_NewCannon\":1");
        string screen = game.Do(Taps(2, "wait 10", "screen"));
        Assert.DoesNotContain("UIRespawnUIView", screen);
        Assert.True(Has(game, "NewCannon"));
    }

    /// <summary>The shield prop taken into a run is on from its start until the first wall hit uses it up.</summary>
    [Fact]
    public void TheShieldPropLastsUntilTheFirstWallHit()
    {
        GameRun game = Run(",\"KeyPropHave_Shield\":2,\"KeyPropCheck_Shield\":1");
        game.Do(Taps(6));
        Assert.True(Has(game, "Shield"));
        Assert.Equal(1, game.Call("ModulePrefs", "GetInt", "KeyPropHave_Shield", 9));
        game.Do("tap", "wait 0.5");
        Assert.Equal("MAIN (0.0, 29.0, 0.0)", At(game)); // through the wall
        Assert.False(Has(game, "Shield"));
    }

    [Fact]
    public void ASwitchOpensTheGateForARocketRideAndTurnsBackInTime()
    {
        GameRun game = Run();
        game.Do(Taps(8));
        Assert.Equal("MAIN (0.0, 42.5, 0.0)", At(game)); // through the opening gate, past the rocket's exit
        dynamic trigger = Find(game, "Switch").GetComponent(game.FindType("SwitchTrigger"));
        Assert.Equal("ON", trigger.SwitchState.ToString());
        Assert.True((float)Find(game, "Gate").transform.position.x > 0f); // opening
        game.Do("wait 4");
        game.Do(Taps(1));
        Assert.Equal("OFF", trigger.SwitchState.ToString());
    }

    [Fact]
    public void APufferKillsAndPopsAndTheRunsEndCancelsItsBuffs()
    {
        GameRun game = Run();
        game.Do(Taps(9));
        Assert.True((bool)game.Data.IsDoubleGold);
        Assert.Contains("lbl_RespawnTime", game.Do(Taps(1, "wait 2", "screen")));
        Assert.Equal("DEATH", Player(game).m_playerType.ToString());
        Assert.False((bool)Find(game, "Puffer").transform.GetChild(0).gameObject.activeSelf);
        game.Do("wait 3", "tap Btn_Skip", "wait 4");
        Assert.False((bool)game.Data.IsDoubleGold);
        Assert.False((bool)game.Data.IsDoubleScore);
    }

    [Fact]
    public void GasKillsWhileItIsOn()
    {
        GameRun game = AfterThePuffer();
        game.Do(Taps(1, "wait 1"));
        Assert.Equal("Death_By_PoisonGas", Player(game).m_playerType.ToString());
        Assert.Contains("lbl_RespawnTime", game.Do("wait 2", "screen"));
    }

    [Fact]
    public void PastTheGasASprintSmashesOnToTheLeagueTargetAndThePromotion()
    {
        GameRun game = AfterThePuffer(",\"UnlockGameLadder\":1");
        game.Do("wait 3.3"); // the gas goes off
        Assert.NotNull(Find(game, "BreakWall"));
        game.Do(Taps(1, "tap", "wait 0.5"));
        Assert.True((bool)game.Data.IsSpring);
        Assert.Equal("EMISSION", Player(game).m_playerType.ToString());
        game.Do("wait 3");
        Assert.Equal("MAIN (0.0, 88.9, 0.0)", At(game)); // caught by the section put above
        Assert.False(Has(game, "sprint"));
        Assert.Null(Find(game, "BreakWall")); // smashed on the way
        string arrived = game.Do(Taps(4, "wait 2", "screen"));
        Assert.Contains("lbl_TaskStep: Target reached!", arrived);
        Assert.False((bool)Player(game).enabled); // paused at the target
        game.Do("tap UILadderTaskStep1", "wait 2");
        Assert.True((bool)Player(game).enabled); // the rocket's sprint carries it on
        string promotion = game.Do("wait 9", "tap Btn_Skip", "wait 6", "screen");
        Assert.Contains("Ladder_IP_Icon_Img_2_up: II", promotion);
        Assert.Contains("Ladder_IP_Reward_Star_Num: ×50", promotion);
        int stars = (int)game.Data.StarCount;
        game.Do("tap Ladder_IP_BtnOK", "wait 2", "tap btn_Close", "wait 1");
        Assert.Equal(stars, (int)game.Data.StarCount); // the chest is shown; it is got from its slot
        Assert.Contains("ScoreNumber", game.Do("tap btn_Ladder_IP_BtnClose", "wait 1", "screen"));
        int score = (int)game.Data.AllCount;
        dynamic ladder = game.Restart().Call("ZModuleManager", "GetLadderDataModule");
        Assert.Equal(2, (int)ladder.LadderElement.LadderData.ID);
        Assert.True((bool)ladder.dicLadderResult[1].IsComplate);
        Assert.Equal(score, (int)ladder.dicLadderResult[1].ComplateScore);
    }

    /// <summary>Without a best score the first sections are 1, 6000, 101 (double score), 6000, 101, 102 (line).</summary>
    [Fact]
    public void J75_DoubleScoreAndLinePickupsGiveTheirBuffs()
    {
        GameRun game = new GameRun(prefsJson: "{\"ints\":{\"Chapter_ID_1\":1,\"UnlockGameLadder\":1}}");
        game.Do("wait 1", "tap Btn_InfiniteStart", "wait 1");
        string screen = game.Do(GameRun.Taps(8)) + game.Screen();
        Assert.True(Has(game, "doubleScore"));
        Assert.NotNull(Find(game, "group_doubleScore"));
        Assert.Contains("lbl_Icon_Current_Progress: 29%", screen); // 14.67 of the league's 50
        game.Do(GameRun.Taps(8));
        Assert.True(Has(game, "Line"));
    }

    [Fact]
    public void APropChosenBeforeTheRunSlowsTimeUntilItEnds()
    {
        GameRun game = Run(",\"KeyPropHave_SlowTime\":2,\"KeyPropCheck_SlowTime\":1");
        Assert.True(Has(game, "SlowTime"));
        Assert.Equal(0.3f, (float)game.Call("ZGameController", "speedMultiply"));
        Assert.Equal(1, (int)game.Call("ModulePrefs", "GetInt", "KeyPropHave_SlowTime", 0));
        game.Do(Taps(14));
        Assert.False(Has(game, "SlowTime"));
        Assert.Equal(1f, (float)game.Call("ZGameController", "speedMultiply"));
    }

    [Fact]
    public void APropButtonUsesOneAndIsRefusedWhileItsBuffLasts()
    {
        GameRun game = new GameRun(prefsJson: "{\"ints\":{\"KeyPropHave_SlowTime\":2}}");
        Assert.Contains("lbl_Count: 2", game.Do("wait 1", "screen"));
        Assert.Contains("lbl_Count: 1", game.Do("tap PropItem_SlowTime", "wait 0.5", "screen"));
        Assert.True(Has(game, "SlowTime"));
        Assert.Contains("lbl_Count: 1", game.Do("tap PropItem_SlowTime", "screen"));
    }
}
