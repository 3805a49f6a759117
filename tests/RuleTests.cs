/*
 * Checks game rules on objects built directly: line counting on a result board, splitting the 75
 * balls into called and spare balls, drawing a card, XP needed per level, whether a ball counts as
 * called, and how the power-up pools fill a card. Board turns cell indexes 0–24 into first and
 * second board coordinates by cell/5 and cell%5. The tests in RoundRuleTests reuse a live one-card
 * round.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Each index is marked at [cell/5, cell%5]. For example, 13 marks [2,3].
    /// </summary>
    static Result Board(params int[] cells)
    {
        var result = new Result();
        result.ResetResultBoard();
        foreach (int cell in cells) result.setValueToResult(cell / 5, cell % 5);
        return result;
    }

    [Fact]
    public void CountBingoCountsRowsColumnsDiagonalsAndCornersWithTheFreeCentre()
    {
        Assert.Equal(0, Board().CountBingo());
        Assert.Equal(1, Board(0, 1, 2, 3, 4).CountBingo());
        Assert.Equal(1, Board(1, 6, 11, 16, 21).CountBingo());
        // Cells 10, 11, 13 and 14 leave out 12, the centre, and this still counts as a line
        // because the centre is free.
        Assert.Equal(1, Board(10, 11, 13, 14).CountBingo());
        // This diagonal also relies on the free centre at 12.
        Assert.Equal(1, Board(0, 6, 18, 24).CountBingo());
        Assert.Equal(1, Board(4, 8, 16, 20).CountBingo());
        // Corners also make two diagonals with the centre only when the rest are daubed.
        Assert.Equal(1, Board(0, 4, 20, 24).CountBingo());
        Assert.Equal(3, Board(0, 4, 20, 24, 6, 8, 16, 18).CountBingo());
        // Four of the five cells in a row are not a bingo.
        Assert.False(Board(0, 1, 2, 3).CheckIfBingo());
    }

    [Fact]
    public void CallListSplitsOneToSeventyFiveIntoTwentyFiveCalledAndFiftySpare()
    {
        Game.Reset();
        CallListGenerator.Awake1();
        int[] called = CallListGenerator.GetCallList(), spare = CallListGenerator.GetOffCallList();
        Assert.Equal(25, called.Length);
        Assert.Equal(50, spare.Length);
        // Together the two lists hold each number from 1 to 75 exactly once.
        Assert.Equal(Enumerable.Range(1, 75), called.Concat(spare).OrderBy(n => n));
    }

    [Theory]
    [InlineData("01", true)]
    [InlineData("00", false)]
    public void CardsKeepTheirColumnsAndBingoOrNotAsDrawn(string willBingoList, bool bingo)
    {
        Game.Reset();
        CallListGenerator.Awake1();
        // The stored willBingoList value decides the outcome: with "01" the drawn card must reach
        // a bingo from the call list, and with "00" it must not.
        PlayerPrefs.SetString("willBingoList", willBingoList);
        int[,] card = new NumberGenerator().GetOnBoardList();
        var numbers = Enumerable.Range(0, 25).Select(i => card[i / 5, i % 5]).ToList();
        Assert.Equal(25, numbers.Distinct().Count());
        for (int i = 0; i < 25; i++) Assert.InRange(numbers[i], i / 5 * 15 + 1, i / 5 * 15 + 15);
        int[] called = CallListGenerator.GetCallList();
        // Only the cells whose number is in the called list are marked, to mimic a player who
        // daubs every called ball.
        Result daubed = Board(Enumerable.Range(0, 25).Where(i => called.Contains(numbers[i])).ToArray());
        Assert.Equal(bingo, daubed.CheckIfBingo());
    }

    [Fact]
    public void LevelsNeedRisingTotalsOfXp()
    {
        // Level 0 needs no XP and level 1 needs 30. From there the amount rises strictly up to
        // level 60.
        Assert.Equal(0, LevelProgressController.CalculateXpsForNextLevel(0));
        Assert.Equal(30, LevelProgressController.CalculateXpsForNextLevel(1));
        for (int level = 1; level < 60; level++)
            Assert.True(LevelProgressController.CalculateXpsForNextLevel(level + 1) > LevelProgressController.CalculateXpsForNextLevel(level));
    }
}

public class RoundRuleTests
{
    [Fact]
    public void OnlyBallsAlreadyDrawnCountAsCalled()
    {
        BallMovementManager.callListInBallMove = new System.Collections.Generic.List<int> { 5, 6, 7 };
        BallMovementManager.ballCalledIndex = 2;
        // Only positions below ballCalledIndex count. With index 2, the number 6 at position 1
        // counts, while 7 at position 2 does not.
        Assert.True(BallMovementManager.CheckIfBallCalled(6));
        Assert.False(BallMovementManager.CheckIfBallCalled(7));
    }

    [Fact]
    public void BonusAndDaubPoolsNeverReuseACellAndFlagAFullCard()
    {
        Game.Round(1);
        GamePlay card = Game.Find<GamePlay>("Card0");
        CardPowerupManager pools = card.cardPowerupManagerInst;
        for (int i = 0; i < 12; i++) pools.SetAPowerup(PowerUp.CoinBoost);
        // After twelve more calls, all 24 non-centre cells hold a power-up, and the card is
        // flagged as bonus-complete.
        Assert.Equal(24, Enumerable.Range(0, 25).Count(c => pools.GetPowerupAtPosition(c / 5, c % 5) != PowerUp.None));
        Assert.Equal(1, GamePowerupManager.isBonusComplete[0]);
        Assert.Equal(0, GamePowerupManager.isDaubComplete[0]);
        for (int i = 0; i < 24; i++) pools.SetAPowerup(PowerUp.SingleDaub);
        // Each SingleDaub daubs a new cell, so 24 calls daub the whole card and form a bingo.
        Assert.Equal(24, SummaryManager.nDaubs);
        Assert.Equal(1, GamePowerupManager.isDaubComplete[0]);
        Assert.True(card.resultIns.CheckIfBingo());
        // With no cell left, another daub changes nothing.
        pools.SetAPowerup(PowerUp.SingleDaub);
        Assert.Equal(24, SummaryManager.nDaubs);
    }
}
