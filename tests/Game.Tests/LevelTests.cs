using Xunit;

/// <summary>
/// The level map, the props picked before a level, every level's run and its ending (issue 11).
/// </summary>
public class LevelTests
{
    const string Node = "lvl_1_{0}/UIPool_lvlItem/btn";

    /// <summary>The main menu on a save with level 1 cleared and level 2 next.</summary>
    static GameRun Map(string ints = "", string strings = "")
    {
        GameRun game = new GameRun(prefsJson: "{ \"ints\": { \"Chapter_ID_1\": 1, \"curLvl_Index\": 2" + ints +
            " }, \"floats\": {}, \"strings\": { " + strings + " } }");
        game.Do("wait 1");
        return game;
    }

    [Fact]
    public void J20_TheNextLevelStartsThroughThePropsViewALockedOneShowsText1011()
    {
        GameRun game = Map();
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
        game.Do(GameRun.Taps(12));
        string report = game.Do("wait 3", "screen");
        Assert.Contains("[btn_Next]", report);
        Assert.Contains("lbl_ProssText_Pross: 100%", report);
        Assert.DoesNotContain("[Restart]", report);
        Assert.True(((dynamic)game.Call("ZModuleManager", "GetLevelDataModule")).IsClearFirstLevel());
        Assert.NotEqual("1|0", game.Call("ModulePrefs", "GetString", "Chapter_ID_1_Data", ""));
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
        Assert.DoesNotContain("UICustomspassUIView", game.Do("tap " + string.Format(Node, 2), "screen"));
        Assert.Contains("UICustomspassUIView", game.Do("wait 3", "tap " + string.Format(Node, 2), "screen"));
    }

    [Fact]
    public void J22_APathLampShowsItsChestsRewardsALevelWithoutOneIgnoresTheTap()
    {
        GameRun game = Map();
        Assert.Contains("Label_Count1: x20", game.Do("tap bg_lu_an_3_2", "screen"));
        Assert.DoesNotContain("UILevelBoxUIView", game.Do("tap bg_lu_an_1_2", "screen"));
    }

    [Fact]
    public void J24_J76_AnOwnedPropPickedBeforeTheLevelIsUsedUpInTheRun()
    {
        GameRun game = Map(", \"KeyPropHave_NewCannon\": 1");
        game.Do("tap " + string.Format(Node, 2), "tap Item_NewCannon/Sprite_Icon");
        Assert.Contains("lbl_ItemName: New cannon", game.Screen());
        game.Do("tap btn_Start", "wait 2");
        Assert.Equal(0, game.Call("ModulePrefs", "GetInt", "KeyPropHave_NewCannon", 9));
    }

    [Fact]
    public void J25_APropIsBoughtWithStarsClosingGivesThemBack()
    {
        GameRun game = Map(", \"StarCount\": 100");
        game.Do("tap " + string.Format(Node, 2), "tap Item_NewCannon/Sprite_Icon");
        Assert.Equal(70, (int)game.Data.StarCount);
        game.Do("tap btn_Close");
        Assert.Equal(100, (int)game.Data.StarCount);
    }

    [Fact]
    public void J25_TooFewStarsOfferAVideoThatCoversTheShortfall()
    {
        GameRun game = Map(", \"StarCount\": 5");
        string offer = game.Do("tap " + string.Format(Node, 2), "tap Item_NewCannon/Sprite_Icon", "screen");
        Assert.Contains("lbl_Text: Watch a video to get 1 free.", offer);
        game.Do("tap btn_Video", "tap btn_Start", "wait 2");
        Assert.Equal(0, game.Call("ModulePrefs", "GetInt", "KeyPropHave_NewCannon", 9));
    }

    [Fact]
    public void J26_WithoutStarPayingAnEmptySlotLeadsToThePropShop()
    {
        GameRun game = Map(", \"StarCount\": 40");
        game.FindType("CustomspassViewModule").GetField("isCostStarUseTools").SetValue(null, false);
        game.Do("tap " + string.Format(Node, 2), "tap Item_NewCannon/Sprite_Icon");
        Assert.Contains("Label_Count: x1", game.Do("tap btn_Buy", "screen"));
        Assert.Contains("PromptText: Not enough stars.", game.Do("tap btn_BuyShop", "screen"));
        Assert.Contains("Label_Count: x1", game.Do("tap btn_Close", "screen"));
    }

    [Fact]
    public void J82_ACrownIsLostWhenItsTimeRunsOut()
    {
        GameRun game = new GameRun();
        Assert.Contains("lblCrownTime: 26", game.Do("tap", "wait 3", "screen"));
        Assert.Null(game.Call("UnityEngine.GameObject", "Find", "picFailIcon"));
        Assert.Contains("lblCrownTime: 35", game.Do(GameRun.Taps(7, "wait 5")) + game.Screen());
        dynamic crowns = ((dynamic)game.Call("UnityEngine.GameObject", "Find", "CrownView")).GetComponent(game.FindType("CrownView"));
        Assert.Equal(2, (int)crowns.GetCrownCount());
        Assert.Equal("CrownItem1", (string)((dynamic)game.Call("UnityEngine.GameObject", "Find", "picFailIcon")).transform.parent.name);
    }

    [Fact]
    public void ARespawnInsideALevelContinuesItToTheEnd()
    {
        GameRun game = new GameRun();
        game.Do(GameRun.Taps(6));
        Assert.Contains("[Btn_AD]", game.Do("wait 12", "screen"));
        game.Do("tap Btn_AD", "wait 3");
        Assert.Contains("lbl_ProssText_Pross: 100%", game.Do(GameRun.Taps(8)) + game.Do("wait 3", "screen"));
    }
}
