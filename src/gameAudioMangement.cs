using UnityEngine;

/// <summary>
/// The game's sound switches: voices (ball numbers, bingo calls) and sound effects, both on.
/// </summary>
public class gameAudioMangement : MonoBehaviour
{
    public static bool playVoice = true;
    public static bool playSoundEffects = true;
}
