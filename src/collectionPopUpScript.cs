using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Collection items: itemsInARoom a room, kept as "0-3-4" in MasterDataSaver's "coll" field of the
/// room (its name without spaces), and shown on the collection screen.
/// </summary>
public class collectionPopUpScript : MonoBehaviour
{
    public static string currentCityName = GameState.currentCity;
    public static int itemsInARoom = 5;
    // A floater sprite a room, named after the room.
    public static List<Sprite> floaters = new List<Sprite>();

    // One slot an item, shown when the item is held.
    public GameObject[] collectionItems;

    static FieldInfo RoomField(string room)
    {
        return typeof(MasterDataSaver).GetField("coll" + room.Replace(" ", string.Empty));
    }

    static List<int> GetItems(string room)
    {
        FieldInfo field = RoomField(room);
        string items = field == null ? null : (string)field.GetValue(null);
        if (string.IsNullOrEmpty(items))
            return new List<int>();
        return items.Split('-').Select(int.Parse).ToList();
    }

    /// <summary>
    /// Adds an item not yet held in the current room; false when the room's collection is full.
    /// </summary>
    public static bool SetACollectionItem()
    {
        FieldInfo field = RoomField(currentCityName);
        List<int> items = GetItems(currentCityName);
        if (field == null || items.Count >= itemsInARoom)
            return false;
        List<int> missing = Enumerable.Range(0, itemsInARoom).Except(items).ToList();
        items.Add(missing[UnityEngine.Random.Range(0, missing.Count)]);
        field.SetValue(null, string.Join("-", items));
        return true;
    }

    void OnEnable()
    {
        LoadCollectionItems();
    }

    public void LoadCollectionItems()
    {
        List<int> items = GetItems(currentCityName);
        for (int i = 0; i < collectionItems.Length; i++)
        {
            collectionItems[i].SetActive(items.Contains(i));
        }
    }

    public static Sprite GetFloaterSprite(string room)
    {
        return floaters.FirstOrDefault(s => s.name == room);
    }

    /// <summary>
    /// The rooms whose collection is complete, or null when there is none.
    /// </summary>
    public static string GetRoomCompletedCollectionText()
    {
        List<string> rooms = GameState.classicRooms.Concat(GameState.specialRooms)
            .Where(room => GetItems(room).Count >= itemsInARoom).ToList();
        if (rooms.Count == 0)
            return null;
        return string.Join(", ", rooms);
    }
}
