/*
 * Saves a level and a coin count in PlayerPrefs, boots the game from the splash, and checks that
 * the lobby opens with those values loaded, PlayFab signed in and the PlayFab id shown.
 */
using PlayFab;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheSplashLoadsTheSavedPlayerSignsInAndOpensTheLobby()
    {
        Game.Reset();
        PlayerPrefs.SetInt("level", 3);
        PlayerPrefs.SetInt("nCoins", 1234);
        PlayerPrefs.Save();
        Game.Boot();
        Assert.Equal("Lobby", Game.Scene);
        Assert.Equal(3, MasterDataSaver.level);
        Assert.Equal(1234, MasterDataSaver.nCoins);
        Assert.True(PlayFabClientAPI.IsClientLoggedIn());
        Assert.Equal(MasterDataSaver.PlayFabId, Game.Find<UnityEngine.UI.Text>("playfabID").text);
        Game.NoErrors();
    }
}
