/*
 * Loads the background from GameState when it has one. LoadStoryData shows the story panel with
 * opening text, swaps in a line after 1.5 s (chosen by val: 0 or not 0), and 2.5 s later collapses
 * the story animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingGuiManager : MonoBehaviour
{
    public Image BG;
    public GameObject storyUi;

    // Use this for initialization
    void Start()
    {
        Sprite bg = GameState.GetBG();
        if (bg != null)
        {
            BG.sprite = bg;
        }
    }

    public void LoadStoryData(int val)
    {
        print("---Story data in LoadingGui from LoadingGuiManager ");
        storyUi.SetActive(true);
        storyUi.GetComponentInChildren<Text>().text = "You are now seeing our story.";

        if (val == 0)
         StartCoroutine(SetStoryText(storyUi, "Remember to use the PowerUp's to get more Bingo's"));
        else
            StartCoroutine(SetStoryText(storyUi, "Our story will continue..."));
    }

    IEnumerator SetStoryText(GameObject go, string storyLines)
    {
        yield return new WaitForSeconds(1.5f);
        // Rechecks the object after each wait, since it may be destroyed meanwhile.
        if (go)
        {
            Text Text = go.GetComponentInChildren<Text>();
            if (Text)
            {
                Text.text = storyLines;
            }
        }
        yield return new WaitForSeconds(2.5f);
        if (go)
            StoryPopUpAnim.Instance.StoryAnimColupse();
    }
}
