/*
 * Drives whole rounds of the game through scene messages, taps and waits, then checks the static
 * managers and scene objects the round leaves behind. Game.Round(n) opens a round with n cards.
 * The helpers below find a card object, pick one of its cells and read a cell's board position
 * from its name. The tests read shared static state such as the SummaryManager and
 * BallMovementManager counters, so each assertion sees values the round has just set.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
    /// <summary>
    /// Returns null when no object named "Card"+i exists. In these tests a one-card round uses
    /// Card0, while two-, three- and four-card rounds number their cards from 1.
    /// </summary>
    static GamePlay Card(int i) { return Game.Find("Card" + i)?.GetComponent<GamePlay>(); }

    /// <summary>
    /// Takes the first cell that Game.Cells gives for the flag. The tests pass true to get a cell
    /// that daubs properly and false to get one that gives a bad daub.
    /// </summary>
    static Button Cell(GamePlay card, bool called) { return Game.Cells(card, called).First(); }

    /// <summary>
    /// Reads the first and third characters of the cell name as digits, so a name made of '3', any
    /// separator and '4' gives x=3, y=4. This only works for single-digit coordinates.
    /// </summary>
    static Position At(Button cell) { return new Position { x = cell.name[0] - '0', y = cell.name[2] - '0' }; }

    [Fact]
    public void RoomsAndCardCountLeadIntoARoundWithThoseCards()
    {
        Game.Start();
        // Level 3 is set before the level selection scene loads, so that scene shows three
        // unlocked rooms.
        MasterDataSaver.level = 3;
        Game.Send("Lobby", "LoadScene", "levelSelectionScene");
        Host.Wait(0.1f);
        Assert.Equal(19, ScrollSystem4LevelUnlock.levels.Length);
        Assert.Equal(3, ScrollSystem4LevelUnlock.GetRoomValue());
        Game.Send("Rooms", "NextScreen");
        Game.Send("Rooms", "NextScreen");
        // After two NextScreen steps the Rome room is current.
        Assert.Equal("Rome", ScrollSystem4LevelUnlock.levelName);
        // Of the 19 room objects, only the current one stays active.
        Assert.Equal(new[] { "Rome" }, ScrollSystem4LevelUnlock.levels.Where(l => l.activeSelf).Select(l => l.name));
        Game.Send("Rooms", "NextScreen");
        Assert.Equal("San Francisco", ScrollSystem4LevelUnlock.levelName);
        // A fourth NextScreen moves past San Francisco, and the round that follows is asserted to
        // be in Paris.
        Game.Send("Rooms", "NextScreen");
        Game.Send("Rooms", "PlayBtnFunctionality");
        Host.Wait(0.1f);
        Assert.Equal("cardSelection", Game.Scene);
        Game.Send("CardSelection", "OnClickCardBtn", "3");
        Host.Wait(0.2f);
        Assert.Equal("playScene_4card", Game.Scene);
        Assert.Equal("Paris", GameState.currentCity);
        Assert.Equal(3, SummaryManager.nCardPlaying);
        // With three cards the objects are Card1 to Card3, so Card0 and Card4 must not exist.
        Assert.Null(Card(0));
        Assert.Null(Card(4));
        for (int i = 1; i <= 3; i++)
        {
            int[,] numbers = Card(i).onBoardList;
            // The first index picks a band of 15 numbers. For example, c=7 checks numbers[1,2],
            // which must lie between 16 and 30.
            for (int c = 0; c < 25; c++) Assert.InRange(numbers[c / 5, c % 5], c / 5 * 15 + 1, c / 5 * 15 + 15);
            // The centre cell is the free space and shows no number.
            Assert.Equal(string.Empty, Card(i).generatedBtns[2, 2].GetComponentInChildren<Text>().text);
            // Each card starts with six cells holding a power-up.
            Assert.Equal(6, Enumerable.Range(0, 25).Count(c => Card(i).cardPowerupManagerInst.GetPowerupAtPosition(c / 5, c % 5) != PowerUp.None));
        }
        Game.NoErrors();
    }

    [Fact]
    public void BallsComeEveryOneAndAHalfSecondsMarkedOnTheBoardUntilTheExtraBallOffer()
    {
        Game.Round(2);
        // The first ball is already out when the round opens.
        Assert.Equal(1, BallMovementManager.ballCalledIndex);
        string bingosLeft = Game.Find<Text>("bingoLeftText").text;
        Host.Wait(1.5f);
        Assert.Equal(2, BallMovementManager.ballCalledIndex);
        // Index 1 is the ball that has just arrived, the second in the call list.
        int number = BallMovementManager.callListInBallMove[1];
        Assert.Equal(number + " _ball", Game.Find<Transform>("parentPanel").GetChild(1).name);
        GameObject cell = GameController.allNumbers.First(n => n.name == number.ToString());
        Color[] columns = { Color.red, Color.yellow, Color.green, Color.gray, Color.cyan };
        // The colour comes from the number's band of 15. For example, 47 gives (47-1)/15 = 3,
        // which is gray.
        Assert.Equal(columns[(number - 1) / 15], cell.GetComponent<Image>().color);
        Assert.Contains("Sound: " + number, Game.Log);
        Host.Wait(12);
        // After 12 more seconds no bingo has been used, so the count is unchanged.
        Assert.Equal(bingosLeft, Game.Find<Text>("bingoLeftText").text);
        Host.Wait(24);
        // By now 37.5 seconds have passed, which would be about 25 more balls at one every 1.5 s.
        // The index stops at 25, the length of the call list, and the extra-ball offer opens.
        Assert.Equal(25, BallMovementManager.ballCalledIndex);
        Assert.Equal("0", Game.Find<Text>("bingoLeftText").text);
        Assert.True(Game.Find("extraBallPanel").activeSelf);
        Game.NoErrors();
    }

    [Fact]
    public void DaubsMarkCalledNumbersCollectBonusesAndShowBadDaubs()
    {
        Game.Round(1);
        // Six seconds let about four more balls come out, so there is a called number to daub.
        Host.Wait(6);
        GamePlay card = Card(0);
        Button good = Cell(card, true);
        Position at = At(good);
        // A treasure chest is placed under the called cell, so daubing that cell must collect it.
        card.cardPowerupManagerInst.SetBonusAtPosition(PowerUp.TreasureChest, at);
        int chests = SummaryManager.nTreasureChest;
        Game.Tap(good.name);
        Assert.True(card.resultIns.getValueFromResult(at.x, at.y));
        Assert.Equal(1, SummaryManager.nDaubs);
        Assert.Equal(chests + 1, SummaryManager.nTreasureChest);
        Assert.Equal(card.spriteToSetOnClick, good.image.sprite);
        // Tapping a cell that is already daubed counts nothing more.
        Game.Tap(good.name);
        Assert.Equal(1, SummaryManager.nDaubs);

        Button bad = Cell(card, false);
        Game.Tap(bad.name);
        Assert.Equal(card.badDubSprite, bad.image.sprite);
        // A second tap on a bad daub clears the bad sprite. The board result stays false
        // throughout.
        Game.Tap(bad.name);
        Assert.NotEqual(card.badDubSprite, bad.image.sprite);
        Assert.False(card.resultIns.getValueFromResult(At(bad).x, At(bad).y));

        // Clicking the free centre does not count as a daub.
        card.generatedBtns[2, 2].onClick.Invoke();
        Assert.Equal(1, SummaryManager.nDaubs);
        Game.NoErrors();
    }

    [Fact]
    public void ABingoCallWinsWithALineAndEndsTheRoundWhenEveryCardHasOne()
    {
        Game.Round(2);
        for (int i = 1; i <= 2; i++)
        {
            // Marking all five cells of the first row gives the card a line before bingo is
            // called.
            for (int c = 0; c < 5; c++) Card(i).resultIns.setValueToResult(0, c);
            Game.Send("Card" + i, "checkBingo");
            Assert.True(Card(i).winnerPanel.activeSelf);
        }
        Assert.Equal(2, SummaryManager.nBingo);
        // The round ends only once every card has its bingo.
        Assert.True(SummaryManager.isGameOver);
        // The summary scene loads about two seconds after the round ends.
        Host.Wait(2);
        Assert.Equal("summeryScene", Game.Scene);
        Game.NoErrors();
    }

    [Fact]
    public void ABingoCallWithoutALineShowsTheLoserCountdownAndCountsIt()
    {
        Game.Round(1);
        Game.Send("Card0", "checkBingo");
        GameObject loser = Card(0).loserPanel;
        Assert.True(loser.activeSelf);
        // Calling bingo without a line starts a countdown from 3 that ticks once a second. The
        // panel is gone after 3.1 s, and the bad call is counted once.
        Assert.Equal("3", loser.GetComponentInChildren<Text>().text);
        Host.Wait(1);
        Assert.Equal("2", loser.GetComponentInChildren<Text>().text);
        Host.Wait(2.1f);
        Assert.False(loser.activeSelf);
        Assert.Equal(1, SummaryManager.badBingoCalled);
        Assert.False(Card(0).winnerPanel.activeSelf);
    }

    [Fact]
    public void CardsSwitchInPairsTheBoardTogglesAndHomeIsLevelSelection()
    {
        Game.Round(4);
        GameController game = Game.Find<GameController>("GameController");
        Vector3 shown = game.card1n2.transform.position;
        // Four cards show two at a time. The button moves cards 3 and 4 into the place held by
        // cards 1 and 2.
        Game.Tap("showcardBtn");
        Assert.Equal(shown, game.card3n4.transform.position);
        Assert.NotEqual(shown, game.card1n2.transform.position);
        Assert.True(game.cardIndicator34.gameObject.activeSelf);
        // The arrow moves the first pair back.
        Game.Tap("switchCardArrowBtn");
        Assert.Equal(shown, game.card1n2.transform.position);
        Game.Send("GameController", "TogleShowingNumber");
        Assert.True(game.showNumber.activeSelf);
        Assert.False(game.showInfo.activeSelf);
        Game.Send("GameController", "BackToHome");
        Assert.Equal("levelSelectionScene", Game.Scene);

        // With only two cards there is nothing to switch, so the button is hidden.
        Game.Round(2);
        Assert.False(Game.Find("showcardBtn").activeSelf);
    }

    [Fact]
    public void AutoDaubDaubsTheLastCardsAndTheBingoFinderCallsTheBingo()
    {
        // With an auto-daub count of 1, only the last card is daubed by itself.
        Game.Round(2, 1, () => AutoDaubManager.toAutoDaub = 1);
        Host.Wait(9);
        foreach (int i in new[] { 1, 2 })
        {
            bool[] daubed = Game.Cells(Card(i)).Select(b => Card(i).resultIns.getValueFromResult(At(b).x, At(b).y)).ToArray();
            // Every cell that Game.Cells yields is daubed on card 2 and none on card 1.
            Assert.All(daubed, d => Assert.Equal(i == 2, d));
        }

        AutoDaubManager.isBingoFinderActive = true;
        GamePlay first = Card(1);
        Button cell = Cell(first, true);
        // The whole row of the called cell is filled, and then that cell is cleared. Tapping it
        // completes the line, and the active bingo finder then calls the bingo without a
        // checkBingo message.
        for (int c = 0; c < 5; c++) first.resultIns.setValueToResult(At(cell).x, c);
        first.resultIns.items[At(cell).x, At(cell).y] = false;
        Game.Tap(cell.name);
        Assert.True(first.winnerPanel.activeSelf);
        Game.NoErrors();
    }

}
