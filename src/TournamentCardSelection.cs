/*
 * Sets up the card selection screen for tournament mode. When TournamentSelection has flagged a
 * tournament, it shows the tournament canvas, and shows the grand prize panel once per run.
 * Otherwise it hides the tournament canvas. The other methods are button handlers that open or
 * close the prize, rules and leaderboard panels.
 */
using PlayFab;
using UnityEngine;
using UnityEngine.UI;

public class TournamentCardSelection : MonoBehaviour
{

	public GameObject OriginalCardSelectionCanvus;

	public GameObject tournamentCanvus, grandPrize, prizeDetails, rulesDetails, leaderboard;

	/// <summary>
	/// Static, so it lasts across scene reloads, and the grand prize opens only on the first
	/// tournament visit while the application runs.
	/// </summary>
	static bool isOpenedBefore;

	// Use this for initialization
	void Start()
	{
		if (TournamentSelection.isTournament)
		{
			if (tournamentCanvus)
			{
				tournamentCanvus.SetActive(true);
			}
			if (!isOpenedBefore)
			{
				grandPrize.SetActive(true);
				isOpenedBefore = true;
			}
		}
		else
		{
			if (tournamentCanvus)
			{
				tournamentCanvus.SetActive(false);
			}

		}
	}


	public void CloseG()
	{
		gameObject.SetActive(false);
	} 


	public void PlayTournamentBtn()
	{
		if (tournamentCanvus)
		{
			tournamentCanvus.SetActive(false);
		}
	}


	public void ShowPrizeDetails()
	{
		prizeDetails.SetActive(true);
	}

	public void ShowRules()
	{
		rulesDetails.SetActive(true);
	}

	public void ShowLeaderboard()
	{
		leaderboard.SetActive(true);
	}


	// For each button.

	public void CloseTournament()
	{
		tournamentCanvus.SetActive(false);
		// Leaves tournament mode by hiding the canvas and loading the level selection scene.
		Application.LoadLevel("levelSelectionScene");
	}

	public void CloseGrandPrize()
	{
		grandPrize.SetActive(false);
	}

	public void ClosePrizeDetails()
	{
		prizeDetails.SetActive(false);
	}


	public void CloseRulesDetailes()
	{
		rulesDetails.SetActive(false);
	}

	public void CloseLeaderboard()
	{
		leaderboard.SetActive(false);
	}
}
