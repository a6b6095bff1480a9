using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// The chest column, the shop and the wheel through the main menu and the modules' callers.
/// </summary>
public class ShopWheelBoxTests
{
    /// <summary>A game past the first level (so the main menu stays open), with extra PlayerPrefs.</summary>
    static GameRun Menu(string ints, string strings = "")
    {
        string path = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid() + ".json");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, "{\"ints\":{\"Chapter_ID_1\":1" + ints + "},\"strings\":{" + strings + "}}");
        GameRun game = new GameRun(path);
        game.Do("wait 1");
        return game;
    }

    [Fact]
    public void AChestStartedUnlockingCountsDownAndKeepsItsStateAfterARestart()
    {
        GameRun game = Menu(",\"UnlockBoxColumn\":1", "\"Box_ColumnData\":\"1,1,0,0\"");
        game.Do("tap BoxItem1", "tap openRightNowBtn_will", "wait 3");
        Assert.Contains("CDLabel: 00:59:57", game.Screen());

        game = game.Restart();
        game.Do("wait 1", "tap BoxItem1");
        string screen = game.Screen();
        Assert.Contains("CDLabel: 00:5", screen);
        Assert.Contains("[openRightNowBtn_self]", screen);
        Assert.DoesNotContain("[openRightNowBtn_will]", screen);
    }

    [Fact]
    public void AStorePurchaseGrantsOnlyWhenPaidAndADiamondPriceIsRefusedWhenShort()
    {
        GameRun game = Menu("");
        dynamic data = game.Call("ZModuleManager", "GetGameDataModule");
        dynamic shop = game.Call("ZModuleManager", "GetShopDataModule");
        shop.BuyItem(11);
        game.Do("wait 1");
        Assert.Equal(0, (int)data.GetDiamond());

        game.Call("AppStore", "AnswerPaidForTests", true);
        shop.BuyItem(11);
        game.Do("wait 1");
        Assert.Equal(60, (int)data.GetDiamond());

        shop.BuyItem(2);
        Assert.Contains("Not enough diamonds.", game.Screen());
        Assert.Equal(60, (int)data.GetDiamond());
    }

    [Fact]
    public void TheWheelsSpinsOfTheDayAreCountedAndANewDayResetsThem()
    {
        GameRun game = Menu(",\"Turn_AlreadyShow\":1");
        dynamic wheel = game.Call("ZModuleManager", "GetTurntableDataModule");
        wheel.TurnTimes++;
        wheel.TurnTimes++;
        game = game.Restart();
        Assert.Contains("group_Main_Turntable_Remain: 18/20", game.Do("wait 1", "screen"));

        game.Do("quit");
        JsonNode prefs = JsonNode.Parse(File.ReadAllText(game.PrefsPath));
        prefs["ints"]["Turn_Day"] = 20000101;
        File.WriteAllText(game.PrefsPath, prefs.ToJsonString());
        game = new GameRun(game.PrefsPath);
        Assert.Contains("group_Main_Turntable_Remain: 20/20", game.Do("wait 1", "screen"));
    }
}
