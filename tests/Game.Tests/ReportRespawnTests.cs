/*
 * Drives a GameRun through text commands to reach the respawn screen and then the end-of-run
 * report. It checks the rendered screen text, the data module, saved prefs and recorded events.
 * The helpers build on each other in order. Menu seeds the prefs JSON and waits a second. Dead
 * starts an endless run and holds the first cannon until the player dies. Report skips the
 * respawn, and DieAgain plays on after a respawn until the next death.
 */
using System;
using Xunit;

/// <summary>
/// The respawn screen (J27-J30) and the report's buttons and offers (J31-J40), reached by an endless
/// run that dies in its first cannon (held too long), on a save past level 1.
/// </summary>
public class ReportRespawnTests
{
    /// <summary>The main menu on a save with level 1 cleared and extra ints; the wheel is not due unless asked.</summary>
    static GameRun Menu(string ints = "", string wheel = ",\"Turn_LeftNextShow\":99999")
    {
        // The wheel and ints strings are spliced in after the Chapter_ID_1 entry, so each must
        // begin with a comma. Passing an empty wheel leaves Turn_LeftNextShow out of the save
        // entirely.
        GameRun game = new GameRun(prefsJson: "{\"ints\":{\"Chapter_ID_1\":1" + wheel + ints + "},\"strings\":{}}");
        game.Do("wait 1");
        return game;
    }

    /// <summary>An endless run whose player dies in the first cannon: the respawn screen is up.</summary>
    static GameRun Dead(string ints = "", string wheel = ",\"Turn_LeftNextShow\":99999")
    {
        GameRun game = Menu(ints, wheel);
        // After the start tap and a second's wait, the bare tap fires the player. The nine-second
        // wait then holds the next cannon until it explodes, which brings up the respawn screen.
        game.Do("tap Btn_InfiniteStart", "wait 1", "tap", "wait 9");
        return game;
    }

    /// <summary>
    /// Skips the respawn and waits three seconds for the report, the same wait J30 uses before it
    /// finds ScoreUI.
    /// </summary>
    static GameRun Report(string ints = "", string wheel = ",\"Turn_LeftNextShow\":99999")
    {
        GameRun game = Dead(ints, wheel);
        game.Do("tap Btn_Skip", "wait 3");
        return game;
    }

    /// <summary>Respawned, the player dies again in the next cannon.</summary>
    static string DieAgain(GameRun game)
    {
        // Waits out the respawn, fires with a bare tap, then holds the next cannon nine seconds so
        // it explodes. It returns the screen text so callers can check which respawn buttons
        // remain.
        return game.Do("wait 3", "tap", "wait 9", "screen");
    }

    [Fact]
    public void J27_AVideoRespawnsOncePerRunAndPaysNoMenuStars()
    {
        GameRun game = Dead();
        // Read before the video so the later equality shows the video respawn added no stars.
        int stars = (int)game.Data.StarCount;
        Assert.Contains("[Btn_AD]", game.Screen());
        game.Do("tap Btn_AD", "wait 1");
        Assert.DoesNotContain("UIRespawnUIView", game.Screen());
        Assert.Equal(stars, (int)game.Data.StarCount);
        // After one video respawn, the second death offers the diamond button but no longer the
        // video.
        string again = DieAgain(game);
        Assert.Contains("[Btn_Gold]", again);
        Assert.DoesNotContain("[Btn_AD]", again);
    }

    [Fact]
    public void J28_DiamondRespawnsCost5Then10Then15()
    {
        // Thirty diamonds cover the first two prices: 30 - 5 = 25, then 25 - 10 = 15, and the
        // third death then asks 15.
        GameRun game = Dead(",\"Diamond\":30");
        Assert.Contains("lbl_Gold: -5", game.Screen());
        Assert.Contains("DiamondNum: 25", game.Do("tap Btn_Gold", "wait 1", "screen"));
        Assert.Equal(25, (int)game.Data.GetDiamond());
        Assert.Contains("lbl_Gold: -10", DieAgain(game));
        game.Do("tap Btn_Gold", "wait 1");
        Assert.Equal(15, (int)game.Data.GetDiamond());
        Assert.Contains("lbl_Gold: -15", DieAgain(game));
    }

