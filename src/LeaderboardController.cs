/*
 * Fills a leaderboard with itemCount generated rows when the component starts. Each row is a
 * prefab instance placed under playersParent and given a rank, a level, a name and up to three
 * random round results. These are passed to the LeaderboardPlayer found in the row's children. A
 * round can only be played when the round before it was played. Closing the leaderboard
 * deactivates the object this component is on.
 */
using UnityEngine;
using UnityEngine.UI;

using PlayFab;
using PlayFab.ClientModels;

public class LeaderboardController : MonoBehaviour
{

    // Prefab for instantiating the leaderboard players.
    public GameObject leaderboardPlayerPrefab;

    // The parent object for all the players.
    public GameObject playersParent;

    public int itemCount = 10;

    private static bool isMadeLeaderboardData;

    void Start()
    {
        CreateLeaderboardPlayers();
        isMadeLeaderboardData = true;
    }

    private void CreateLeaderboardPlayers()
    {
        // Ranks run from 1 to itemCount, so an itemCount of 10 makes rows named "1" to "10" in
        // that order. A count of zero or less creates no rows.
        for (int i = 1; i <= itemCount; ++i)
        {
            // Create the leaderboard player instance.
            GameObject go = Instantiate(leaderboardPlayerPrefab) as GameObject;
            go.name = "" + i;
            go.transform.SetParent(playersParent.gameObject.transform);

            int _rank = i;
            // Integer Random.Range excludes its upper bound, so levels fall in 10..43.
            int _level = UnityEngine.Random.Range(10, 44);
            string _name = "player" + i;

            bool _isR1Played = false;
            bool _isR2Played = false;
            bool _isR3Played = false;

            int cardInR1 = 0;
            int cardInR2 = 0;
            int cardInR3 = 0;

            int r1score = 0;
            int r2score = 0;
            int r3score = 0;

            int rand = 0;

            // Range(0, 2) returns 0 or 1, which gives each round a one-in-two chance of being
            // played.
            rand = UnityEngine.Random.Range(0, 2);
            if (rand == 1)
            {
                _isR1Played = true;

                cardInR1 = UnityEngine.Random.Range(1, 5);
                // A round has 1..4 cards and a per-card factor of 1000..1249. For example, 3 cards
                // times 1100 gives a score of 3300.
                r1score = cardInR1 * UnityEngine.Random.Range(1000, 1250);

            }

            // Round 2 is rolled only when round 1 was played, and round 3 only after round 2, so
            // about one row in eight has all three rounds.
            if (_isR1Played && UnityEngine.Random.Range(0, 2) == 1)
            {
                _isR2Played = true;
                cardInR2 = UnityEngine.Random.Range(1, 5);
                r2score = cardInR2 * UnityEngine.Random.Range(1000, 1250);
            }

            if (_isR2Played && UnityEngine.Random.Range(0, 2) == 1)
            {
                _isR3Played = true;
                cardInR3 = UnityEngine.Random.Range(1, 5);
                r3score = cardInR3 * UnityEngine.Random.Range(1000, 1250);
            }


            // The prefab must have a LeaderboardPlayer on itself or on one of its children.
            go.GetComponentInChildren<LeaderboardPlayer>().SetPlayerData(_rank, _level, _name,
                                                                       _isR1Played, _isR2Played, _isR3Played,
                                                                       cardInR1, cardInR2, cardInR3,
                                                                       r1score, r2score, r3score);
        }
    }


    public void PreviousLeaderboard()
    {
    }


    public void CurrentLeaderboard()
    {
    }


    public void CloseLeaderboard()
    {
        gameObject.SetActive(false);
    }

}
