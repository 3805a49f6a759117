using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Card selection: the number of cards for the next round, 1 to 4.
/// </summary>
public class CardSelection : MonoBehaviour
{
    public static int noOfCardSelected = 1;

    public void OnClickCardBtn(int nCard)
    {
        noOfCardSelected = nCard;
        SummaryManager.SetNCardPlaying(nCard);
        SummaryManager.ResetSummary();
        SceneManager.LoadScene("playScene_4card");
    }
}
