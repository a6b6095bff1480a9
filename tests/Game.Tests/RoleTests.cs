/*
 * Seeds a save through prefs JSON, then reaches the role screen, role popups and map offers by
 * tapping named objects. It checks screen text, the role and data modules, recorded events and the
 * prefs file written on Restart. Game builds a save with level 1 cleared and the role tab
 * unlocked, Roles opens the role screen on one card, and Stars reads the star count. Restart
 * serves both to inspect saved prefs and to begin a new session from the same save.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The role screen and role popups (jobs J08, J23, J50-J61), on a save that has cleared level 1.
/// </summary>
public class RoleTests
{
    static GameRun Game(string ints = "", string strings = "")
    {
        // ints is spliced after the role-tab entry, so it must start with a comma. strings fills
        // an empty object, so it takes bare key-value pairs with no leading comma, as DayCome and
        // role_end_time are passed.
        GameRun game = new GameRun(prefsJson: "{ \"ints\": { \"Chapter_ID_1\": 1, \"UnlockMainBtn_RoleView\": 1" + ints +
            " }, \"floats\": {}, \"strings\": { " + strings + " } }");
        game.Do("wait 1");
        return game;
    }

    /// <summary>The role screen open on role card n (1 Cannonball, 2 Rocket, 3 Knight, 4 Star Kid).</summary>
    static GameRun Roles(int card, string ints = "")
    {
        GameRun game = Game(ints);
        // The bracketed number picks a card in list order, as numbered in the summary above.
        game.Do("tap btn_Role", "wait 1", "tap UIRoleUI_ItemView(Clone)[" + card + "]", "wait 1");
        return game;
    }

    static int Stars(GameRun game)
    {
        return game.Data.StarCount;
    }

    [Fact]
    public void J50_ARoleShowsItsPiecesOrStarPriceAndARedPointWhenItCanUnlock()
    {
        // Rocket, still locked, shows 0/10 pieces and no red point. Card 3 shows a star price
        // instead.
        GameRun game = Roles(2);
        Assert.Contains("lbl_role_name: Rocket", game.Screen());
        Assert.Contains("lbl_Piece: 0/10", game.Screen());
        Assert.Null(game.Call("UnityEngine.GameObject", "Find", "Role_Item_RadPiont"));
        game.Do("tap UIRoleUI_ItemView(Clone)[3]", "wait 1");
        Assert.Contains("lblStartNumber: X 50", game.Screen());
        // Leaving and reopening the role screen lands on Cannonball again, not on the last card
        // viewed.
        Assert.Contains("lbl_role_name: Cannonball", game.Do("tap btn_Main", "wait 1", "tap btn_Role", "wait 1", "screen"));
        Assert.Equal(0, game.Errors);
        // Ten pieces of role 2 are enough to raise its red point, even with card 1 open.
        Assert.NotNull(Roles(1, ", \"Prefs_RoleAttr_Piece_2\": 10").Call("UnityEngine.GameObject", "Find", "Role_Item_RadPiont"));
    }

    [Fact]
    public void J51_TheChosenBattleRoleIsTheRoleTheNextRunBuilds()
    {
        GameRun game = Roles(2, ", \"Prefs_RoleUnlocked_2\": 1");
        game.Do("tap btn_Fight", "wait 1");
        Assert.Contains("[btn_Fighted]", game.Screen());
        // Restart keeps the save, so the battle role chosen here is the one the next run reports
        // as id 2.
        game = game.Restart();
        game.Do("wait 1", "tap Btn_InfiniteStart", "wait 1");
        Assert.Contains("Event(shiyongjueseid, 2)", game.Recorded);
    }

    [Fact]
    public void J52_PiecesUnlockARoleAndTooFewStarsRefuseALevelRole()
    {
        // Twelve pieces against the 10 needed unlock role 2 and leave 12 - 10 = 2. Forty stars
        // fall short of card 3's price of 50, so the count stays at 40.
        GameRun game = Roles(2, ", \"Prefs_RoleAttr_Piece_2\": 12, \"StarCount\": 40, \"Chapter_ID_2\": 1, \"Chapter_ID_3\": 1, \"Chapter_ID_4\": 1");
        game.Do("tap btn_Unlock", "wait 1");
        Assert.Contains("[btn_Fight]", game.Screen());
        Assert.Equal(2, (int)((dynamic)game.Call("ZModuleManager", "GetRoleDataModule")).GetRoleAsID(2).PieceNum);
        game.Do("tap UIRoleUI_ItemView(Clone)[3]", "wait 1", "tap btn_Unlock", "wait 0.5");
        Assert.Contains("PromptText: Not enough stars.", game.Screen());
        Assert.Equal(40, Stars(game));
    }

    [Fact]
    public void J53_WithoutPiecesTheUnlockOffersTheWheelOnceItWasShown()
    {
        GameRun game = Roles(2);
        game.Do("tap btn_Unlock", "wait 1");
        Assert.Contains("lbl_Chip_Num: 0/10", game.Screen());
        Assert.Contains("lbl_Chip_Name: Role pieces", game.Screen());
        // The string Do returns carries this text when a button refuses a tap. Without
        // Turn_AlreadyShow, the wheel button refuses.
        Assert.Contains("btn_TurnChip does not take a tap", game.Do("tap btn_TurnChip"));
        game.Do("tap btn_CloseChip", "wait 1");
        Assert.DoesNotContain("lbl_Chip_Num", game.Screen());
        // Turn_AlreadyShow set to 1 is what lets the same button open the wheel view.
        game = Roles(2, ", \"Turn_AlreadyShow\": 1");
        game.Do("tap btn_Unlock", "wait 1", "tap btn_TurnChip", "wait 1");
        Assert.Contains("== UITurntableUIView", game.Screen());
    }

    [Fact]
    public void J54_PiecesRaiseAStarAndTheSpecialSkillArrives()
    {
        // Fifteen pieces pay the 10 for a star raise and leave 15 - 10 = 5, shown against 20 for
        // the next star.
        GameRun game = Roles(2, ", \"Prefs_RoleUnlocked_2\": 1, \"Prefs_RoleAttr_Piece_2\": 15");
        Assert.Contains("[btn_LevelUp]", game.Screen());
        game.Do("tap btn_LevelUp", "wait 2");
        Assert.Contains("lbl_NewSkillName: Second life", game.Screen());
        Assert.Contains("lbl_LevelUp_Off", game.Screen());
        game.Do("tap btn_CloseNewSkill", "wait 1");
        Assert.DoesNotContain("lbl_NewSkillName", game.Screen());
        Assert.Contains("lbl_Piece: 5/20", game.Screen()); // an unlocked role shows its pieces
    }

    [Fact]
    public void J55_StarsUpgradeANormalSkillUpToTheStarCap()
    {
        // Twenty-five stars pay one upgrade of 20 and leave 5. The skill reaches Lv.2 and is then
        // held by the role's star cap.
        GameRun game = Roles(1, ", \"StarCount\": 25");
        game.Do("tap btn_NormalSkill_1", "wait 1", "tap btn_UpNormalSkill", "wait 1");
        Assert.Equal(5, Stars(game));
        Assert.Contains("lbl_UpNormalSkill_Lvl: Lv.2", game.Screen());
        Assert.Contains("lbl_UpNormalSkill: Needs more role stars", game.Screen());
    }

    [Fact]
    public void J55_TooFewStarsLeaveTheUpgradeShutAndALockedRoleIgnoresTheTap()
    {
        // Five stars are below the upgrade price, so the button refuses the tap.
        GameRun game = Roles(1, ", \"StarCount\": 5");
        game.Do("tap btn_NormalSkill_1", "wait 1");
        Assert.Contains("btn_UpNormalSkill does not take a tap", game.Do("tap btn_UpNormalSkill"));
        // Role 2 is still locked, so tapping its skill opens no upgrade panel.
        game.Do("tap btn_CloseUpNormalSkill", "tap UIRoleUI_ItemView(Clone)[2]", "wait 1", "tap btn_NormalSkill_1", "wait 1");
        Assert.DoesNotContain("lbl_UpNormalSkill", game.Screen());
    }

    [Fact]
    public void J55_ASkillAtItsTopShowsMaxWithoutTheButton()
    {
        // Role 1's first normal skill saved at level 5 shows Max and the max button. Skill 2 keeps
        // its default and still offers the upgrade.
        GameRun game = Roles(1, ", \"StarCount\": 500, \"Prefs_RoleAttr_SkillNormal_1_1\": 5");
        game.Do("tap btn_NormalSkill_1", "wait 1");
        Assert.Contains("lbl_UpNormalSkill: Max level", game.Screen());
        Assert.DoesNotContain("[btn_UpNormalSkill]", game.Screen());
        Assert.Contains("[btn_UpNormalSkill_Max]", game.Screen());
        game.Do("tap btn_CloseUpNormalSkill", "tap btn_NormalSkill_2", "wait 1");
        Assert.Contains("[btn_UpNormalSkill]", game.Screen());
        Assert.DoesNotContain("[btn_UpNormalSkill_Max]", game.Screen());
    }

    [Fact]
    public void J56_TheSpecialSkillPanelNamesItAndItsStars()
    {
        GameRun game = Roles(1);
        game.Do("tap attr_SpecialSkill", "wait 1");
        Assert.Contains("lbl_Specia_Name: Star magnet", game.Screen());
        game.Do("tap btn_CloseSpecialSkill", "wait 1");
        Assert.DoesNotContain("lbl_Specia_Name", game.Screen());
    }

    /// <summary>
    /// A saved first-login time under which the next-day gift is due. J61's second half, without
    /// it, shows the gift still waiting.
    /// </summary>
    const string DayCome = "\"FirstLoginTime\": \"638000000000000000\"";

    [Fact]
    public void J61_TheNextDayGiftIsClaimedOnceTheDayHasComeAndWaitsBefore()
    {
        GameRun game = Game(strings: DayCome);
        game.Do("tap NextDayButton", "wait 1", "tap RoleLockButton", "wait 1");
        Assert.DoesNotContain("[NextDayButton]", game.Screen());
        // The prefs file is read after Restart, so the claim is seen as written to disk as
        // PullNextDay.
        Assert.Contains("\"PullNextDay\": 1", File.ReadAllText(game.Restart().PrefsPath));
        game = Game();
        game.Do("tap NextDayButton", "wait 1");
        Assert.Contains("[ReturnButton]", game.Screen());
        Assert.DoesNotContain("[RoleLockButton]", game.Screen());
    }

    [Fact]
    public void J08_TheGiftRoleInFrontOfTheCannonIsUnlockedWithStars()
    {
        // 120 stars cover the 100 price on the cannon and leave 20. The price must survive a
        // restart before the unlock.
        GameRun game = Game(", \"StarCount\": 120", DayCome);
        game.Do("tap NextDayButton", "wait 1", "tap RoleLockButton", "wait 1");
        Assert.Contains("CostNum: 100", game.Screen());
        game = game.Restart();
        game.Do("wait 1");
        Assert.Contains("CostNum: 100", game.Screen());
        game.Do("tap UnlockButton", "wait 1");
        Assert.Equal(20, Stars(game));
        Assert.Equal(2, (int)((dynamic)game.Call("ZModuleManager", "GetRoleDataModule")).RoleSelectedID);
        Assert.Contains("[HAND]", game.Screen());
        // After another restart the cannon shows the hand with no price, so the unlock was kept.
        string next = game.Restart().Do("wait 1", "screen");
        Assert.Contains("[HAND]", next);
        Assert.DoesNotContain("CostNum", next);
    }

    [Fact]
    public void J08_TooFewStarsLeaveTheGiftRoleLockedUntilAVideoBringsThem()
    {
        GameRun game = Game(", \"StarCount\": 50", DayCome);
        game.Do("tap NextDayButton", "wait 1", "tap RoleLockButton", "wait 1", "tap UnlockButton", "wait 1");
        Assert.Contains("PomptLabel: Get more stars!", game.Screen());
        Assert.Equal(50, Stars(game));
        // The stars stay at 50 before and after the video, yet the second unlock tap succeeds, so
        // the video unlocks the role without adding to the balance.
        game.Do("tap VideoButton", "wait 3", "tap UnlockButton", "wait 1");
        Assert.Equal(50, Stars(game));
        Assert.Contains("[HAND]", game.Screen());
    }

    [Fact]
    public void J08_TheGiftRoleUnlockedOnTheRolePageLeavesTheCannon()
    {
        // Ten pieces unlock role 2 on the role page, which also clears the price from the cannon
        // on the main menu.
        GameRun game = Game(", \"StarCount\": 60, \"Prefs_RoleAttr_Piece_2\": 10", DayCome);
        game.Do("tap NextDayButton", "wait 1", "tap RoleLockButton", "wait 1", "tap btn_Role", "wait 1");
        game.Do("tap UIRoleUI_ItemView(Clone)[2]", "wait 1", "tap btn_Unlock", "wait 1", "tap btn_Main", "wait 1");
        Assert.Contains("[HAND]", game.Screen());
        Assert.DoesNotContain("CostNum", game.Screen());
    }

    /// <summary>
    /// Marks chapters 2-4 cleared and sets curLvl_Index to 4. The leading comma lets it be passed
    /// straight in as ints.
    /// </summary>
    const string Cleared4 = ", \"Chapter_ID_2\": 1, \"Chapter_ID_3\": 1, \"Chapter_ID_4\": 1, \"curLvl_Index\": 4";

    [Fact]
    public void J23_AfterItsOfferRole8OnTheMapIsGivenAndTheGrantPopupLeadsIntoTheNextLevel()
    {
        // With role_end_time saved as 1, the first btnUnlock grants role 8 and selects it, and
        // tapping the background leads into level 5.
        GameRun game = Game(Cleared4, "\"role_end_time\": \"1\"");
        game.Do("tap btnUnlock[1]", "wait 1");
        Assert.Contains("Tips: New role unlocked!", game.Screen());
        Assert.Equal(8, (int)((dynamic)game.Call("ZModuleManager", "GetRoleDataModule")).RoleSelectedID);
        game.Do("tap background", "wait 1");
        Assert.Contains("lbl_LevelName: Level 5", game.Screen());
    }

    [Fact]
    public void J57_TheLimitedOfferCountsDownAndAnUnpaidBuyGrantsNothing()
    {
        GameRun game = Game(", \"Chapter_ID_2\": 1, \"curLvl_Index\": 2");
        game.Do("tap role[1]", "wait 1");
        Assert.Contains("lblCountDown: ", game.Screen());
        // AppStore is not told to answer paid, so this purchase leaves role 8 locked.
        game.Do("tap btnBuy", "wait 1");
        Assert.False(((dynamic)game.Call("ZModuleManager", "GetRoleDataModule")).GetRoleAsID(8).IsUnLock);
        game.Do("tap btnLater", "wait 1");
        Assert.DoesNotContain("lblCountDown", game.Screen());
    }

    [Fact]
    public void J58_ALevelRoleIsBoughtWithStarsAndRefusedWhenShort()
    {
        GameRun game = Game(Cleared4 + ", \"StarCount\": 40");
        game.Do("tap btnUnlock", "wait 1", "tap btnStar", "wait 0.5");
        // A single match shows one tap raises the refusal prompt exactly once.
        Assert.Single(Regex.Matches(game.Screen(), "PromptText: Not enough stars."));
        game = Game(Cleared4 + ", \"StarCount\": 60");
        // Sixty stars pay the 50 price and leave 10. The unlock of role 3 is then found in the
        // prefs written by Restart.
        game.Do("tap btnUnlock", "wait 1", "tap btnStar", "wait 1");
        Assert.Equal(10, Stars(game));
        Assert.Contains("Tips: New role unlocked!", game.Screen());
        Assert.Contains("\"Prefs_RoleUnlocked_3\": 1", File.ReadAllText(game.Restart().PrefsPath)); // kept
    }

    [Fact]
    public void J59_AfterLevel2AVideoLetsLevel3BePlayedWithRole8()
    {
        GameRun game = Game();
        game.Do("tap btn[2]", "wait 1", "tap btn_Start", "wait 2");
        // Twenty-five tap-then-wait pairs play level 2 through to its end.
        game.Do(Enumerable.Range(0, 25).SelectMany(i => new[] { "tap", "wait 1" }).ToArray());
        game.Do("wait 3", "tap btnVideo", "wait 3");
        Assert.Contains("lbl_LevelName: Level 3", game.Screen());
        // Watch_Video_Try_Role at 1 records that the video trial was taken.
        Assert.Equal(1, (int)game.Call("ModulePrefs", "GetInt", "Watch_Video_Try_Role", 0));
    }

    [Fact]
    public void J60_ARoleLevelsAheadOnlyTellsItsLevel()
    {
        GameRun game = Game(", \"Chapter_ID_2\": 1, \"curLvl_Index\": 2");
        game.Do("tap role[2]", "wait 1");
        Assert.Contains("lblDesc: Unlocks at level 5.", game.Screen());
        game.Do("tap btnClose", "wait 1");
        Assert.DoesNotContain("lblDesc", game.Screen());
    }
}
