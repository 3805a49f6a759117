/*
 * Switches the level selection screen between normal and tournament modes. In tournament mode, the
 * back button replaces the tournament button, the tournament panel appears, and the room arrows
 * and collection button are hidden. The mode is stored in the static isTournament, which
 * TournamentCardSelection reads when its scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentSelection : MonoBehaviour
{

    public static bool isTournament = false;

    public Button tournamentBtn;
    public Button tournamentBackBtn;

    public GameObject tournamentPanel;

    public GameObject leftArrow, rightArrow, collectionBtn;
    public GameObject leaderboard;

    void Start()
    {
        // Each load of this scene starts in normal mode, which clears any flag left from an
        // earlier visit.
        isTournament = false;
        tournamentBackBtn.gameObject.SetActive(false);
        tournamentPanel.SetActive(false);

        leaderboard.SetActive(false);

        this.tournamentBtn.onClick.AddListener(() => { OnClickTournamentBtn(); });
        this.tournamentBackBtn.onClick.AddListener(() => { OnClickTournamentBackBtn(); });

    }

    public void ShowLeaderboard()
    {
        leaderboard.SetActive(true);
    }

    public void OnClickTournamentBtn()
    {
        // Set before the panel opens, so a scene loaded from the panel sees tournament mode.
        isTournament = true;
        this.tournamentBtn.gameObject.SetActive(false);
        this.tournamentBackBtn.gameObject.SetActive(true);

        tournamentPanel.SetActive(true);

        leftArrow.SetActive(false);
        rightArrow.SetActive(false);
        collectionBtn.SetActive(false);
    }

    public void OnClickTournamentBackBtn()
    {
        isTournament = false;
        this.tournamentBtn.gameObject.SetActive(true);
        this.tournamentBackBtn.gameObject.SetActive(false);

        tournamentPanel.SetActive(false);

        leftArrow.SetActive(true);
        rightArrow.SetActive(true);
        collectionBtn.SetActive(true);
    }
}
