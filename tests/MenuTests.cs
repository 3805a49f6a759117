/*
 * Drives the menus through Game.Send and Game.Tap and checks what becomes active or what text
 * shows. The checks cover the profile's stats, tutorial, panels and story, the loading screen, the
 * leaderboard rows, the level tutorial arrows and tournament mode. The Facebook share, invite and
 * payment calls are checked through the log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Reads the Text component on the first object with that name in the active scene.
    /// </summary>
    static string Text(string name) { return Game.Find<Text>(name).text; }

    [Fact]
    public void TheProfileRefreshesItsStatsAndStartsTheTutorialAndTheStory()
    {
        Game.Reset();
        // The collection entry is written before booting so the profile reads it at start and
        // names the collection.
        PlayerPrefs.SetString("collParis", "0-1-2-3-4");
        PlayerPrefs.Save();
        Game.Boot();
        Assert.Equal("Paris", Text("collectionText"));
        Assert.Equal("2000", Text("coinsText"));
        MasterDataSaver.nCoins = 4321;
        // The new nCoins shows in the label within 2.1 s, so the profile refreshes its stats while
        // running, not only at start.
        Host.Wait(2.1f);
        Assert.Equal("4321", Text("coinsText"));

        Game.Send("Profile", "StartTutorial");
        Assert.True(Game.Find("tutorialPopUp").activeSelf);
        Game.Send("Lobby", "LoadScene", "levelSelectionScene");
        // Calling StartTutorial from level selection brings the game back to the Lobby with the
        // tutorial pop-up open, yet leaves isTutorialOn false.
        Game.Send("Profile", "StartTutorial");
        Host.Wait(0.1f);
        Assert.Equal("Lobby", Game.Scene);
        Assert.True(Game.Find("tutorialPopUp").activeSelf);
        Assert.False(TutorialPopUpController.isTutorialOn);

        Game.Send("Profile", "OpenPanel", "Leaderboard");
        Assert.True(Game.Find("Leaderboard").activeSelf);
        Game.Send("Profile", "ClosePanel", "Leaderboard");
        Assert.False(Game.Find("Leaderboard").activeSelf);

        Game.Send("Profile", "LoadStoryData");
        GameObject story = Game.Find("Story");
        Assert.Equal("You are now seeing our story.", story.GetComponentInChildren<Text>().text);
        // After 1.5 s the story moves on to its next line; five seconds later the speech bubble
        // has shrunk to nothing and the cat is at y -600.
        Host.Wait(1.5f);
        Assert.StartsWith("More room you unlock", story.GetComponentInChildren<Text>().text);
        Transform bubble = Game.Find("SpeechBubble").transform;
        Assert.Equal(Vector3.one, bubble.localScale);
        Host.Wait(5);
        Assert.Equal(Vector3.zero, bubble.localScale);
        Assert.Equal(-600, Game.Find("cat").transform.position.y);
        Game.NoErrors();
    }

    [Fact]
    public void TheLoadingScreenShowsTheRoomAndItsStory()
    {
        Game.Start();
        // Game.Reset sets the current city, so the loading screen's background sprite carries that
        // city's name.
        Assert.Equal("San Francisco", Game.Find<Image>("BG").sprite.name);
        Game.Send("LoadingGui", "LoadStoryData", "0");
        Host.Wait(1.6f);
        Assert.StartsWith("Remember to use the PowerUp", Game.Find("Story").GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void TheLeaderboardListsTenPlayersWhoseRowsToggleTheirViews()
    {
        Game.Start();
        Game.Send("Profile", "OpenPanel", "Leaderboard");
        Host.Wait(0.1f);
        LeaderboardPlayer[] rows = Game.Find("playersParent").GetComponentsInChildren<LeaderboardPlayer>();
        // Rows are named 1 to 10 in order, so row 4 is index 3 and is addressed by the name "4"
        // below.
        Assert.Equal(Enumerable.Range(1, 10).Select(i => i.ToString()), rows.Select(r => r.name));
        Assert.Equal("player4", rows[3].nameText.text);
        Assert.InRange(int.Parse(rows[3].levelText.text), 10, 43);
        // The total shown is the sum of the three round scores.
        Assert.Equal((int.Parse(rows[3].r1scoreText.text) + int.Parse(rows[3].r2scoreText.text) + int.Parse(rows[3].r3scoreText.text)).ToString(), rows[3].totalScoreText.text);
        Assert.True(rows[3].defaultView.activeSelf);
        Game.Send("4", "ToglePlayerScoreView");
        Assert.True(rows[3].RoundDetailsView.activeSelf);
        Assert.False(rows[3].defaultView.activeSelf);
        // Toggling changes only the row it was sent to; the next row keeps its default view, and a
        // second toggle switches back.
        Assert.True(rows[4].defaultView.activeSelf);
        Game.Send("4", "ToglePlayerScoreView");
        Assert.True(rows[3].defaultView.activeSelf);
        Game.Send("Leaderboard", "CloseLeaderboard");
        Assert.False(Game.Find("Leaderboard").activeSelf);
    }

    [Fact]
    public void TheLevelTutorialAndTournamentModeInLevelAndCardSelection()
    {
        Game.Start();
        Game.Send("Lobby", "LoadScene", "levelSelectionScene");
        Assert.False(Game.Find("playBtnIndicationArrow").activeSelf);
        Game.Send("LevelTutorial", "OnClickLevelSelection");
        Assert.False(Game.Find("levelBtnIndicationArrow").activeSelf);
        Assert.True(Game.Find("playBtnIndicationArrow").activeSelf);
        Game.Send("LevelTutorial", "OnClickPlayBtn");
        Assert.False(Game.Find("playBtnIndicationArrow").activeSelf);
        Game.Tap("tournamentBtn");
        // Tournament mode hides the left arrow and the collection button and shows the tournament
        // panel; the back button clears the flag again.
        Assert.True(TournamentSelection.isTournament);
        Assert.False(Game.Find("leftArrow").activeSelf);
        Assert.False(Game.Find("collectionBtn").activeSelf);
        Assert.True(Game.Find("tournamentPanel").activeSelf);
        Game.Tap("tournamentBackBtn");
        Assert.False(TournamentSelection.isTournament);
        Assert.True(Game.Find("rightArrow").activeSelf);
        Game.Tap("tournamentBtn");
        Game.Send("Rooms", "PlayBtnFunctionality");
        Assert.True(Game.Find("tournamentCanvus").activeSelf);
        Assert.True(Game.Find("grandPrize").activeSelf);
        foreach (string panel in new[] { "PrizeDetails", "Rules", "Leaderboard" })
            Game.Send("TournamentCards", "Show" + panel);
        Assert.True(Game.Find("prizeDetails").activeSelf && Game.Find("rulesDetails").activeSelf && Game.Find("leaderboard").activeSelf);
        Game.Send("TournamentCards", "CloseTournament");
        Assert.Equal("levelSelectionScene", Game.Scene);
        Game.Tap("tournamentBtn");
        Game.Send("Rooms", "PlayBtnFunctionality");
        Assert.True(Game.Find("tournamentCanvus").activeSelf);
        // The grand prize shows only the first time the tournament cards open in a run, which is
        // why Game.Reset clears TournamentCardSelection's isOpenedBefore.
        Assert.False(Game.Find("grandPrize").activeSelf);
    }

    [Fact]
    public void FacebookShareInviteAndChallengeHandOverTheirLinkAndTexts()
    {
        Game.Start();
        Game.Send("Facebook", "FBShare");
        Game.Send("Facebook", "FBInvite");
        Game.Send("Facebook", "FBInviteSimple");
        Assert.Contains("Facebook share: https://share-server.example/sharing/share.php", Game.Log);
        // FBInvite and FBInviteSimple each send the same request text, hence the count of two.
        Assert.Equal(2, Game.Log.Count(l => l == "Facebook app request: Play Bingo Dauber with me!: Bingo Dauber is Awesome! Check it out."));
        Game.Send("Shop", "PurchaseGems", "140");
        Assert.Contains("Facebook pay: https://payments-server.example/payments/140Gems.php not paid", Game.Log);
        // An unpaid gem purchase leaves the gems at the default of 50.
        Assert.Equal(50, MasterDataSaver.nGems);
    }
}
