/*
 * Tests for the level map, the prop slots shown before a level, and level runs, each on a fresh
 * GameRun booted from a PlayerPrefs JSON save. A test drives the game only through player commands
 * such as tap, wait and screen, then checks the printed screen text. It also reads the game's own
 * state through GameRun.Call, FindType and dynamic members: ModulePrefs values, data modules,
 * GameObject.Find and static fields. Each GameRun loads the game into a load context of its own,
 * so a static field set in one test cannot leak into another.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The level map, the props picked before a level, every level's run and its ending (issue 11).
/// </summary>
public class LevelTests
{
    /// <summary>
    /// string.Format fills in the level number, so level 3 gives "lvl_1_3/UIPool_lvlItem/btn", the
    /// path tapped to open that level's node.
    /// </summary>
    const string Node = "lvl_1_{0}/UIPool_lvlItem/btn";

    /// <summary>The main menu on a save with level 1 cleared and level 2 next, the tutorials of props 1-3 done.</summary>
    static GameRun Map(string ints = "", string strings = "")
    {
        // Both arguments are spliced straight into the JSON text. ints must begin with a comma,
        // and it lands after Tutorials, so a key given there appears a second time in the same
        // object. strings goes inside the strings object.
        GameRun game = new GameRun(prefsJson: "{ \"ints\": { \"Chapter_ID_1\": 1, \"curLvl_Index\": 2" + Tutorials + ints +
            " }, \"floats\": {}, \"strings\": { " + strings + " } }");
        // One second of game time lets the boot reach the menu before a test sends its first
        // command.
        game.Do("wait 1");
        return game;
    }

    /// <summary>
    /// Marks the tutorials of the three props as done, so the prop slots open without the tutorial
    /// overlay; the tutorial test turns one back on through ints.
    /// </summary>
    const string Tutorials = ", \"Prefs_PropTutorial_NewCannon\": 1, \"Prefs_PropTutorial_BuffLine\": 1, \"Prefs_PropTutorial_SlowTime\": 1";

    [Fact]
    public void J20_TheNextLevelStartsThroughThePropsViewALockedOneShowsText1011()
    {
        GameRun game = Map();
        // Node 3 lies beyond curLvl_Index 2, so tapping it gives the locked prompt instead of the
        // props view; node 2 opens the view, and btn_Start then enters the level.
        Assert.Contains("PromptText: Locked", game.Do("tap " + string.Format(Node, 3), "screen"));
        Assert.Contains("lbl_LevelName: Level 2", game.Do("tap " + string.Format(Node, 2), "screen"));
        Assert.Contains("lblCrownTime", game.Do("tap btn_Start", "wait 1", "screen"));
        Assert.Contains("lbl_LevelName: Level 2", game.Screen());
    }

    [Fact]
    public void J73_J31_Level1IsFinishedWithItsScoreKeptAndNextPlaysLevel2()
    {
        GameRun game = new GameRun();
        Assert.Contains("lbl_LevelName: Level 1", game.Screen());
        // Taps(7) is seven tap/"wait 1" pairs. Joining the command output with the next screen
        // lets one Contains search both.
        Assert.Contains("lbl_Icon_Current_Progress_LevelInfo: 55%", game.Do(GameRun.Taps(7)) + game.Screen());
        // Five more launches, twelve in all, bring a fresh save's level 1 to its end; J21 relies
        // on the same count.
        game.Do(GameRun.Taps(5));
        string report = game.Do("wait 3", "screen");
        Assert.Contains("[btn_Next]", report);
        Assert.Contains("lbl_ProssText_Pross: 100%", report);
        Assert.DoesNotContain("[Restart]", report);
        Assert.True(((dynamic)game.Call("ZModuleManager", "GetLevelDataModule")).IsClearFirstLevel());
        // The "" default comes back when the key is absent, so only a stored "1|0" fails this
        // check.
        Assert.NotEqual("1|0", game.Call("ModulePrefs", "GetString", "Chapter_ID_1_Data", ""));
        // Counts exceptions the game's code threw during the whole run, not only during this
        // test's last commands.
        Assert.Equal(0, game.Errors);
        string next = game.Do("tap btn_Next", "wait 2", "screen");
        Assert.Contains("lbl_LevelName: Level 2", next);
        Assert.Contains("lblCrownTime: 30", next);
        Assert.DoesNotContain("ScoreUI", next);
        Assert.Equal(2, (int)((dynamic)game.Call("ZModuleManager", "GetLevelDataModule")).curLvl_Index);
    }

    [Fact]
    public void J21_TheMapLightsThePathToTheNewLevelWhileLevelTapsWait()
    {
        GameRun game = new GameRun();
        game.Do(GameRun.Taps(12));
        Assert.Contains("UIColliderUIView", game.Do("wait 3", "tap btn_Home", "wait 0.5", "screen"));
        // Tapped right after the return home, the node opens no props view; three seconds later
        // the same tap does.
        Assert.DoesNotContain("UICustomspassUIView", game.Do("tap " + string.Format(Node, 2), "screen"));
        Assert.Contains("UICustomspassUIView", game.Do("wait 3", "tap " + string.Format(Node, 2), "screen"));
    }

    [Fact]
    public void J22_APathLampShowsItsChestsRewardsALevelWithoutOneIgnoresTheTap()
    {
        GameRun game = Map();
        // One lamp shows a chest reward; the other has none, so its tap opens no UILevelBoxUIView.
        Assert.Contains("Label_Count1: x20", game.Do("tap bg_lu_an_3_2", "screen"));
        Assert.DoesNotContain("UILevelBoxUIView", game.Do("tap bg_lu_an_1_2", "screen"));
    }

    [Fact]
    public void J24_J76_OwnedPropsPickedBeforeTheLevelAreUsedUpInTheRunAndTheBarShowsTheStockLeft()
    {
        // Chapters 2 and 3 cleared make level 4 reachable, and one of each of the two props is
        // owned, so picking them costs no stars.
        GameRun game = Map(", \"Chapter_ID_2\": 1, \"Chapter_ID_3\": 1, \"curLvl_Index\": 4, \"KeyPropHave_NewCannon\": 1, \"KeyPropHave_SlowTime\": 1");
        game.Do("tap " + string.Format(Node, 4), "tap Item_NewCannon/Sprite_Icon");
        Assert.Contains("lbl_ItemName: New cannon", game.Screen());
        game.Do("tap Item_SlowTime/Sprite_Icon", "tap btn_Start", "wait 2");
        // The fallback 9 tells a key that was never written apart from a stock spent to 0.
        Assert.Equal(0, game.Call("ModulePrefs", "GetInt", "KeyPropHave_NewCannon", 9));
        Assert.Contains("[PropItem_SlowTime]\n  lbl_Count: 0", game.Do(GameRun.Taps(2)) + game.Screen());
        Assert.NotNull(game.Call("UnityEngine.GameObject", "Find", "Effect_dizuo")); // the safe pad on the cannon
        Assert.Equal(0, game.Errors);
    }

    [Fact]
    public void J24_APropUsedUpInALevelShowsItsPriceWithoutTheOldCountWhenTheSlotsOpenAgain()
    {
        GameRun game = Map(", \"Chapter_ID_2\": 1, \"Chapter_ID_3\": 1, \"curLvl_Index\": 4, \"KeyPropHave_NewCannon\": 1");
        game.Do("tap " + string.Format(Node, 4), "tap Item_NewCannon/Sprite_Icon", "tap btn_Start", "wait 2");
        // Four launches twelve seconds apart, then Btn_Skip gives up the run before the slots are
        // reopened.
        game.Do(GameRun.Taps(4, "wait 12"));
        string slots = game.Do("tap Btn_Skip", "wait 3", "tap btn_Home", "wait 2", "tap " + string.Format(Node, 4), "wait 1", "screen");
        // The price of 30 is the same one J25 sees taken from 100 stars.
        Assert.Contains("[btn_Close]\n  [Sprite_Icon]\n  costNum: 30", slots); // the first slot, the new cannon
        Assert.Equal(0, game.Errors);
    }

    [Fact]
    public void J25_APropIsBoughtWithStarsClosingGivesThemBack()
    {
        GameRun game = Map(", \"StarCount\": 100");
        game.Do("tap " + string.Format(Node, 2), "tap Item_NewCannon/Sprite_Icon");
        // Picking the new cannon with stars takes 30 of the 100 at once; btn_Close then gives them
        // back.
        Assert.Equal(70, (int)game.Data.StarCount);
        game.Do("tap btn_Close");
        Assert.Equal(100, (int)game.Data.StarCount);
    }

    [Fact]
    public void J25_TooFewStarsOfferAVideoThatCoversTheShortfall()
    {
        GameRun game = Map(", \"StarCount\": 5");
        string offer = game.Do("tap " + string.Format(Node, 2), "tap Item_NewCannon/Sprite_Icon", "screen");
        // 5 stars are fewer than the price of 30, so the slot offers a video instead.
        Assert.Contains("lbl_Text: Watch a video to get 1 free.", offer);
        game.Do("tap btn_Video", "tap btn_Start", "wait 2");
        // The prop granted by the video was used up entering the level, so the stock reads 0, not
        // the fallback 9.
        Assert.Equal(0, game.Call("ModulePrefs", "GetInt", "KeyPropHave_NewCannon", 9));
    }

    [Fact]
    public void J26_WithoutStarPayingAnEmptySlotLeadsToThePropShop()
    {
        GameRun game = Map(", \"StarCount\": 40");
        // Sets the static field in this GameRun's own copy of the game, which sends an empty slot
        // to the shop instead of charging stars.
        game.FindType("CustomspassViewModule").GetField("isCostStarUseTools").SetValue(null, false);
        game.Do("tap " + string.Format(Node, 2), "tap Item_NewCannon/Sprite_Icon");
        Assert.Contains("Label_Count: x1", game.Do("tap btn_Buy", "screen"));
        // 40 stars are still too few for btn_BuyShop, which refuses with a prompt.
        Assert.Contains("PromptText: Not enough stars.", game.Do("tap btn_BuyShop", "screen"));
        Assert.Contains("Label_Count: x1", game.Do("tap btn_Close", "screen"));
    }

    /// <summary>Level 4, where slow time becomes usable, entered for the first time teaches the prop.</summary>
    [Fact]
    public void ThePropTutorialPointsAtTheSlotThenHoldsTheLevelUntilTheButtonIsUsedAndShowsOnce()
    {
        // The later SlowTime key sets the tutorial back to not done for this save.
        GameRun game = Map(", \"Chapter_ID_2\": 1, \"Chapter_ID_3\": 1, \"Prefs_PropTutorial_SlowTime\": 0");
        string slot = game.Do("tap " + string.Format(Node, 4), "screen");
        // Replace turns " / " into a newline and two spaces, the indent the screen dump gives each
        // label under a node.
        Assert.Contains("TutorialUI_lblTitle: Slow time / TutorialUI_lblText: Pick this prop to take it into the level.".Replace(" / ", "\n  "), slot);
        Assert.Contains("Label_Count: x1", slot); // given for the tutorial
        Assert.Equal(13, (int)Find(game, "Item_SlowTime").layer); // lifted above the mask
        Assert.NotNull(Find(game, "TutorialUI_picArrow"));
        game.Do("tap Item_SlowTime/Sprite_Icon");
        Assert.DoesNotContain("UITutorialUIView", game.Screen());
        // After btn_Start the level is held: the tap launches nothing and instead brings up the
        // tutorial's second step on the prop button.
        Assert.Contains("TutorialUI_lblText: Tap the prop to use it now.", game.Do("tap btn_Start", "wait 2", "tap", "wait 1", "screen"));
        Assert.Equal(13, (int)Find(game, "SlowTime").layer);
        Assert.Contains("Progress_LevelInfo: 0%", game.Screen()); // held: the tap launched nothing
        string used = game.Do("tap PropItem_SlowTime", "wait 1", "screen");
        Assert.DoesNotContain("UITutorialUIView", used);
        Assert.Contains("[PropItem_SlowTime]\n  lbl_Count: 0", used);
        // Using slow time sets the game's speed multiplier to 0.3 for the run; ObstacleTests sees
        // the same value from a prop picked before a run.
        Assert.Equal(0.3f, (float)game.Call("ZGameController", "speedMultiply"));
        // Restart quits, which saves PlayerPrefs, and boots again from the same file, so the
        // second visit shows that the tutorial was stored as done.
        game = game.Restart();
        game.Do("wait 1", "tap " + string.Format(Node, 4));
        Assert.DoesNotContain("UITutorialUIView", game.Screen());
    }

    static dynamic Find(GameRun game, string name)
    {
        return game.Call("UnityEngine.GameObject", "Find", name);
    }

    [Fact]
    public void J82_ACrownIsLostWhenItsTimeRunsOut()
    {
        GameRun game = new GameRun();
        // After one launch and three seconds, the first crown's timer reads 26; picFailIcon does
        // not exist until a crown is lost.
        Assert.Contains("lblCrownTime: 26", game.Do("tap", "wait 3", "screen"));
        Assert.Null(game.Call("UnityEngine.GameObject", "Find", "picFailIcon"));
        // Seven launches five seconds apart let a crown's time run out; the icon is then found
        // under CrownItem1, and two crowns remain.
        Assert.Contains("lblCrownTime: 35", game.Do(GameRun.Taps(7, "wait 5")) + game.Screen());
        dynamic crowns = ((dynamic)game.Call("UnityEngine.GameObject", "Find", "CrownView")).GetComponent(game.FindType("CrownView"));
        Assert.Equal(2, (int)crowns.GetCrownCount());
        Assert.Equal("CrownItem1", (string)((dynamic)game.Call("UnityEngine.GameObject", "Find", "picFailIcon")).transform.parent.name);
        // A respawn keeps the lost crown lost and the countdown going.
        Assert.Contains("lblCrownTime: 31", game.Do("wait 4", "screen"));
        Assert.Contains("lblCrownTime: 28", game.Do("tap Btn_AD", "wait 3", "screen"));
        Assert.Equal(2, (int)crowns.GetCrownCount());
    }

    [Fact]
    public void ARespawnInsideALevelContinuesItToTheEnd()
    {
        GameRun game = new GameRun();
        // Six launches, then twelve idle seconds, leave the player dead, with Btn_AD offering a
        // respawn.
        game.Do(GameRun.Taps(6));
        string dead = game.Do("wait 12", "screen");
        Assert.Contains("[Btn_AD]", dead);
        Assert.Matches("lblCrownTime: [1-9]", game.Do("tap Btn_AD", "wait 3", "screen"));
        // Progress compares the number before and after one launch from the respawn point, so a
        // restarted level would fail here.
        Assert.True(Progress(game.Do("tap", "wait 1", "screen")) > Progress(dead));
        Assert.Contains("lbl_ProssText_Pross: 100%", game.Do(GameRun.Taps(7)) + game.Do("wait 3", "screen"));
    }

    static int Progress(string screen)
    {
        // The pattern also matches inside lbl_Icon_Current_Progress_LevelInfo, and Regex.Match
        // takes the first hit. A screen with no such line gives an empty group, so int.Parse
        // throws.
        return int.Parse(Regex.Match(screen, "Progress_LevelInfo: (\\d+)%").Groups[1].Value);
    }
}
