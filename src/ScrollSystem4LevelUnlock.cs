using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Level selection: one room object a classic room, one room unlocked a player level, shown one
/// at a time; play opens card selection for the shown room.
/// </summary>
public class ScrollSystem4LevelUnlock : MonoBehaviour
{
    // One entry a classic and a special room, kept by MasterDataSaver.
    public static List<int> clRoomProgressList = new List<int>(new int[GameState.classicRooms.Count]);
    public static List<int> spRoomProgressList = new List<int>(new int[GameState.specialRooms.Count]);

    public static GameObject[] levels;
    public static string levelName;
    static int shownRoom;

    public GameObject roomPrefab;
    public Transform roomParent;

    void Start()
    {
        levels = new GameObject[GameState.classicRooms.Count];
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = Instantiate(roomPrefab);
            levels[i].name = GameState.classicRooms[i];
            levels[i].transform.SetParent(roomParent, false);
            levels[i].GetComponentInChildren<Text>().text = GameState.classicRooms[i];
        }
        // Opens on the room played last, as long as it is still unlocked.
        ShowRoom(Mathf.Clamp(GameState.currentCityIndex, 0, GetRoomValue() - 1));
    }

    public static int GetRoomValue()
    {
        return Mathf.Clamp(MasterDataSaver.level, 1, GameState.classicRooms.Count);
    }

    /// <summary>
    /// Shows the next unlocked room, back to the first after the last.
    /// </summary>
    public void NextScreen()
    {
        ShowRoom((shownRoom + 1) % GetRoomValue());
    }

    void ShowRoom(int index)
    {
        shownRoom = index;
        levelName = GameState.classicRooms[index];
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].SetActive(i == index);
        }
    }

    public static void PlayBtnFunctionality()
    {
        GameState.currentCity = levelName;
        GameState.currentCityIndex = shownRoom;
        GameState.isSpecialRoomPlaying = false;
        SceneManager.LoadScene("cardSelection");
    }
}