    [Fact]
    public void J28_ASkipRightAfterADiamondRespawnDoesNotEndTheRun()
    {
        GameRun game = Dead(",\"Diamond\":30");
        int games = (int)game.Call("ModulePrefs", "GetInt", "GameTimes", 0);
        // Gold and Skip are tapped with no wait between them. The play view still showing and
        // GameTimes staying unchanged show the skip did not end the run.
        Assert.Contains("UIPlayUIView", game.Do("tap Btn_Gold", "tap Btn_Skip", "wait 2", "screen"));
        Assert.Equal(games, game.Call("ModulePrefs", "GetInt", "GameTimes", 0));
    }

    [Fact]
    public void J28_TooFewDiamondsShowNotGoldAndTheScreenStays()
    {
        // Four diamonds are one short of the first price of 5, so the tap is refused and the
        // balance stays at 4.
        GameRun game = Dead(",\"Diamond\":4");
        string screen = game.Do("tap Btn_Gold", "screen");
        Assert.Contains("lbl_NotGold: Not enough diamonds", screen);
        Assert.Contains("[Btn_Skip]", screen);
        Assert.Equal(4, (int)game.Data.GetDiamond());
    }

    [Fact]
    public void J29_ARoleWithTheRespawnSkillRespawnsFreeOncePerRun()
    {
        // Unlocks role 2, selects it and sets its star attribute to 2. With this save the respawn
        // screen shows Btn_Skill in place of Btn_AD.
        GameRun game = Dead(",\"Prefs_RoleUnlocked_2\":1,\"RoleSelectedID\":2,\"Prefs_RoleAttr_Star_2\":2");
        string screen = game.Screen();
        Assert.Contains("[Btn_Skill]", screen);
        Assert.DoesNotContain("[Btn_AD]", screen);
        game.Do("tap Btn_Skill", "wait 1");
        Assert.DoesNotContain("UIRespawnUIView", game.Screen());
        // Once the free respawn is spent, the next death offers the video instead.
        string again = DieAgain(game);
        Assert.DoesNotContain("[Btn_Skill]", again);
        Assert.Contains("[Btn_AD]", again);
    }

    [Fact]
    public void J30_GivingUpOrLettingTheCountdownEndShowsTheReport()
    {
        GameRun game = Dead();
        Assert.Contains("ScoreUI", game.Do("tap Btn_Skip", "wait 3", "screen"));
        game = Dead();
        // Dead already held the cannon nine seconds; eight more seconds with no tap let the
        // respawn countdown run out by itself.
        string screen = game.Do("wait 8", "screen");
        Assert.DoesNotContain("UIRespawnUIView", screen);
        Assert.Contains("[Restart]", screen);
    }

    [Fact]
    public void J32_RestartAfterAnEndlessRunGoesBackToTheMenu()
    {
        GameRun game = Report();
        Assert.Contains("newbest: New best!", game.Screen());
        string screen = game.Do("tap Restart", "wait 2", "screen");
        Assert.DoesNotContain("ScoreUI", screen);
        Assert.Contains("[Btn_InfiniteStart]", screen);
    }

    [Fact]
    public void J34_TheVideoBonusPays200StarsOr5Diamonds()
    {
        GameRun game = Report();
        int stars = (int)game.Data.StarCount;
        string screen = game.Screen();
        Assert.Contains("[Btn_RewarGold]", screen);
        // The bonus pays either diamonds or stars, so the label is read before tapping. A label of
        // +5 means 5 diamonds and no stars; anything else means 200 stars and no diamonds.
        bool diamonds = screen.Contains("lbl_RewarGold: +5");
        game.Do("tap Btn_RewarGold", "wait 1");
        Assert.Equal(diamonds ? 5 : 0, (int)game.Data.GetDiamond());
        Assert.Equal(diamonds ? stars : stars + 200, (int)game.Data.StarCount);
    }

    [Fact]
    public void J35_AnAdBoardIsBoughtOnlyWhenTheStorePays()
    {
        GameRun game = Report();
        string screen = game.Do("tap Btn_RewarGold", "screen");
        // FindIndex gives -1 when none of slots 1-7 shows an empty board button, making slot 0,
        // which fails the next assert. Otherwise index i-1 maps back to slot i, so index 2 gives
        // slot 3.
        int slot = Array.FindIndex(new[] { 1, 2, 3, 4, 5, 6, 7 }, i => screen.Contains("[group_Empty_" + i + "_Btn_1]")) + 1;
        Assert.Contains("group_Empty_" + slot + "_Btn_1_Price: $", screen);
        dynamic shop = game.Call("ZModuleManager", "GetShopDataModule");
        // This first tap comes before the store is told to answer paid, so the board must still
        // show. Only the second, paid tap removes it and records Score_AD.
        game.Do("tap group_Empty_" + slot + "_Btn_1");
        Assert.True((bool)shop.IsShowADBoard(slot));
        game.Call("AppStore", "AnswerPaidForTests", true);
        game.Do("tap group_Empty_" + slot + "_Btn_1");
        Assert.False((bool)shop.IsShowADBoard(slot));
        Assert.Contains("Event(Score_AD)", game.Recorded);
    }

