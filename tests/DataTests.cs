/*
 * Checks that player data outlives a restart: values saved to PlayerPrefs come back on a second
 * boot in the same folder, and values pushed to PlayFab come back when the local save is gone. It
 * also checks that a failed sign-in still reaches the Lobby while later calls sign in, and that
 * broken or negative values are repaired. The tests share the static fields of MasterDataSaver and
 * ScrollSystem4LevelUnlock, so those that set room-progress or collection entries clear them
 * before they end.
 */
using PlayFab;
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void WhatOneRunSavesTheNextRunLoads()
    {
        Game.Start();
        MasterDataSaver.nGems = 77;
        MasterDataSaver.daubs = 12;
        MasterDataSaver.collParis = "1-2";
        MasterDataSaver.collCandyland = "4";
        ScrollSystem4LevelUnlock.clRoomProgressList[2] = 5;
        MasterDataSaver.saveDataToPlayerPref();
        // Besides the reset to defaults, the collection and progress entries are cleared by hand,
        // so the assertions below can pass only if the boot loads them back.
        MasterDataSaver.resetAllDataToDefaultValue();
        MasterDataSaver.collCandyland = string.Empty;
        ScrollSystem4LevelUnlock.clRoomProgressList[2] = 0;
        // The boot runs under a title id other than the one the values were saved with, so the
        // check rests on the save in this test's folder.
        PlayFabSettings.TitleId = "NEWTITLE";
        Game.Boot();
        Assert.Equal("Lobby", Game.Scene);
        Assert.Equal(77, MasterDataSaver.nGems);
        Assert.Equal(12, MasterDataSaver.daubs);
        Assert.Equal("1-2", MasterDataSaver.collParis);
        Assert.Equal("4", MasterDataSaver.collCandyland);
        Assert.Equal(5, ScrollSystem4LevelUnlock.clRoomProgressList[2]);
        // The progress list is stored under this key as dash-joined values, so setting index 2 to
        // 5 makes the third field 5.
        Assert.StartsWith("0-0-5-0", PlayerPrefs.GetString("clRoomPro"));
        ScrollSystem4LevelUnlock.clRoomProgressList[2] = 0;
        MasterDataSaver.collCandyland = string.Empty;
    }

    [Fact]
    public void AnExistingAccountsDataIsReadBackFromPlayFab()
    {
        Game.Start();
        MasterDataSaver.nGems = 88;
        MasterDataSaver.doubleXp = 4;
        MasterDataSaver.collRome = "3";
        MasterDataSaver.collUSA = MasterDataSaver.collWizardsDen = "2";
        ScrollSystem4LevelUnlock.spRoomProgressList[1] = 6;
        MasterDataSaver.saveDataToPlayerPref();
        MasterDataSaver.resetAllDataToDefaultValue();
        MasterDataSaver.collUSA = MasterDataSaver.collWizardsDen = MasterDataSaver.spRoomPro = MasterDataSaver.clRoomPro = string.Empty;
        ScrollSystem4LevelUnlock.spRoomProgressList[1] = 0;
        // With the local save deleted, the values asserted below can only come from the PlayFab
        // account written at save time, which the log reports as found.
        PlayerPrefs.DeleteAll();
        Game.Boot();
        Assert.Contains("(existing account)", Game.Log);
        Assert.Equal("Lobby", Game.Scene);
        Assert.Equal(88, MasterDataSaver.nGems);
        Assert.Equal("3", MasterDataSaver.collRome);
        Assert.Equal(4, MasterDataSaver.doubleXp);
        Assert.Equal("2", MasterDataSaver.collUSA);
        Assert.Equal("2", MasterDataSaver.collWizardsDen);
        Assert.Equal(6, ScrollSystem4LevelUnlock.spRoomProgressList[1]);
        ScrollSystem4LevelUnlock.spRoomProgressList[1] = 0;
        MasterDataSaver.collUSA = MasterDataSaver.collWizardsDen = string.Empty;
    }

    [Fact]
    public void AFailedSignInStillOpensTheLobbyAndACallLaterSignsIn()
    {
        Game.Reset();
        // A null title id makes the sign-in at boot fail, and the Lobby must open anyway.
        PlayFabSettings.TitleId = null;
        Game.Boot();
        Assert.Equal("Lobby", Game.Scene);
        Assert.False(MasterDataSaver.isPlayFabLoggedIn);
        Assert.False(PlayFabClientAPI.IsClientLoggedIn());

        PlayFabSettings.TitleId = "B1NG0";
        // The first update while signed out starts a sign-in, as the next assertion shows.
        MasterDataSaver.UpdateVirtualCurrency("CO", 5);
        Assert.True(PlayFabClientAPI.IsClientLoggedIn());
        MasterDataSaver.UpdateVirtualCurrency("CO", 5);
        MasterDataSaver.UpdateAnalyticsLB(2);
        Assert.Contains("PlayFab: AddUserVirtualCurrency CO 5", Game.Log);
        Assert.Contains("PlayFab: UpdatePlayerStatistics level=1,bingoTicket=9899,cardPlayed=2,key=35", Game.Log);
        masterSdkClass.univesalMasterObj.SetCustomEvent("OpenChest", 1);
        Assert.Contains("GameAnalytics: OpenChest 1", Game.Log);
    }

    [Fact]
    public void ABrokenLevelResetsThePlayerAndValuesStayNonNegative()
    {
        Game.Reset();
        // A saved level of 0 counts as broken: loading falls back to level 1 and the default 50
        // gems, instead of the saved 5 or the 3 in memory.
        PlayerPrefs.SetInt("level", 0);
        PlayerPrefs.SetInt("nGems", 5);
        MasterDataSaver.nGems = 3;
        MasterDataSaver.loadDataFromPlayerPref();
        Assert.Equal(1, MasterDataSaver.level);
        Assert.Equal(50, MasterDataSaver.nGems);

        MasterDataSaver.level = 0;
        MasterDataSaver.nCoins = -4;
        MasterDataSaver.treasureChest = -1;
        MasterDataSaver.EnsurePropervalue();
        Assert.Equal(1, MasterDataSaver.level);
        Assert.Equal(0, MasterDataSaver.nCoins);
        Assert.Equal(0, MasterDataSaver.treasureChest);
    }
}
