/*
 * Holds game-wide room data in statics: two lists of room names, the current city and its index,
 * and background sprites looked up by name. Scene loading is exposed for UI callbacks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameState : MonoBehaviour
{
    public static bool isSpecialRoomPlaying = false;

    public static string currentCity = "San Francisco";
    public static int currentCityIndex = 0;
    public static List<Sprite> BGs = new List<Sprite>();
    public static List<string> classicRooms = new List<string>(new string[]
    {
        "San Francisco",
        "Paris",
        "Rome",
        "Washington",
        "LA",
        "Spain",
        "New York City",
        "Moscow",
        "Sydney",
        "Bangkok",
        "Miami",
        "Venice",
        "London",
        "Rio",
        "Tokyo",
        "Berlin",
        "Greece",
        "China",
        "Vegas",
    });
    public static List<string> specialRooms = new List<string>(new string[]
    {
        "Forbidden",
        "The Ocean",
        "Wild West",
        "Christmas",
        "Spooky",
        "Seaside",
        "Halloween",
        "Woodland",
        "Treasure Chest",
        "OceansDepth",
        "CowboysLure",
        "SantasStockings",
        "Surreal",
        "BeachHoliday",
        "Candyland",
        "TheJungle",
        "SugarCoated",
        "AmusementPark",
        "WizardsDen",
    });

    // Use this for initialization
    void Start()
    {
    }

    // user interface input callbacks
    public void LoadScene(string sceneName)
    {
        // Loads the scene by name in single mode, which replaces the open scene.
        SceneManager.LoadScene(sceneName);
    }

    public static Sprite GetBG(string cityName)
    {
        // A linear, case-sensitive name match using String.Compare. With no match the first sprite
        // is returned, so BGs must hold at least one entry.
        for (int i = 0; i < BGs.Count; ++i)
        {
            if (String.Compare(BGs[i].name, cityName) == 0)
                return BGs[i];
        }
        return BGs[0];
    }

    public static Sprite GetBG()
    {
        // The same lookup, keyed on currentCity instead of an argument.
        for (int i = 0; i < BGs.Count; ++i)
        {
            if (String.Compare(BGs[i].name, currentCity) == 0)
                return BGs[i];
        }
        return BGs[0];
    }
}
