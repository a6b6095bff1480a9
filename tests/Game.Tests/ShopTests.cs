/*
 * Opens the store from a seeded save and checks its listing order and prices, the unpaid and paid
 * purchase paths, and when the starter pack pops up. Menu builds a save with the store tab
 * unlocked and a chosen GameStartTimes. AppStore.AnswerPaidForTests switches purchases from unpaid
 * to paid.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The store page, purchases and the starter pack (jobs J15, J48; the purchase paths of section 14).
/// </summary>
public class ShopTests
{
    /// <summary>A game past level 1 with the store tab unlocked; starts counts earlier starts.</summary>
    static GameRun Menu(int starts = 0)
    {
        GameRun game = new GameRun(prefsJson: "{\"ints\":{\"Chapter_ID_1\":1,\"UnlockMainBtn_StoreView\":1,\"GameStartTimes\":" + starts + "}}");
        game.Do("wait 1");
        return game;
    }

    [Fact]
    public void J48_TheStoreListsItsSectionsSortedWithPricesFromTheTables()
    {
        string screen = Menu().Do("tap btn_Store", "wait 1", "screen");
        // The [^=]* gaps forbid any '=' between the labels. All four must therefore sit in one
        // stretch of text, with Super pack and its dollar price before Star pack.
        Assert.Matches("nameLabel: Super pack[^=]*numPriceLabel: \\$4.99[^=]*nameLabel: Star pack[^=]*numPriceLabel: 100", screen);
        // The 300-diamond pack at $4.99 must be listed before the 60-diamond one at $0.99.
        Assert.Matches("numGetLabel: 300\\s+\\[btn_Diamond\\]\\s+numPriceLabel: \\$4.99\\s+numGetLabel: 60\\s+\\[btn_Diamond\\]\\s+numPriceLabel: \\$0.99", screen);
        Assert.Matches("\\[btn_RemoveAD\\]\\s+numPriceLabel: \\$1.99", screen);
    }

    [Fact]
    public void J48_APurchaseEndsUnpaidWithNothingGrantedAndADiamondPriceIsRefusedWhenShort()
    {
        GameRun game = Menu();
        // With no paid answer both purchases fail, so diamonds stay at 0 and the remove-ads button
        // stays listed.
        game.Do("tap btn_Store", "tap btn_Diamond", "tap btn_RemoveAD", "wait 1");
        Assert.Contains("DiamondNum: 0", game.Screen());
        Assert.Contains("[btn_RemoveAD]", game.Screen());
        Assert.Contains("Event(PayError, 12)", game.Recorded);

        // With 0 diamonds, a gift priced in diamonds is refused.
        Assert.Contains("Not enough diamonds.", game.Do("tap btn_Gift[2]", "screen"));
    }

    [Fact]
    public void J48_APaidAnswerGrantsTheDiamondsAndTheRemovalOfAds()
    {
        GameRun game = Menu();
        game.Call("AppStore", "AnswerPaidForTests", true);
        game.Do("tap btn_Store", "tap btn_Diamond", "tap btn_RemoveAD", "wait 1");
        Assert.Contains("DiamondNum: 300", game.Screen());
        Assert.Contains("Event(Pay_Success, 21)", game.Recorded);

        // After Restart, the remove-ads button is still gone, so that purchase was saved.
        string screen = game.Restart().Do("wait 1", "tap btn_Store", "screen");
        Assert.Contains("[btn_Diamond]", screen);
        Assert.DoesNotContain("[btn_RemoveAD]", screen);
    }

    [Fact]
    public void J15_TheStarterPackPopsUpOnTheSecondStartAndAPaidOneIsGranted()
    {
        GameRun game = Menu();
        Assert.DoesNotContain("Starter pack", game.Screen());
        // Restart counts as the second start, which is when the pack first pops up.
        game = game.Restart();
        game.Do("wait 1");
        string screen = game.Screen();
        Assert.Contains("lbl_Name: Starter pack", screen);
        Assert.Contains("group_Main_Sale_Time_Countdown: 01:59:5", screen);
        Assert.Contains("Event(Store_StarterPack_Show, 4", game.Recorded);

        game.Call("AppStore", "AnswerPaidForTests", true);
        game.Do("tap btn_Buy", "wait 1");
        screen = game.Screen();
        Assert.Contains("DiamondNum: 50", screen);
        Assert.DoesNotContain("lbl_Name", screen);
        Assert.DoesNotContain("group_Main_Sale", screen);
    }

    [Fact]
    public void J15_AClosedStarterPackDoesNotPopUpAgainAfterEightGames()
    {
        // GameStartTimes of 1 makes this session the second start, so the pack shows at once.
        // Turn_LeftNextShow keeps the wheel from being due during the loop.
        GameRun game = new GameRun(prefsJson: "{\"ints\":{\"Chapter_ID_1\":1,\"GameStartTimes\":1,\"Turn_LeftNextShow\":99999}}");
        Assert.Contains("lbl_Name: Starter pack", game.Do("wait 1", "screen"));
        game.Do("tap btn_Close", "wait 1");
        // Eight endless runs, each dying in its first cannon and going home, must leave the pack's
        // show event recorded just once.
        for (int i = 0; i < 8; i++)
            game.Do("tap Btn_InfiniteStart", "wait 1", "tap", "wait 9", "tap Btn_Skip", "wait 3", "tap btn_Home", "wait 2");
        Assert.DoesNotContain("lbl_Name: Starter pack", game.Screen());
        Assert.Single(Regex.Matches(game.Recorded, "Store_StarterPack_Show"));
    }
}
