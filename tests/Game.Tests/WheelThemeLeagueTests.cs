/*
 * Each test starts the game from a prefs JSON in which level 1 is cleared and the main-menu
 * buttons are unlocked, then drives it with text commands (tap, wait, drag, quit). It checks the
 * screen text, the saved prefs file, or values read from live game objects through dynamic calls.
 * The wheel tests cover its price, the daily count and the day reset, where the day reset quits
 * one run and starts a second on the same prefs file after editing it.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// The wheel (J14, J63-J66), the themes (J67-J70), the league screen (J45-J47), the tutorial and the
/// Facebook ranking, on a save that has cleared level 1 so that the main menu stays open.
/// </summary>
public class WheelThemeLeagueTests
{
    /// <summary>
    /// Splices ints straight after the last built-in entry, so it must be empty or begin with a
    /// comma. Turn_Day is set to today in yyyyMMdd form so that a Turn_Times value passed in counts
    /// for the current day, as the day-reset test shows.
    /// </summary>
    static GameRun Menu(string ints)
    {
        GameRun game = new GameRun(prefsJson: "{ \"ints\": { \"Chapter_ID_1\": 1, \"Turn_AlreadyShow\": 1, \"Turn_Day\": " +
            DateTime.Now.ToString("yyyyMMdd") + ", \"UnlockMainBtn_ThemeView\": 1, \"UnlockMainBtn_OptionsView\": 1" + ints +
            " }, \"floats\": {}, \"strings\": {} }");
        game.Do("wait 1");
        return game;
    }

    /// <summary>
    /// Reads the count from the game's data rather than from the screen, so it still holds when no
    /// label shows diamonds.
    /// </summary>
    static int Diamonds(GameRun game)
    {
        return game.Data.GetDiamond();
    }

    [Fact]
    public void J63_ADiamondSpinCostsFiveGivesItsPrizeAndTheNextCostsTen()
    {
        // Five diamonds is exactly one spin's price, so after the spin the price label shows 10
        // and the day's remaining spins drop from 20 to 19.
        GameRun game = Menu(", \"Diamond\": 5");
        game.Do("tap group_Main_Turntable");
        Assert.Contains("starSpriteLabel_Price: 5", game.Screen());
        game.Do("tap btn_Diamon", "wait 12");
        string screen = game.Screen();
        Assert.Contains("== UITurntableTipsView", screen);
        Assert.Contains("starSpriteLabel_Price: 10", screen);
        Assert.Contains("Turntable_TimesRemain_2: 19", screen);
        game.Do("tap background");
        Assert.DoesNotContain("UITurntableTipsView", game.Screen());
    }

    [Fact]
    public void J63_TooFewDiamondsShowText1040AndDoNotSpin()
    {
        // Four is one below the price; the count must stay 4, showing nothing was charged.
        GameRun game = Menu(", \"Diamond\": 4");
        game.Do("tap group_Main_Turntable", "tap btn_Diamon");
        Assert.Contains("PromptText: Not enough diamonds.", game.Screen());
        Assert.Equal(4, Diamonds(game));
    }

    [Fact]
    public void J63_AfterTwentySpinsADayTheDiamondButtonTakesNoTap()
    {
        // With 500 diamonds the price can't be the reason for the refusal, so only the 20 spins
        // already used can block the tap.
        GameRun game = Menu(", \"Diamond\": 500, \"Turn_Times\": 20");
        Assert.Contains("btn_Diamon does not take a tap", game.Do("tap group_Main_Turntable", "tap btn_Diamon"));
    }

    [Fact]
    public void J63_TheSpinsOfTheDayAreCountedAndANewDayResetsThem()
    {
        GameRun game = Menu(", \"Turn_Times\": 2");
        // Two spins used out of 20 show as 18/20.
        Assert.Contains("group_Main_Turntable_Remain: 18/20", game.Screen());

        game.Do("quit");
        JsonNode prefs = JsonNode.Parse(File.ReadAllText(game.PrefsPath));
        // A past day in the same yyyyMMdd form; the second run reads it and resets the count to
        // 20/20.
        prefs["ints"]["Turn_Day"] = 20000101;
        game = new GameRun(game.PrefsPath, prefs.ToJsonString());
        Assert.Contains("group_Main_Turntable_Remain: 20/20", game.Do("wait 1", "screen"));
    }

    [Fact]
    public void J64_J65_AVideoSpinCostsNothingAndCloseLeavesTheWheel()
    {
        GameRun game = Menu("");
        game.Do("tap group_Main_Turntable", "tap btn_Video", "wait 12");
        Assert.Contains("== UITurntableTipsView", game.Screen());
        game.Do("tap background", "tap btn_Close");
        Assert.DoesNotContain("UITurntableUIView", game.Screen());
        // The video spin leaves the day's count at 20/20.
        Assert.Contains("group_Main_Turntable_Remain: 20/20", game.Screen());
    }

    [Fact]
    public void J67_J70_DraggingUpBringsTheNextThemeWhichDiamondsUnlock()
    {
        // 300 is exactly the theme's price: it falls to 0 here, and 299 fails in the next test.
        GameRun game = Menu(", \"Diamond\": 300");
        game.Do("tap btn_Theme", "wait 1");
        game.Do("drag up", "wait 0.5");
        // Finds the background object by name and checks that its sprite has an atlas and that it
        // has one child.
        dynamic background = game.Call("UnityEngine.GameObject", "Find", "WindowBackground3(Clone)");
        Assert.NotNull(background.GetComponent(game.FindType("UISprite")).atlas);
        Assert.Equal(1, (int)background.transform.childCount);
        game.Do("tap unlockBtn");
        Assert.Equal(0, Diamonds(game));
        Assert.DoesNotContain("[unlockBtn]", game.Screen());
        Assert.Contains("[selectBtn]", game.Screen());
    }

    [Fact]
    public void J70_TooFewDiamondsShowText1040AndKeepTheThemeLocked()
    {
        GameRun game = Menu(", \"Diamond\": 299");
        game.Do("tap btn_Theme", "wait 1");
        game.Do("drag up", "wait 0.5");
        game.Do("tap unlockBtn");
        Assert.Contains("PromptText: Not enough diamonds.", game.Screen());
        Assert.Contains("[unlockBtn]", game.Screen());
        Assert.Equal(299, Diamonds(game));
    }

    [Fact]
    public void J68_UsingAThemeMakesItCurrentAndBuildsItsMapSections()
    {
        // The theme is already unlocked, so selectBtn shows without paying.
        GameRun game = Menu(", \"Theme_Unlock_1\": 1");
        game.Do("tap btn_Theme", "wait 1");
        game.Do("drag up", "wait 0.5");
        game.Do("tap selectBtn", "wait 1");
        dynamic data = game.Data;
        Assert.Equal("Point1", data.ThemeDM.curThemeType.ToString());
        dynamic maps = ((dynamic)game.Call("ZSceneController", "instance")).m_maps;
        Assert.StartsWith("1_map", (string)maps[0].name);
        string themes = game.Do("tap btn_Theme", "wait 1", "screen");
        // The screen lists each name with its buttons on the next indented line; after the switch
        // Classic offers selectBtn again while Night does not.
        Assert.Contains("nameLabel: Classic\n  [selectBtn]", themes);
        Assert.DoesNotContain("nameLabel: Night\n  [selectBtn]", themes);
    }

    [Fact]
    public void J69_AVideoLendsALockedThemeForOneRun()
    {
        GameRun game = Menu("");
        game.Do("tap btn_Theme", "wait 1");
        game.Do("drag up", "wait 0.5");
        game.Do("tap tryOneBtn", "wait 3");
        dynamic data = game.Data;
        Assert.Equal("Point1", data.ThemeDM.curThemeType.ToString());
        // A borrowed theme gets one try, not an unlock.
        Assert.Equal(1, (int)data.ThemeDM.GetCurThemeData().tryTimes);
    }

    [Fact]
    public void J45_J46_J47_AWaitingSeasonResultOpensTheLeagueItsChestOpensAndCloseLeaves()
    {
        // A pending reward ID in prefs makes the league screen open at start.
        GameRun game = Menu(", \"UnlockGameLadder\": 1, \"Prefs_Ladder_ID\": 2, \"Prefs_Ladder_ShowRewardID\": 1, \"Prefs_Ladder_ShowRewardType\": 0");
        string screen = game.Screen();
        Assert.Contains("Rank_Title_Text: Silver League", screen);
        Assert.Contains("RankUI_Bar_Title: Promotion zone", screen);
        Assert.Contains("Rank_Window_StarNum: ×50", screen);
        game.Do("tap Rank_BtnReceive", "wait 1");
        Assert.Contains("== UIOpenBoxView", game.Screen());
        // Taking the reward resets the pending ID to -1, so the screen won't reopen for it.
        Assert.Equal(-1, (int)((dynamic)game.Call("ZModuleManager", "GetLadderDataModule")).ShowRewardID);
        game.Do("tap btn_Close", "wait 1", "tap Rank_Btn_Close", "wait 1");
        Assert.DoesNotContain("UILadderUIView", game.Screen());
        Assert.Contains("[Btn_InfiniteStart]", game.Screen());
    }

    [Fact]
    public void TheOptionsPageOffersFacebookLoginAndACancelledLoginKeepsTheOffer()
    {
        GameRun game = Menu("");
        Assert.Contains("[btn_FBLogin]", game.Do("tap btn_Options", "wait 1", "screen"));
        // The second check holds only if the login is cancelled, leaving the button offered.
        Assert.Contains("[btn_FBLogin]", game.Do("tap btn_FBLogin", "wait 1", "screen"));
    }
}
