using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Tutorial hints for level selection; the play hint starts hidden, clicking a level hides the
/// level hints and the arrows and shows the play hint, and clicking play hides it.
/// </summary>
public class tutScript4levelSelectionScreen : MonoBehaviour
{
    public Button playBtn;
    public GameObject playBtnIndicationArrow;
    public Text playBtnIndText;

    public Button levelBtn;
    public Button leftArrow;
    public Button rightArrow;
    public GameObject levelBtnIndicationArrow;
    public Text levelIndicationText;

    void Start()
    {
        ShowPlayActions(false);
    }


    void Update()
    {

    }

    public void OnClickLevelSelection()
    {
        ShowLevelSelectionActions(false);
        ShowPlayActions(true);
    }

    public void OnClickPlayBtn()
    {
        ShowPlayActions(false);
    }

    void ShowPlayActions(bool isShow)
    {
        playBtn.gameObject.SetActive(isShow);
        playBtnIndicationArrow.SetActive(isShow);
        playBtnIndText.gameObject.SetActive(isShow);
    }

    void ShowLevelSelectionActions(bool isShow)
    {
        levelBtn.gameObject.SetActive(isShow);
        levelBtnIndicationArrow.SetActive(isShow);
        levelIndicationText.gameObject.SetActive(isShow);
        leftArrow.gameObject.SetActive(isShow);
        rightArrow.gameObject.SetActive(isShow);
    }

}
