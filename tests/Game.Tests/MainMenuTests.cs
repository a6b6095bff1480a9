/*
 * Tests for the main menu, each on a fresh GameRun whose save has level 1 cleared and chests in
 * the chest column. Tests tap menu buttons by name, then check the printed screen, the game's data
 * module, or values read by reflection. These include the current view state, playing
 * AudioSources, and scheduled reminders. Restart and the PlayerPrefs file show what persists
 * across a quit, such as a chest countdown and a spent theme trial.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// The main menu (jobs J01-J19) on a save that has cleared level 1, so the menu stays open.
/// </summary>
public class MainMenuTests
{
    /// <summary>A game on a save with level 1 cleared, the chest column unlocked and chests in its slots.</summary>
    static GameRun Menu(string ints = "", string boxes = "1,1,0,0;2,1,0,0", string settle = "wait 1")
    {
        // ints is spliced into the ints object and must start with a comma. boxes becomes the
        // Box_ColumnData string: entries separated by ';', each four comma-separated numbers.
        GameRun game = new GameRun(prefsJson: "{ \"ints\": { \"Chapter_ID_1\": 1, \"UnlockBoxColumn\": 1" + ints +
            " }, \"floats\": {}, \"strings\": { \"Box_ColumnData\": \"" + boxes + "\" } }");
        // J01 and J02 pass "" so their first tap comes before any game time passes.
        game.Do(settle);
        return game;
    }

    [Fact]
    public void J01_InfiniteStartAsTheFirstTapLeavesTheMenuForARun()
    {
        GameRun game = Menu(settle: "");
        game.Do("tap Btn_InfiniteStart", "wait 1");
        Assert.Contains("== UIPlayUIView(Clone)", game.Screen());
        Assert.Equal(0, game.Errors);
    }

    [Fact]
    public void J02_TheSceneTapStartsARunAfterTheFirstSecondOnDayOneAndSpendsTheThemeTrial()
    {
        GameRun game = Menu(", \"Theme_Cur\": 1, \"Theme_TryTimes_1\": 1", settle: "");
        // The first HAND tap, at the very start of day one, leaves the menu open with the next-day
        // countdown showing; a tap after one second starts the run.
        game.Do("tap HAND", "wait 1");
        Assert.Contains("[Btn_InfiniteStart]", game.Screen());
        Assert.Matches("NextDayLabel: \\d\\d:", game.Screen());
        game.Do("tap HAND", "wait 1");
        Assert.Contains("== UIPlayUIView(Clone)", game.Screen());
        // Restart's quit saves PlayerPrefs; the check expects the file's exact "key": value
        // spacing.
        Assert.Contains("\"Theme_TryTimes_1\": 0", File.ReadAllText(game.Restart().PrefsPath));
    }

    [Fact]
    public void J03_EachUnlockedTabShowsItsPageAndMainBringsTheMainPageBackALockedOneTakesNoTap()
    {
        GameRun game = Menu(", \"UnlockMainBtn_ThemeView\": 1, \"UnlockMainBtn_RoleView\": 1");
        foreach (string tab in new[] { "Role", "Theme" })
        {
            game.Do("tap btn_" + tab, "wait 1");
            // curViewState is an enum of the game's, so ToString gives its member name for
            // comparison.
            Assert.Equal(tab + "View", game.Data.curViewState.ToString());
            Assert.DoesNotContain("[Btn_InfiniteStart]", game.Screen());
            game.Do("tap btn_Main", "wait 1");
            Assert.Equal("MainView", game.Data.curViewState.ToString());
            Assert.Contains("[Btn_InfiniteStart]", game.Screen());
        }
        // The store tab is not unlocked in this save, so the tap is refused with that message.
        Assert.Contains("btn_Store does not take a tap", game.Do("tap btn_Store"));
    }

    [Fact]
    public void J04_DiamondsOpenTheStorePageOnceItIsUnlocked()
    {
        GameRun game = Menu();
        game.Do("tap Diamond", "wait 1");
        Assert.Equal("MainView", game.Data.curViewState.ToString());
        // A second Menu boots a separate game whose save unlocks the store; the first game is left
        // as it was.
        game = Menu(", \"UnlockMainBtn_StoreView\": 1");
        game.Do("tap DiamondAdd", "wait 1");
        Assert.Equal("StoreView", game.Data.curViewState.ToString());
        Assert.Contains("[btn_Diamond]", game.Screen());
    }

    [Fact]
    public void J05_SettingsSwitchSoundAndLanguage()
    {
        GameRun game = Menu();
        game.Do("tap Opition", "tap btn_Sound", "tap btn_Language");
        string screen = game.Screen();
        Assert.Contains("lbl_Sound: OFF", screen);
        Assert.Contains("HANDLabel: 点击开始", screen);
        // The setting is read from the ZAudioManager instance by reflection, since its type
        // belongs to the game's load context.
        Assert.False((bool)game.Call("ZAudioManager", "Instantiate").GetType().GetProperty("SoundOn").GetValue(game.Call("ZAudioManager", "Instantiate")));
    }

    [Fact]
    public void J05_WithSoundOffNothingPlaysAndSwitchedOnTheStatesMusicPlays()
    {
        GameRun game = Menu(", \"SoundOn\": 0");
        Assert.Equal("", Playing(game));
        game.Do("tap Opition", "tap btn_Sound");
        Assert.Equal("LoopBackGroundMusic_0", Playing(game));
        game.Do("tap btn_Sound", "tap btn_Close", "tap Btn_InfiniteStart", "wait 1", "tap", "wait 1");
        // After sound is switched back off, the run starts and a launch plays nothing.
        Assert.Equal("", Playing(game)); // the run's music and the launch's effect
    }

    /// <summary>The clips that the game's sound sources are playing.</summary>
    static string Playing(GameRun game)
    {
        Type source = game.FindType("UnityEngine.AudioSource");
        // FindObjectsOfType is generic, so it is closed over the game's AudioSource type by
        // reflection before it is called.
        Array sources = (Array)game.FindType("UnityEngine.Object").GetMethod("FindObjectsOfType").MakeGenericMethod(source).Invoke(null, null);
        return string.Join(",", sources.Cast<dynamic>().Where(s => s.isPlaying).Select(s => (string)s.clip.name));
    }

    [Fact]
    public void J06_TheStarVideoGivesOneHundredStars()
    {
        GameRun game = Menu();
        // From the save's 0 stars, one video brings the count to exactly 100.
        game.Do("tap VideoButton", "wait 3");
        Assert.Equal(100, (int)game.Data.StarCount);
        Assert.Contains("starNum: 100", game.Screen());
    }

    [Fact]
    public void J09_TappingAChestShowsItsDetailAndAgainClosesIt()
    {
        GameRun game = Menu();
        game.Do("tap BoxItem1");
        Assert.Contains("titleLabel: Wooden chest", game.Screen());
        game.Do("tap BoxItem1");
        Assert.DoesNotContain("titleLabel", game.Screen());
    }

    [Fact]
    public void J10_StartingAnUnlockCountsDownAndGoesOnAfterARestart()
    {
        GameRun game = Menu();
        game.Do("tap BoxItem1", "tap openRightNowBtn_will", "wait 3");
        // A fresh unlock shows 00:59:5x after three seconds. After the restart and ten more
        // seconds it is about 00:59:47. The pattern also accepts 3x, to allow for the time the
        // restart takes.
        Assert.Contains("CDLabel: 00:59:5", game.Screen());
        game = game.Restart();
        game.Do("wait 10");
        Assert.Matches("CDLabel: 00:59:[34]", game.Screen());
    }

    [Fact]
    public void J11_OpeningNowCostsDiamondsAndRefusesWithTooFew()
    {
        GameRun game = Menu();
        game.Do("tap BoxItem1", "tap openRightNowBtn_will", "tap openRightNowBtn_self");
        // The save has no diamonds, so opening now is refused; with 100, the chest opens and 94
        // remain, a cost of 6.
        Assert.Contains("Not enough diamonds.", game.Screen());
        game = Menu(", \"Diamond\": 100");
        game.Do("tap BoxItem1", "tap openRightNowBtn_will", "tap openRightNowBtn_self");
        Assert.Contains("== UIOpenBoxView", game.Screen());
        Assert.Equal(94, (int)game.Data.GetDiamond());
    }

    [Fact]
    public void J12_TheChestVideoTakesAnHourOffAndAFinishedChestThenOpens()
    {
        GameRun game = Menu(boxes: "1,1,1,3000");
        game.Do("tap BoxItem1", "tap videoBtn", "wait 2");
        Assert.Contains("lbl_Text: The chest is ready to open!", game.Screen());
        game.Do("tap btn_OK");
        Assert.Contains("== UIOpenBoxView", game.Screen());
    }

    [Fact]
    public void J10_PausingSchedulesTheChestReminderAndResumingCancelsIt()
    {
        GameRun game = Menu(boxes: "2,1,1,600");
        game.Call("UnityEngine.EngineHost", "Pause", true);
        var reminders = (System.Collections.IDictionary)game.Call("NotifiyManager", "scheduled");
        // Reads the entry under key 1 of the scheduled reminders and casts it to its time and
        // text.
        var reminder = (System.Collections.Generic.KeyValuePair<DateTime, string>)reminders[1];
        Assert.Equal("Your chest is ready to open!", reminder.Value);
        // The range allows for time spent between scheduling the reminder and this check.
        Assert.InRange((reminder.Key - DateTime.Now).TotalSeconds, 590, 600);
        game.Call("UnityEngine.EngineHost", "Pause", false);
        // Resuming removes the reminder from the same dictionary object read above.
        Assert.Empty(reminders);
    }

    [Fact]
    public void J13_AFinishedChestOpensAndGrantsItsStars()
    {
        GameRun game = Menu(boxes: "1,1,2,0");
        game.Do("tap BoxItem1");
        // A finished chest opens on its first tap, and its 10 stars are added at once, not when
        // btn_Close is tapped.
        Assert.Contains("star_label: +10", game.Screen());
        Assert.Equal(10, (int)game.Data.StarCount);
        game.Do("tap btn_Close");
        Assert.DoesNotContain("== UIOpenBoxView", game.Screen());
    }

    [Fact]
    public void J18_TheFatigueButtonShowsTheEnergy()
    {
        GameRun game = Menu();
        game.Do("tap btn_Fatigue");
        Assert.Contains("lbl_FatigueNum: 5/5", game.Screen());
    }

    [Fact]
    public void J19_TheChapterArrowsFollowTheChapters()
    {
        GameRun game = Menu();
        Assert.Contains("Chapter_Desc: ", game.Screen());
        game.Do("tap Chapter_Button_Right", "wait 1");
        // curChapter is read from the level data module by reflection; one tap on the right arrow
        // moves it to chapter 2.
        Assert.Equal(2, game.Call("ZModuleManager", "GetLevelDataModule").GetType().GetField("curChapter").GetValue(game.Call("ZModuleManager", "GetLevelDataModule")));
    }
}
