using UnityEngine;

/// <summary>
/// The Lobby's tutorial pop-up. The profile sets isTutorialOn before it loads the Lobby from
/// another scene, and the pop-up then opens once when the Lobby starts.
/// </summary>
public class TutorialPopUpController : MonoBehaviour
{
    public static bool isTutorialOn = false;
    public GameObject tutorialPopUp;

    void Start()
    {
        if (isTutorialOn)
        {
            isTutorialOn = false;
            StartTutorialFromprofile();
        }
    }

    public void StartTutorialFromprofile()
    {
        tutorialPopUp.SetActive(true);
    }
}
