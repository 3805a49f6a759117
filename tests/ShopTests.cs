/*
 * Exercises the shop panel: which products each panel lists, purchases paid in coins or gems, the
 * panel shown when money runs short, and gem packs that go through the store. Buy opens a panel by
 * sending its load message and clicks that panel's product button, counted from 1, then waits
 * briefly. Each test starts from Game.Start, which gives 35 keys, 1900 coins and 50 gems by the
 * numbers these tests check.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    static InAppPurchaseManager Shop { get { return Game.Find<InAppPurchaseManager>("Shop"); } }

    /// <summary>
    /// Reads the text of a child found by path, such as "lowerPanel/priceTxt", under the object
    /// named "Product"+i.
    /// </summary>
    static string Product(int i, string part) { return Game.Find("Product" + i).transform.Find(part).GetComponent<Text>().text; }

    static void Buy(string panel, int product)
    {
        Game.Send("Shop", panel);
        Shop.productBuyBtns[product - 1].GetComponent<Button>().onClick.Invoke();
        Host.Wait(0.1f);
    }

    [Fact]
    public void EachPanelListsItsProductsWithAmountPriceAndPictures()
    {
        Game.Start();
        Game.Send("Shop", "loadCoinInfo");
        Assert.True(Game.Find("Shop").activeSelf);
        Assert.Equal("500", Product(1, "AmountTxt"));
        Assert.Equal("80", Product(5, "lowerPanel/priceTxt"));
        Assert.Equal("coin12000", Game.Find("Product5").transform.Find("itemBuyingImage").GetComponent<Image>().sprite.name);
        Assert.Equal("gem", Game.Find("Product1").transform.Find("lowerPanel").GetComponent<Image>().sprite.name);
        // Only the coin tab is highlighted while the coin panel is open.
        Assert.Equal(255, Game.Find<Image>("coinBtnPanel").color.a);
        Assert.Equal(0, Game.Find<Image>("gemBtnPanel").color.a);
        // Each load message refills the same product slots, so the first product's amount shows
        // which panel is open.
        foreach (var panel in new[] { ("loadgemInfo", "30"), ("loadpowerInfo", "3"), ("loadkeyInfo", "5"), ("loadbingoInfo", "20") })
        {
            Game.Send("Shop", panel.Item1);
            Assert.Equal(panel.Item2, Product(1, "AmountTxt"));
        }
        Assert.False(Game.Find("powerupInfoBtn").activeSelf);
        Game.Send("Shop", "showPowerupInfoPopUp");
        Assert.True(Game.Find("powerupInfoPopUp").activeSelf);
        Game.Send("Shop", "hidePowerupInfoPopUp");
        Assert.False(Game.Find("powerupInfoPopUp").activeSelf);
        Assert.True(Game.Find("powerupInfoBtn").activeSelf);
        Game.NoErrors();
    }

    [Fact]
    public void BuyingChangesTheBalanceShowsSuccessAndSavesAndSends()
    {
        Game.Start();
        Buy("loadkeyInfo", 1);
        // Key pack 1 adds 5 keys (35 → 40) for 150 coins (1900 → 1750).
        Assert.Equal(40, MasterDataSaver.nKeys);
        Assert.Equal(1750, MasterDataSaver.nCoins);
        Assert.True(Game.Find("successfullBuy_panel").activeSelf);
        Assert.Equal("5", Game.Find<Text>("successfullAmountTxt").text);
        Assert.Equal("key", Game.Find<Image>("successfullTransactionItemImage").sprite.name);
        Assert.Equal(40, PlayerPrefs.GetInt("nKeys"));
        Assert.Contains("PlayFab: AddUserVirtualCurrency KY 5", Game.Log);
        Buy("loadbingoInfo", 2);
        // Bingo pack 2 costs 5 gems (50 → 45).
        Assert.Equal(150, MasterDataSaver.nBingoTickets);
        Assert.Equal(45, MasterDataSaver.nGems);
        Buy("loadCoinInfo", 1);
        // Coin pack 1 adds 500 coins for 5 gems.
        Assert.Equal(2250, MasterDataSaver.nCoins);
        Assert.Equal(40, MasterDataSaver.nGems);
        Game.NoErrors();
    }

    [Fact]
    public void ShortOfMoneyTheNotEnoughPanelLeadsToTheRightPanel()
    {
        Game.Start();
        MasterDataSaver.nCoins = 100;
        Buy("loadkeyInfo", 1);
        // With 100 coins the 150-coin key pack is refused, and the key count stays at 35.
        Assert.Equal(35, MasterDataSaver.nKeys);
        Assert.True(Game.Find("donthavePanel").activeSelf);
        Assert.Equal("You Don't Have Enough Coins", Game.Find<Text>("mainNotificationTxt").text);
        Assert.Equal("150", Game.Find<Text>("amountRequiredTxt").text);
        // btn4buy opens the panel for the missing currency: coins here, gems below.
        Game.Tap("btn4buy");
        Assert.Equal("500", Product(1, "AmountTxt"));
        // The not-enough panel closes by itself within 0.6 s.
        Host.Wait(0.6f);
        Assert.False(Game.Find("donthavePanel").activeSelf);

        MasterDataSaver.nGems = 1;
        Buy("loadbingoInfo", 1);
        Assert.Equal("You Don't Have Enough Gems", Game.Find<Text>("mainNotificationTxt").text);
        Game.Tap("btn4buy");
        Assert.Equal("30", Product(1, "AmountTxt"));
    }

    [Fact]
    public void GemPacksGoThroughTheStoreWhichAnswersUnpaid()
    {
        Game.Start();
        Buy("loadgemInfo", 1);
        // The store answers that the first gem pack is unpaid, so no gems are added.
        Assert.Contains("Store: gem_pack1 not paid", Game.Log);
        Assert.Equal(50, MasterDataSaver.nGems);
        // Paying for gem_pack2 through the store's last request adds 120 gems (50 → 170) and
        // records "120-".
        Assert.Equal(PurchaseProcessingResult.Complete, StoreStandIn.Last.Paid("gem_pack2"));
        Assert.Equal(170, MasterDataSaver.nGems);
        Assert.Equal("120-", MasterDataSaver.purchaseInfo);
        Assert.Contains("PlayFab: AddUserVirtualCurrency GM 120", Game.Log);
    }
}

public class ShopRuleTests
{
    [Fact]
    public void PowerUpPacksAndCurrencyPairs()
    {
        Game.Start();
        MasterDataSaver.nCoins = 10000;
        InAppPurchaseManager shop = Game.Find<InAppPurchaseManager>("Shop");
        // The arguments give the kind, the amount, the price and the currency. Buying 3 power-ups
        // costs 300 coins.
        shop.commandToCallOnClick("power", 3, 300, "coin", "");
        Assert.Equal(new[] { 8, 7, 8, 8, 7 }, new[] { MasterDataSaver.singleDaub, MasterDataSaver.doubleDaub, MasterDataSaver.treasureChest, MasterDataSaver.coinBoost, MasterDataSaver.instantBingo });
        shop.commandToCallOnClick("power", 10, 900, "coin", "");
        shop.commandToCallOnClick("power", 25, 2000, "coin", "");
        Assert.Equal(new[] { 15, 11, 18, 18, 11 }, new[] { MasterDataSaver.singleDaub, MasterDataSaver.doubleDaub, MasterDataSaver.treasureChest, MasterDataSaver.coinBoost, MasterDataSaver.instantBingo });
        // The five power-up counts sum to 38 after the 3-pack and 73 after all three packs, which
        // matches 35 plus the packs bought.
        Assert.Equal(35 + 3 + 10 + 25, MasterDataSaver.nPowerUps);
        shop.commandToCallOnClick("key", 5, 2, "gem", "");
        shop.commandToCallOnClick("coin", 500, 100, "coin", "");
        Assert.Equal(35, MasterDataSaver.nKeys);
        // A key pack priced in gems and a coin pack priced in coins change neither balance, so the
        // coins drop only by the three power-up prices.
        Assert.Equal(10000 - 300 - 900 - 2000, MasterDataSaver.nCoins);
    }
}
