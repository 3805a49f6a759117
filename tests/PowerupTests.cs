/*
 * Plays rounds with chosen power-up stocks to check the power-up bar. Four daubs fill it, and
 * consuming it applies its power-up to each card that can take it and starts a cooldown. Gems fill
 * it at once, an instant bingo lands on a cell whose daub wins, and extra balls cost gems up to a
 * limit. Counts are held in MasterDataSaver for the saved stock and in GamePowerupManager's
 * statics for the round, with UpdatePowerupData copying them back. PowerupRuleTests checks how
 * chest openings and purchases split among the five kinds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PowerupTests
{
    /// <summary>
    /// Used as Game.Round's setUp, which runs after Game.Start has reset the data to defaults and
    /// before the round begins, so these are the counts the round reads.
    /// </summary>
    static void Stock(int singleDaub, int doubleDaub, int treasureChest, int coinBoost, int instantBingo)
    {
        MasterDataSaver.singleDaub = singleDaub;
        MasterDataSaver.doubleDaub = doubleDaub;
        MasterDataSaver.treasureChest = treasureChest;
        MasterDataSaver.coinBoost = coinBoost;
        MasterDataSaver.instantBingo = instantBingo;
    }

    /// <summary>
    /// Looked up on each use rather than kept, so a second Game.Round in one test reads the new
    /// scene's bar.
    /// </summary>
    static GamePowerupManager Bar { get { return Game.Find<GamePowerupManager>("GameManager"); } }

    [Fact]
    public void FourDaubsFillTheBarAndItsPowerUpGoesToEveryCardThenCoolsDown()
    {
        Game.Round(2, 1, () => Stock(0, 5, 0, 0, 0));
        Assert.Equal(Bar.doubleBoostIcon, Bar.powerupImage.sprite);
        Host.Wait(30);
        // These are the first four called cells across both cards; three daubs leave the bar short
        // of full and the fourth fills it.
        var called = new[] { 1, 2 }.SelectMany(i => Game.Cells(Game.Find<GamePlay>("Card" + i))).Take(4).ToList();
        foreach (Button cell in called.Take(3)) cell.onClick.Invoke();
        Assert.False(Bar.BarPowerupCunsumtionBtn.gameObject.activeSelf);
        called[3].onClick.Invoke();
        Assert.True(Bar.BarPowerupCunsumtionBtn.gameObject.activeSelf);
        Assert.Equal(1, Bar.slider.value);

        Game.Send("GameManager", "ConsumePowerup");
        Assert.False(Bar.BarPowerupCunsumtionBtn.gameObject.activeSelf);
        // Four daubs by hand plus a double daub on each of the two cards: 4 + 2 × 2 = 8.
        Assert.Equal(4 + 2 * 2, SummaryManager.nDaubs);
        Assert.Equal(4, GamePowerupManager.doubleDaub);
        Assert.Equal(Bar.placeHolder, Bar.powerupImage.sprite);
        // Right after use the slider counts a cooldown, between 3.5 and 3.9, and is 0 four seconds
        // later, when the icon returns.
        Assert.InRange(Bar.slider.value, 3.5f, 3.9f);
        Host.Wait(4);
        Assert.Equal(0, Bar.slider.value);
        Assert.Equal(Bar.doubleBoostIcon, Bar.powerupImage.sprite);
        // Copies the round's count back into the saved one, 5 − 1 = 4.
        GamePowerupManager.UpdatePowerupData();
        Assert.Equal(4, MasterDataSaver.doubleDaub);
        Game.NoErrors();
    }

    [Fact]
    public void WithNoPowerUpsTheBarShowsTheNoPowerUpPanel()
    {
        Game.Round(1, 1, () => Stock(0, 0, 0, 0, 0));
        Assert.Equal(Bar.placeHolder, Bar.powerupImage.sprite);
        Game.Send("GameManager", "ConsumePowerup");
        Assert.True(Bar.noPowerPanel.activeSelf);
    }

    [Fact]
    public void TwoGemsFillTheBarAtOnceAndTooFewOpenTheGemShop()
    {
        Game.Round(1, 1, () => Stock(0, 0, 0, 0, 3));
        // Two calls spend 2 gems in all, taking 50 to 48; they fill the bar and count one instant
        // use.
        Game.Send("GameManager", "InstantPowerupCompletion");
        Game.Send("GameManager", "InstantPowerupCompletion");
        Host.Wait(0.5f);
        Assert.Equal(48, MasterDataSaver.nGems);
        Assert.Contains("PlayFab: AddUserVirtualCurrency IP 2", Game.Log);
        Assert.True(Bar.BarPowerupCunsumtionBtn.gameObject.activeSelf);
        Assert.Equal(1, SummaryManager.nInstantPowerUsed);

        Game.Round(1, 1, () => Stock(0, 0, 0, 0, 3));
        // With 1 gem the call opens the gem shop instead and leaves the bar unfilled.
        MasterDataSaver.nGems = 1;
        Game.Send("GameManager", "InstantPowerupCompletion");
        Assert.True(Game.Find("Shop").activeSelf);
        Assert.Equal("30", Game.Find("Product1").transform.Find("AmountTxt").GetComponent<Text>().text);
        Assert.False(Bar.BarPowerupCunsumtionBtn.gameObject.activeSelf);
    }

    [Fact]
    public void AnInstantBingoPowerUpPlacesTheCellWhoseDaubBingoesTheCard()
    {
        Game.Round(1, 1, () => Stock(0, 0, 0, 0, 3));
        Game.Send("GameManager", "InstantPowerupCompletion");
        Host.Wait(0.5f);
        Game.Send("GameManager", "ConsumePowerup");
        GamePlay card = Game.Find<GamePlay>("Card0");
        // Cells are scanned row by row, index c giving row c / 5 and column c % 5, for the first
        // that holds an instant bingo.
        Position at = Enumerable.Range(0, 25).Select(c => new Position { x = c / 5, y = c % 5 })
            .First(p => card.cardPowerupManagerInst.GetPowerupAtPosition(p.x, p.y) == PowerUp.InstantBingo);
        Assert.Equal(card.gamePowerupManagerInst.PowerUpSprite4InstantBingo, card.generatedBtns[at.x, at.y].image.sprite);
        // Putting the cell's number at the head of the call list and setting the called index to 1
        // marks it as called, so the daub is accepted and wins the card.
        BallMovementManager.callListInBallMove.Insert(0, card.onBoardList[at.x, at.y]);
        BallMovementManager.ballCalledIndex = 1;
        card.generatedBtns[at.x, at.y].onClick.Invoke();
        Assert.True(card.winnerPanel.activeSelf);
        Assert.True(SummaryManager.isGameOver);
    }

    [Fact]
    public void CardsThatCannotTakeThePowerUpLeaveTheBarFull()
    {
        Game.Round(2, 1, () => Stock(0, 0, 0, 3, 0));
        Game.Send("GameManager", "InstantPowerupCompletion");
        Host.Wait(0.5f);
        // With both cards' bonus marked complete, no card can take the coin boost, so nothing is
        // spent and the bar stays full; freeing card 2 lets the next use spend one.
        GamePowerupManager.isBonusComplete[1] = GamePowerupManager.isBonusComplete[2] = 1;
        Game.Send("GameManager", "ConsumePowerup");
        Assert.Equal(3, GamePowerupManager.coinBoost);
        Assert.True(Bar.BarPowerupCunsumtionBtn.gameObject.activeSelf);
        GamePowerupManager.isBonusComplete[2] = 0;
        Game.Send("GameManager", "ConsumePowerup");
        Assert.Equal(2, GamePowerupManager.coinBoost);
    }

    [Fact]
    public void ExtraBallsCostTenGemsAndAddFiveSpareBallsUntilTheRoundIsSkippedOver()
    {
        Game.Round(1);
        // The offer is up by 37.5 s; 3 s later its countdown reads between 4 and 6.
        Host.Wait(37.5f);
        GameObject offer = Game.Find("extraBallPanel");
        Assert.True(offer.activeSelf);
        Host.Wait(3);
        Assert.InRange(int.Parse(Game.Find<Text>("ExtraBallCountDwnTmrTxt").text), 4, 6);
        Game.Send("GameManager", "ContinueWithExtraBall");
        Assert.False(offer.activeSelf);
        Assert.Equal(40, MasterDataSaver.nGems);
        Assert.Contains("PlayFab: AddUserVirtualCurrency EG 10", Game.Log);
        int[] spare = CallListGenerator.GetOffCallList();
        // Calls past the first 25 are the bought ones, and all five are among GetOffCallList's
        // numbers.
        int[] extra = BallMovementManager.callListInBallMove.Skip(25).ToArray();
        Assert.Equal(5, extra.Intersect(spare).Count());
        Host.Wait(7.6f);
        // After 25 + 5 = 30 balls have been called, the offer returns.
        Assert.Equal(30, BallMovementManager.ballCalledIndex);
        Assert.True(BallMovementManager.CheckIfBallCalled(extra[4]));
        Assert.True(offer.activeSelf);

        MasterDataSaver.nGems = 9;
        // With 9 gems, one short of the price, the shop opens; skipping then ends the round, and
        // the summary scene follows within 2.1 s.
        Game.Send("GameManager", "ContinueWithExtraBall");
        Assert.True(Game.Find("Shop").activeSelf);
        Game.Send("GameManager", "SkipExtraBall");
        Assert.True(Game.Find("roundOverPanel").activeSelf);
        Assert.True(SummaryManager.isGameOver);
        Host.Wait(2.1f);
        Assert.Equal("summeryScene", Game.Scene);
        Game.NoErrors();
    }

    [Fact]
    public void TheOfferCountsDownToTheEndOfTheRoundAndBuysAtMostNineTimes()
    {
        Game.Round(1);
        Host.Wait(46);
        Assert.True(Game.Find("roundOverPanel").activeSelf);

        Game.Round(1);
        MasterDataSaver.nGems = 1000;
        for (int i = 0; i < 10; i++) Game.Send("GameManager", "ContinueWithExtraBall");
        // Of ten purchases only nine go through: 25 + 9 × 5 = 70 calls, and the round is over.
        Assert.Equal(9, SummaryManager.nExtraBallTaken);
        Assert.Equal(70, BallMovementManager.callListInBallMove.Count);
        Assert.True(Game.Find("roundOverPanel").activeSelf);
    }
}

public class PowerupRuleTests
{
    [Fact]
    public void ChestAndPurchasePoolsGiveEachPowerUpInAFixedShareOfTen()
    {
        Game.Reset();
        GamePowerupManager.singleDaub = GamePowerupManager.doubleDaub = GamePowerupManager.treasureChest = GamePowerupManager.coinBoost = GamePowerupManager.instantBingo = 0;
        for (int i = 0; i < 10; i++) GamePowerupManager.AddAPowerupByOpeningTreasureChest();
        // From zero, ten chest openings give 2, 1, 3, 3 and 1 of single daub, double daub,
        // treasure chest, coin boost and instant bingo.
        Assert.Equal(new[] { 2, 1, 3, 3, 1 }, new[] { GamePowerupManager.singleDaub, GamePowerupManager.doubleDaub, GamePowerupManager.treasureChest, GamePowerupManager.coinBoost, GamePowerupManager.instantBingo });
        GamePowerupManager.AddAPowerupByPurchasing(10);
        // After ten purchased power-ups the saved counts end at twice those shares, 20 in all.
        Assert.Equal(new[] { 4, 2, 6, 6, 2 }, new[] { MasterDataSaver.singleDaub, MasterDataSaver.doubleDaub, MasterDataSaver.treasureChest, MasterDataSaver.coinBoost, MasterDataSaver.instantBingo });
        Assert.Equal(20, MasterDataSaver.nPowerUps);
    }
}
