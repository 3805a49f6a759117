/*
 * Opens and closes a popup panel with sound. Showing plays the open clip and activates the panel.
 * Hiding plays the close clip, fires the "off" Animator trigger when an Animator is present, and
 * deactivates the panel half a second later. A static clip shared by all instances fills in for
 * any instance that has no clip of its own.
 */
using UnityEngine;
using System.Collections;

public class popUpManagement : MonoBehaviour 
{

	public GameObject popUpPanel;
	public AudioClip closeSoundClip;
	public AudioClip openPopUpSoundClip;
	
    /// <summary>
    /// Taken from the first instance that wakes with a clip, preferring its open clip, and never
    /// replaced after that.
    /// </summary>
    private static AudioClip popupActiveAudio;

	void Awake()
	{
		if(popupActiveAudio == null)
        {
            if(openPopUpSoundClip != null)
            {
                popupActiveAudio = openPopUpSoundClip;

            }else if(closeSoundClip != null)
            {
                popupActiveAudio = closeSoundClip;
            }
        }
	}

	public void hideThePanel()
	{
        // A missing close clip borrows the shared clip, so a panel without one still sounds.
        if(closeSoundClip == null && popupActiveAudio != null)
        {
            closeSoundClip = popupActiveAudio;
        }

        if (gameAudioMangement.playSoundEffects && closeSoundClip != null) 
		{
            // Played at the main camera, so a camera tagged MainCamera must exist when sound
            // effects are on.
            AudioSource.PlayClipAtPoint(closeSoundClip, Camera.main.transform.position);
		}	
        
		if (popUpPanel.GetComponent<Animator>()!= null) 
		{
			popUpPanel.GetComponent<Animator>().SetTrigger("off");
		} 

        // The delay gives the closing animation time to play before the panel is deactivated.
        StartCoroutine(Wait());
	}

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);

        popUpPanel.SetActive(false);

    }

	public void showThePanel()
	{
		 

        // As in hideThePanel, a missing open clip borrows the shared clip.
        if(openPopUpSoundClip == null && popupActiveAudio != null)
        {
            openPopUpSoundClip = popupActiveAudio;

        }

        if (gameAudioMangement.playSoundEffects && openPopUpSoundClip != null) {
            AudioSource.PlayClipAtPoint(openPopUpSoundClip, Camera.main.transform.position);
		}	

		// No opening trigger is set here; the panel is simply activated.
		popUpPanel.SetActive(true);

	}

}
