using System;
using System.IO;
using Xunit;

/// <summary>
/// The role screen and role popups (jobs J08, J23, J50-J61), on a save that has cleared level 1.
/// </summary>
public class RoleTests
{
    static GameRun Game(string ints = "", string strings = "")
    {
        string path = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid() + ".json");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, "{ \"ints\": { \"Chapter_ID_1\": 1, \"UnlockMainBtn_RoleView\": 1" + ints +
            " }, \"floats\": {}, \"strings\": { " + strings + " } }");
        GameRun game = new GameRun(path);
        game.Do("wait 1");
        return game;
    }

    /// <summary>The role screen open on role card n (1 Cannonball, 2 Rocket, 3 Knight, 4 Star Kid).</summary>
    static GameRun Roles(int card, string ints = "")
    {
        GameRun game = Game(ints);
        game.Do("tap btn_Role", "wait 1", "tap UIRoleUI_ItemView(Clone)[" + card + "]", "wait 1");
        return game;
    }

    static int Stars(GameRun game)
    {
        return ((dynamic)game.Call("ZModuleManager", "GetGameDataModule")).StarCount;
    }

    [Fact]
    public void J50_ARoleShowsItsPiecesOrStarPriceAndARedPointWhenItCanUnlock()
    {
        GameRun game = Roles(2);
        Assert.Contains("lbl_role_name: Rocket", game.Screen());
        Assert.Contains("lbl_Piece: 0/10", game.Screen());
        Assert.Null(game.Call("UnityEngine.GameObject", "Find", "Role_Item_RadPiont"));
        game.Do("tap UIRoleUI_ItemView(Clone)[3]", "wait 1");
        Assert.Contains("lblStartNumber: X 50", game.Screen());
        Assert.NotNull(Roles(1, ", \"Prefs_RoleAttr_Piece_2\": 10").Call("UnityEngine.GameObject", "Find", "Role_Item_RadPiont"));
    }

    [Fact]
    public void J51_TheChosenBattleRoleIsTheRoleTheNextRunBuilds()
    {
        GameRun game = Roles(2, ", \"Prefs_RoleUnlocked_2\": 1");
        game.Do("tap btn_Fight", "wait 1");
        Assert.Contains("[btn_Fighted]", game.Screen());
        game = game.Restart();
        game.Do("wait 1", "tap Btn_InfiniteStart", "wait 1");
        Assert.Contains("Event(shiyongjueseid, 2)", string.Join("\n", (System.Collections.Generic.List<string>)game.Call("Umeng.Analytics", "Recorded")));
    }

    [Fact]
    public void J52_PiecesUnlockARoleAndTooFewStarsRefuseALevelRole()
    {
        GameRun game = Roles(2, ", \"Prefs_RoleAttr_Piece_2\": 12, \"StarCount\": 40, \"Chapter_ID_2\": 1, \"Chapter_ID_3\": 1, \"Chapter_ID_4\": 1");
        game.Do("tap btn_Unlock", "wait 1");
        Assert.Contains("[btn_Fight]", game.Screen());
        Assert.Equal(2, (int)((dynamic)game.Call("ZModuleManager", "GetRoleDataModule")).GetRoleAsID(2).PieceNum);
        game.Do("tap UIRoleUI_ItemView(Clone)[3]", "wait 1", "tap btn_Unlock", "wait 0.5");
        Assert.Contains("PromptText: Not enough stars.", game.Screen());
        Assert.Equal(40, Stars(game));
    }

    [Fact]
    public void J53_WithoutPiecesTheUnlockOffersTheWheel()
    {
        GameRun game = Roles(2);
        game.Do("tap btn_Unlock", "wait 1");
        Assert.Contains("lbl_Chip_Num: 0/10", game.Screen());
        Assert.Contains("lbl_Chip_Name: Role pieces", game.Screen());
        game.Do("tap btn_CloseChip", "wait 1");
        Assert.DoesNotContain("lbl_Chip_Num", game.Screen());
    }

    [Fact]
    public void J54_PiecesRaiseAStarAndTheSpecialSkillArrives()
    {
        GameRun game = Roles(2, ", \"Prefs_RoleUnlocked_2\": 1, \"Prefs_RoleAttr_Piece_2\": 15");
        Assert.Contains("[btn_LevelUp]", game.Screen());
        game.Do("tap btn_LevelUp", "wait 2");
        Assert.Contains("lbl_NewSkillName: Second life", game.Screen());
        Assert.Contains("lbl_LevelUp_Off", game.Screen());
        game.Do("tap btn_CloseNewSkill", "wait 1");
        Assert.DoesNotContain("lbl_NewSkillName", game.Screen());
    }

    [Fact]
    public void J55_StarsUpgradeANormalSkillUpToTheStarCap()
    {
        GameRun game = Roles(1, ", \"StarCount\": 25");
        game.Do("tap btn_NormalSkill_1", "wait 1", "tap btn_UpNormalSkill", "wait 1");
        Assert.Equal(5, Stars(game));
        Assert.Contains("lbl_UpNormalSkill_Lvl: Lv.2", game.Screen());
        Assert.Contains("lbl_UpNormalSkill: Needs more role stars", game.Screen());
    }

    [Fact]
    public void J55_TooFewStarsLeaveTheUpgradeShutAndALockedRoleIgnoresTheTap()
    {
        GameRun game = Roles(1, ", \"StarCount\": 5");
        game.Do("tap btn_NormalSkill_1", "wait 1");
        Assert.Contains("btn_UpNormalSkill does not take a tap", game.Do("tap btn_UpNormalSkill"));
        game.Do("tap btn_CloseUpNormalSkill", "tap UIRoleUI_ItemView(Clone)[2]", "wait 1", "tap btn_NormalSkill_1", "wait 1");
        Assert.DoesNotContain("lbl_UpNormalSkill", game.Screen());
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

    [Fact]
    public void J61_TheNextDayGiftIsClaimedOnceTheDayHasComeAndWaitsBefore()
    {
        GameRun game = Game(strings: "\"FirstLoginTime\": \"638000000000000000\"");
        game.Do("tap NextDayButton", "wait 1", "tap RoleLockButton", "wait 1");
        Assert.DoesNotContain("[NextDayButton]", game.Screen());
        Assert.Contains("\"PullNextDay\": 1", File.ReadAllText(game.Restart().PrefsPath));
        game = Game();
        game.Do("tap NextDayButton", "wait 1");
        Assert.Contains("[ReturnButton]", game.Screen());
        Assert.DoesNotContain("[RoleLockButton]", game.Screen());
    }
}