    [Fact]
    public void J36_TheWheelOfferOpensTheWheel()
    {
        // Turn_ShowP of 100 plus an empty wheel argument, which drops Turn_LeftNextShow from the
        // save, make the wheel offer appear on the report.
        GameRun game = Report(",\"Turn_ShowP\":100", "");
        Assert.Contains("[group_Turntable_Btn]", game.Screen());
        game.Do("tap group_Turntable_Btn", "wait 1");
        // The open generic ZEntity type is closed over ZViewSystemManager by reflection, and its
        // static GetEntity is invoked with no arguments. This yields the object whose IsOpened
        // reports the wheel view.
        dynamic views = game.FindType("ZEntity`1").MakeGenericType(game.FindType("ZViewSystemManager")).GetMethod("GetEntity").Invoke(null, null);
        Assert.True((bool)views.IsOpened("m_TurntableViewModule"));
    }

    [Fact]
    public void J37_TheTimedStarGiftPaysThenWaits()
    {
        GameRun game = Report(",\"BoardCount\":2");
        int stars = (int)game.Data.StarCount;
        game.Do("tap Package", "wait 2");
        // The gift pays 20 stars.
        Assert.Equal(stars + 20, (int)game.Data.StarCount);
        Assert.Contains("AddStarLabel: +20", game.Screen());
        game.Do("tap btn_Home", "wait 2", "tap Btn_InfiniteStart", "wait 1", "tap", "wait 9", "tap Btn_Skip", "wait 3");
        // After a second run back to the report, the gift shows a countdown instead of paying
        // again.
        Assert.Contains("UnPackageLabel: 00:29:5", game.Screen());
    }

    [Fact]
    public void J38_UnlockLeavesForTheMenuWhenARoleIsAffordable()
    {
        // Fifty stars with chapters 2-4 cleared is the save under which Unlock leaves the report
        // for the menu.
        GameRun game = Report(",\"BoardCount\":2,\"StarCount\":50,\"Chapter_ID_2\":1,\"Chapter_ID_3\":1,\"Chapter_ID_4\":1");
        game.Do("tap Unlock", "wait 1");
        Assert.DoesNotContain("ScoreUI", game.Screen());
        Assert.Contains("[Btn_InfiniteStart]", game.Screen());
    }

    [Fact]
    public void J39_AShareKeepsItsDiamondOfferedWhileTheRewardIsNotTaken()
    {
        GameRun game = Report();
        game.Do("tap ShareButton", "wait 1");
        Assert.Contains("Event(Share_End)", game.Recorded);
        // Unity's GameObject.Find returns only active objects, so a non-null result shows the
        // share-diamond group is still up.
        Assert.NotNull(game.Call("UnityEngine.GameObject", "Find", "group_ShareDiamond"));
    }

    [Fact]
    public void J40_GamesPlayedUnlockATabThenTheLeague()
    {
        GameRun game = Report(",\"GameTimes\":1");
        Assert.Contains("group_FunctionUnlock_Text: Roles unlocked!", game.Screen());
        game.Do("tap FunctionUnlockBtn", "wait 2");
        // The RoleView value is parsed from the nested ViewState enum, found by name because the
        // test cannot reference that type directly.
        Assert.True((bool)game.Call("GameDataModule", "IsUnlockMainBtn", Enum.Parse(game.FindType("GameStartViewModule+ViewState"), "RoleView")));
        // This save already has all three tabs unlocked, five games played and a best of 30, and
        // its report goes on to unlock the league.
        game = Report(",\"GameTimes\":5,\"MaxScore\":30,\"UnlockMainBtn_RoleView\":1,\"UnlockMainBtn_StoreView\":1,\"UnlockMainBtn_ThemeView\":1");
        Assert.True((bool)game.Call("GameDataModule", "IsUnlockGameLadder"));
    }
}
