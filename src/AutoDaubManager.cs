using UnityEngine;

/// <summary>
/// Auto-daub settings: the number of cards, counted from the last, that are daubed by themselves,
/// and whether a daub that makes a line calls the bingo by itself.
/// </summary>
public class AutoDaubManager : MonoBehaviour
{
    public static int toAutoDaub = 0;
    public static bool isBingoFinderActive = false;
}
