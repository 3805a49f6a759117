/*
 * Plays sound effects through a single AudioSource, found in the scene on first use.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    public AudioSource gameSfxAudio;

    private static SoundManager instance;
    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                // The lookup is done lazily and cached; it stays null if no SoundManager is in the
                // scene.
                instance = FindObjectOfType<SoundManager>();
            }
            return instance;
        }
    }

    public void PlayAudioSfx(AudioClip clip)
    {
        // A single source means each call replaces the clip and cuts off any sound still playing.
        gameSfxAudio.clip = clip;
        gameSfxAudio.Play();
    }
}
