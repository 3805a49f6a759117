/*
 * Shows one leaderboard row in two views: a summary and a per-round detail view. The summary has
 * rank, level, name, total score, round ticks and card count. A toggle switches which of the two
 * GameObjects is active. SetPlayerData adds up the three rounds to get the total score and card
 * count. It writes the results only to the Text and Image fields that are assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardPlayer : MonoBehaviour
{
    public GameObject defaultView;
    public GameObject RoundDetailsView;

    [Header("Default Score view")]
    public Text rankText;
    public Text levelText;
    public Text nameText;
    public Text totalScoreText;

    public Image r1compleImage;
    public Image r2compleImage;
    public Image r3compleImage;
    public Text cardPlayedText;



    [Header("Details Score")]
    public Text r1scoreText, r2scoreText, r3scoreText, nCardPlayedinDetailed;

    /// <summary>
    /// Starts as true, so Start shows the summary view unless a toggle has already run.
    /// </summary>
    private bool isDefaultView = true;

    void Start()
    {
        if (isDefaultView)
        {
            defaultView.SetActive(true);
            RoundDetailsView.SetActive(false);
        }
    }


    public void SetPlayerData(int rank, int level, string name,
                                bool isRound_1_played, bool isRound_2_played, bool isRound_3_played,
                                int cardinR1, int cardinR2, int cardinR3,
                                int r1score, int r2score, int r3score)
    {
        // Unplayed rounds arrive as zero and add nothing to the sums. For example, 3300 + 2200 + 0
        // gives 5500.
        int _totalScore = r1score + r2score + r3score;
        int _cardPlayed = cardinR1 + cardinR2 + cardinR3;

        // Unity's object test skips any Text left unassigned, so a prefab can leave out fields it
        // does not show.
        if (rankText)
        {
            rankText.text = rank.ToString();
        }

        if (levelText)
        {
            levelText.text = level.ToString();
        }

        if (nameText)
        {
            nameText.text = name;
        }

        if (totalScoreText)
        {
            totalScoreText.text = _totalScore.ToString();
        }

        // The tick images are only switched on here, never off, so a row filled twice keeps the
        // ticks from its earlier data.
        if (isRound_1_played && r1compleImage)
        {
            r1compleImage.gameObject.SetActive(true);
        }
        if (isRound_2_played && r2compleImage)
        {
            r2compleImage.gameObject.SetActive(true);
        }
        if (isRound_3_played && r3compleImage)
        {
            r3compleImage.gameObject.SetActive(true);
        }

        if (cardPlayedText)
        {
            cardPlayedText.text = _cardPlayed.ToString();
        }
        if (r1scoreText)
        {
            r1scoreText.text = r1score.ToString();
        }
        if (r2scoreText)
        {
            r2scoreText.text = r2score.ToString();
        }
        if (r3scoreText)
        {
            r3scoreText.text = r3score.ToString();
        }
        if (nCardPlayedinDetailed)
        {
            nCardPlayedinDetailed.text = _cardPlayed.ToString();
        }

    }

    public void ToglePlayerScoreView()
    {
        // Each call flips the stored flag, so two calls bring back the starting view.
        isDefaultView = !isDefaultView;
        SetView(isDefaultView);
    }

    void SetView(bool isDefault)
    {
        if (isDefault)
        {
            defaultView.SetActive(true);
            RoundDetailsView.SetActive(false);
        }
        else
        {
            defaultView.SetActive(false);
            RoundDetailsView.SetActive(true);
        }
    }

}
