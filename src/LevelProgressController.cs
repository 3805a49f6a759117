using UnityEngine;

/// <summary>
/// The XP a player needs to level up.
/// </summary>
public class LevelProgressController : MonoBehaviour
{
    static int Xp1start = 30;
    static int Xp1IncreasePer10 = 120;
    static int Xp2start = 30;
    static int Xp2IncreasePer10 = 30;

    /// <summary>
    /// The total XP needed to leave curLevel, 0 for level 0. Levels 1 to 10 each add Xp1start and
    /// Xp1IncreasePer10 more every ten levels, spread level by level (30, 42, 54 ... 138); later
    /// levels each add the level-10 step plus Xp2start, rising Xp2IncreasePer10 every ten levels.
    /// </summary>
    public static int CalculateXpsForNextLevel(int curLevel)
    {
        int requiredXps = 0;
        for (int i = 0; i < curLevel; i++)
        {
            if (i < 10)
                requiredXps += Xp1start + Xp1IncreasePer10 * i / 10;
            else
                requiredXps += Xp1start + Xp1IncreasePer10 + Xp2start + Xp2IncreasePer10 * (i - 10) / 10;
        }
        return requiredXps;
    }
}
