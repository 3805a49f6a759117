/*
 * Plays a one-card round to its summary screen, then follows each way out of the summary:
 * continuing, opening chests with keys or gems, skipping chests, and levelling up. RoundToSummary
 * takes an optional set-up that Game.Round runs, and the tests set SummaryManager.nTreasureChest
 * before continuing to choose whether the chest pop-up appears. SummaryRuleTests calls the static
 * SummaryManager and collection methods directly and restores any static value that later tests
 * depend on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SummaryTests
{
    /// <summary>A one-card round with two daubs, skipped to its summary.</summary>
    static void RoundToSummary(System.Action setUp = null)
    {
        Game.Round(1, 1, setUp);
        // The 15-second wait lets enough balls come out that the card has called cells to daub.
        Host.Wait(15);
        // ToList takes the two cells before any click changes the board.
        foreach (Button cell in Game.Cells(Game.Find<GamePlay>("Card0")).Take(2).ToList())
            cell.onClick.Invoke();
        Game.Send("GameManager", "SkipExtraBall");
        // Skipping the extra ball ends the round, and the summary scene loads about two seconds
        // later.
        Host.Wait(2.1f);
        Assert.Equal("summeryScene", Game.Scene);
    }

    static string Text(string name) { return Game.Find<Text>(name).text; }

    [Fact]
    public void TheSummaryShowsTheRoundAndContinueSubmitsTheScore()
    {
        RoundToSummary();
        // The round's two daubs are shown as 4 XP.
        Assert.Equal("4", Text("xpsPanel"));
        Assert.Equal("2", Text("daubsPanel"));
        Assert.Equal("1", Text("level"));
        Assert.Equal("San Francisco", Game.Find<Image>("BG").sprite.name);
        // With no chest, continuing skips the chest pop-up and goes straight to card selection.
        SummaryManager.nTreasureChest = 0;
        // The expected count is the keys held plus the keys won in the round.
        int keys = MasterDataSaver.nKeys + SummaryManager.nKey;
        Game.Send("Summary", "OnClickSummaryContinueBtn");
        Host.Wait(0.1f);
        Assert.Equal("cardSelection", Game.Scene);
        // Continuing takes the card's cost in bingo tickets.
        Assert.Equal(98, MasterDataSaver.nBingoTickets);
        Assert.Equal(4, MasterDataSaver.nXps);
        Assert.Equal(keys, MasterDataSaver.nKeys);
        Assert.Equal(1, MasterDataSaver.cardsPlayed);
        Assert.Equal(2, PlayerPrefs.GetInt("daubs"));
        Assert.Contains("PlayFab: UpdatePlayerStatistics level=1,bingoTicket=9901,cardPlayed=1,key=" + keys, Game.Log);
        Game.NoErrors();
    }

    [Fact]
    public void ChestsOpenWithKeysThenTheCollectionItemShows()
    {
        RoundToSummary();
        SummaryManager.nTreasureChest = 1;
        PlayerPrefs.SetString("chestOpeningBonusList", "07");
        Game.Send("Summary", "OnClickSummaryContinueBtn");
        Assert.True(Game.Find("chestOpenPromotion").activeSelf);
        Assert.Equal("1", Text("TreasureToOpen"));
        Game.Send("Summary", "OnClickChestOpenBtn", "chestOpenBtn");
        // Opening one chest uses one of the 35 keys.
        Assert.Equal(34, MasterDataSaver.nKeys);
        Assert.True(Game.Find("openedChest").activeSelf);
        Assert.True(Game.Find("continueBtn").activeSelf);
        Assert.Contains("GameAnalytics: OpenChest 1", Game.Log);
        Assert.True(SummaryManager.collectionItems >= 1);
        Game.Send("Summary", "ContinueOpenedChest");
        Assert.True(Game.Find("collectionScreen").activeSelf);
        // The collection screen has one child per item in the '-'-separated list, plus itself.
        Assert.Equal(MasterDataSaver.collSanFrancisco.Split('-').Length, Game.Find("collectionScreen").GetComponentsInChildren<Transform>().Length - 1);
        Assert.Equal(MasterDataSaver.collSanFrancisco, PlayerPrefs.GetString("collSanFrancisco"));
        Game.Send("Summary", "ContinueCollection", "collectionScreen");
        Host.Wait(0.1f);
        Assert.Equal("cardSelection", Game.Scene);
        Game.NoErrors();
    }

    [Fact]
    public void ChestsOpenByGemsOrAreSkippedAndTooFewGemsOpenTheShop()
    {
        RoundToSummary();
        SummaryManager.nTreasureChest = 2;
        Game.Send("Summary", "OnClickSummaryContinueBtn");
        MasterDataSaver.nGems = 1;
        // With one gem the shop opens and both chests stay closed.
        Game.Send("Summary", "ChestOpenByGemsBtn");
        Assert.True(Game.Find("Shop").activeSelf);
        Assert.Equal(2, SummaryManager.nTreasureChest);
        MasterDataSaver.nGems = 50;
        Game.Send("Summary", "ChestOpenByGemsBtn");
        // Fifty gems open both chests for one gem each.
        Assert.Equal(48, MasterDataSaver.nGems);
        Assert.Equal(0, SummaryManager.nTreasureChest);
        Assert.True(Game.Find("openedChest").activeSelf);

        RoundToSummary();
        SummaryManager.nTreasureChest = 2;
        Game.Send("Summary", "OnClickSummaryContinueBtn");
        Game.Send("Summary", "OnClickChestOpenSkipBtn", "chestOpenSkipBtn");
        // Skipping records zero chests opened and keeps the chest count.
        Assert.Contains("GameAnalytics: OpenChest 0", Game.Log);
        Assert.Equal(2, SummaryManager.nTreasureChest);
        Host.Wait(0.1f);
        Assert.Equal("cardSelection", Game.Scene);
    }

    [Fact]
    public void EnoughXpLevelsUpOnceWithItsBonusAndPopUp()
    {
        // 29 XP plus the 4 from the round gives 33, which passes the 30 that level 1 needs.
        RoundToSummary(() => MasterDataSaver.nXps = 29);
        SummaryManager.nTreasureChest = 0;
        int coins = MasterDataSaver.nCoins + SummaryManager.nCoins;
        Game.Send("Summary", "OnClickSummaryContinueBtn");
        Assert.Equal(2, MasterDataSaver.level);
        // The level-up adds a 500-coin bonus on top of the round's coins.
        Assert.Equal(coins + 500, MasterDataSaver.nCoins);
        Assert.True(Game.Find("levelupScreen").activeSelf);
        Assert.Equal("2", Text("levelupLevelText"));
        Game.Send("Summary", "ContinueLevelup", "levelupScreen");
        Host.Wait(0.1f);
        Assert.Equal("cardSelection", Game.Scene);
    }
}

public class SummaryRuleTests
{
    [Fact]
    public void ThePayoutFollowsTheCardCostAndChestsDrawFromTheRewardPool()
    {
        Game.Start();
        SummaryManager.ResetSummary();
        // A card cost of 10 sets the round payout that follows. Bingo tickets, XP and coins are
        // checked against it.
        SummaryManager.cardCost = 10;
        SummaryManager.SetGameOver();
        MasterDataSaver.nBingoTickets = 150;
        MasterDataSaver.nKeys = MasterDataSaver.nPowerUps = 0;
        PlayerPrefs.SetString("chestOpeningBonusList", "0123456");
        // Six chests draw from the reward pool stored in chestOpeningBonusList, giving one gem,
        // one power-up and one key.
        for (int i = 0; i < 6; i++) SummaryManager.GetATreasure();
        Assert.Equal(7, SummaryManager.nBingoTickets);
        Assert.InRange(SummaryManager.nXps, 1, 2);
        Assert.InRange(SummaryManager.nCoins, 60, 80);
        Assert.Equal(1, SummaryManager.nGems);
        Assert.Equal(1, SummaryManager.powerupByOpeningTreasure);
        Assert.Equal(1, SummaryManager.nKey);
        // cardCost is static, so it is set back to 2 for later tests in the same process.
        SummaryManager.cardCost = 2;
    }

    [Fact]
    public void ChestsOpenOnlyForTheKeysHeld()
    {
        Game.Start();
        SummaryManager.ResetSummary();
        SummaryManager.nTreasureChest = 3;
        MasterDataSaver.nKeys = 1;
        // One key opens one of three chests.
        SummaryManager.OpenTreasureChest();
        Assert.Equal(2, SummaryManager.nTreasureChest);
        Assert.Equal(0, MasterDataSaver.nKeys);
        MasterDataSaver.nKeys = 10;
        // Only the two chests left are opened, so 10 keys drop to 8.
        SummaryManager.OpenTreasureChest();
        Assert.Equal(0, SummaryManager.nTreasureChest);
        Assert.Equal(8, MasterDataSaver.nKeys);
    }

    [Fact]
    public void AFullCollectionTakesNoMoreItems()
    {
        Game.Reset();
        collectionPopUpScript.currentCityName = "New York City";
        MasterDataSaver.collNewYorkCity = "4-0-2-1";
        // The missing item 3 is added, which leaves New York City with five items and no more
        // room.
        Assert.True(collectionPopUpScript.SetACollectionItem());
        Assert.Equal("4-0-2-1-3", MasterDataSaver.collNewYorkCity);
        Assert.False(collectionPopUpScript.SetACollectionItem());
        Assert.Equal("New York City", collectionPopUpScript.GetRoomCompletedCollectionText());
        // The collection is static and is cleared for later tests.
        MasterDataSaver.collNewYorkCity = string.Empty;
    }

    [Fact]
    public void ASubmitGainsOneLevelAtMost()
    {
        Game.Start();
        SummaryManager.ResetSummary();
        MasterDataSaver.nXps = 1000;
        // 1000 XP would cover several levels, yet a single submit moves from level 1 to 2 only.
        SummaryManager.SubmitFinalScore();
        Assert.Equal(2, MasterDataSaver.level);
        Assert.True(SummaryManager.isLevelup);
    }
}
