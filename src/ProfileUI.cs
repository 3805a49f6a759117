/*
 * Copies the player's profile and inventory from MasterDataSaver's static fields into the assigned
 * Text fields. This happens once at start and then about every two seconds while the object is
 * active. The class also fills a collection label and starts the tutorial, either in place or by
 * loading the Lobby scene. It opens and closes panels passed in from UI events. It also plays a
 * timed two-step story message that ends by collapsing the story popup.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System.Collections;

using System.Collections.Generic;

public class ProfileUI : MonoBehaviour
{

    public Text collectionText;

    public Text playfabID;

    public Text versionCode;

    public Text levelText, cardbingoedText, daubsText, cardplayedText, powerupsusedText;

    public Text coinsText, gemsText, bTicketsText, powerupsText, keysText, boostCoinText, boostTreasureText, boostSingleDaubText, boostDoubleDabText, boostInstantBingoText;

    public GameObject storyUi;
    /// <summary>
    /// The game time at which the next refresh is due.
    /// </summary>
    private float _secCountEnd;
    /// <summary>
    /// Static, so this one flag pauses refreshing in every ProfileUI instance.
    /// </summary>
    public static bool _isProcessing = false;

    void Start()
    {
        reloadProfileScoreData();
        if (collectionText)
        {
            // A null result leaves the label with the text it already has.
            string _NewRoomText = collectionPopUpScript.GetRoomCompletedCollectionText();
            if (_NewRoomText != null)
            {
                collectionText.text = _NewRoomText;
            }

        }
        // The first timed refresh comes 0.1 s after start.
        _secCountEnd = Time.time + 0.1f;
    }

    void Update()
    {
        if (_secCountEnd - Time.time < 0)
        {
            // The timer is pushed back before the processing check, so a skipped refresh is tried
            // again two seconds later rather than on every frame.
            _secCountEnd = Time.time + 2.0f;

            if (_isProcessing)
            {
                print("FB.LoggedIn.processing.....");
                return;
            }

            reloadProfileScoreData();
            
        }
    }

    private void reloadProfileScoreData()
    {
        // Each field is written only when it is assigned. Values are read fresh from
        // MasterDataSaver on every call.
        if (playfabID)
        {
            playfabID.text = MasterDataSaver.PlayFabId;
        }

        if (versionCode)
        {
            // A fixed string, not read from the build settings.
            versionCode.text = "2.7";

        }
        if (levelText)
        {
            levelText.text = MasterDataSaver.level.ToString();
        }

        if (cardbingoedText)
        {
            cardbingoedText.text = MasterDataSaver.cardBingoed.ToString();
        }

        if (daubsText)
        {
            daubsText.text = MasterDataSaver.daubs.ToString();
        }

        if (cardplayedText)
        {
            cardplayedText.text = MasterDataSaver.cardsPlayed.ToString();
        }

        if (powerupsusedText)
        {
            powerupsusedText.text = MasterDataSaver.boostsUsed.ToString();
        }

        if (coinsText)
        {
            coinsText.text = MasterDataSaver.nCoins.ToString();
        }

        if (gemsText)
        {
            gemsText.text = MasterDataSaver.nGems.ToString();
        }

        if (bTicketsText)
        {
            bTicketsText.text = MasterDataSaver.nBingoTickets.ToString();
        }

        if (powerupsText)
        {
            powerupsText.text = MasterDataSaver.nPowerUps.ToString();
        }

        if (keysText)
        {
            keysText.text = MasterDataSaver.nKeys.ToString();
        }

        if (boostCoinText)
        {
            boostCoinText.text = MasterDataSaver.coinBoost.ToString();
        }

        if (boostTreasureText)
        {
            boostTreasureText.text = MasterDataSaver.treasureChest.ToString();
        }

        if (boostSingleDaubText)
        {
            boostSingleDaubText.text = MasterDataSaver.singleDaub.ToString();
        }

        if (boostDoubleDabText)
        {
            boostDoubleDabText.text = MasterDataSaver.doubleDaub.ToString();
        }

        if (boostInstantBingoText)
        {
            boostInstantBingoText.text = MasterDataSaver.instantBingo.ToString();
        }
    }

    public void StartTutorial()
    {
        // In the Lobby, the existing controller starts the tutorial at once. From any other scene,
        // the static flag is set before the Lobby scene begins to load.
        if (SceneManager.GetActiveScene().name == "Lobby")
        {
            // Requires a TutorialPopUpController to exist in the Lobby scene.
            FindObjectOfType<TutorialPopUpController>().StartTutorialFromprofile();
        }
        else
        {
            TutorialPopUpController.isTutorialOn = true;
            SceneManager.LoadScene("Lobby");
        }
    }

    public void OpenPanel( Transform panel)
    {
        panel.gameObject.SetActive(true);
    }

    public void ClosePanel(Transform panel)
    { 
        panel.gameObject.SetActive(false);
    }

    public void LoadStoryData()
    {
        print("---Story data in LoadingGui from LoadingGuiManager ");
        storyUi.SetActive(true);
        // Writes to the first Text under storyUi. The coroutine later overwrites that same Text.
        storyUi.GetComponentInChildren<Text>().text = "You are now seeing our story.";
        StartCoroutine(SetStoryText(storyUi, "More room you unlock, more reward you get. \n higher room, higher payout."));
    }

    IEnumerator SetStoryText(GameObject go, string storyLines)
    {
        // The second message appears 1.5 s after LoadStoryData. The collapse call follows 2.5 s
        // later, 4 s after the start in all.
        yield return new WaitForSeconds(1.5f);
        // Unity's object test stops the remaining steps if storyUi was destroyed during the wait.
        if (go)
        {
            Text txt = go.GetComponentInChildren<Text>();
            if (txt)
            {
                txt.text = storyLines;
            }
        }

        yield return new WaitForSeconds(2.5f);
        if (go)
        {
            StoryPopUpAnim.Instance.StoryAnimColupse();
        }
    }
}
