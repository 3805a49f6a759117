using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the host, each test from a clean state in its own folder.</summary>
public static class Game
{
    public static readonly List<string> Log = new List<string>();

    static Game()
    {
        Application.logMessageReceived += (message, stackTrace, type) => Log.Add(message);
        Scenes.Register();
    }

    public static void Reset(int seed = 1)
    {
        string folder = Path.Combine(Path.GetTempPath(), "bingo-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Environment.CurrentDirectory = folder;
        Engine.Reset();
        Log.Clear();
        UnityEngine.Random.InitState(seed);
        PlayFabClientAPI.ForgetAllCredentials();
        PlayFabSettings.TitleId = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
        MasterDataSaver.resetAllDataToDefaultValue();
        simulatorScript.isSimulating = false;
        CallListGenerator.isCallListMade = false;
        AutoDaubManager.toAutoDaub = 0;
        AutoDaubManager.isBingoFinderActive = false;
        // Statics a new run of the game starts without.
        typeof(GamePowerupManager).GetField("powerupActSeq", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, "0");
        typeof(TournamentCardSelection).GetField("isOpenedBefore", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        TournamentSelection.isTournament = false;
        GameState.currentCity = "San Francisco";
        GameState.currentCityIndex = 0;
    }

    /// <summary>A fresh start at the splash, run until the Lobby is up.</summary>
    public static void Start(int seed = 1)
    {
        Reset(seed);
        Boot();
    }

    /// <summary>Starts the host again in the same folder, as a second run would.</summary>
    public static void Boot()
    {
        Engine.Reset();
        PlayFabClientAPI.ForgetAllCredentials();
        Host.Start("splashScreen");
        Host.Wait(0.5f);
    }

    /// <summary>From the Lobby through level and card selection into a round of n cards.</summary>
    public static void Round(int cards, int seed = 1, System.Action setUp = null)
    {
        Start(seed);
        setUp?.Invoke();
        Send("Lobby", "LoadScene", "levelSelectionScene");
        Host.Wait(0.2f);
        Send("Rooms", "PlayBtnFunctionality");
        Host.Wait(0.2f);
        Send("CardSelection", "OnClickCardBtn", cards.ToString());
        Host.Wait(0.3f);
    }

    public static void Send(string name, string method, string arg = null)
    {
        Assert.Equal(string.Empty, Host.Run("send " + name + " " + method + (arg == null ? "" : " " + arg)));
    }

    public static void Tap(string name) { Assert.Equal(string.Empty, Host.Run("tap " + name)); }

    public static string Scene { get { return SceneManager.GetActiveScene().name; } }

    public static GameObject Find(string name)
    {
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<Transform>(true))
            .Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    }

    public static T Find<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

    /// <summary>The card's numbered cells whose number has been called, or not.</summary>
    public static IEnumerable<UnityEngine.UI.Button> Cells(GamePlay card, bool called = true)
    {
        return card.generatedBtns.Cast<UnityEngine.UI.Button>().Where(b => b.GetComponentInChildren<UnityEngine.UI.Text>().text != string.Empty
            && BallMovementManager.CheckIfBallCalled(int.Parse(b.GetComponentInChildren<UnityEngine.UI.Text>().text)) == called);
    }

    public static void NoErrors() { Assert.Empty(Engine.Errors); }
}
