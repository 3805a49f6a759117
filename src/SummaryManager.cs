using UnityEngine;
using GameAnalyticsSDK;
using UnityEngine.UI;
using System;

public class SummaryManager : MonoBehaviour {
	public static bool isGameOver = false;

	public static int  cardCost = 2;// initial card cost. it varies depend on the player's total bingotickets
	static int cardCostPayout = 2;
	public static int nCardPlaying = 1; // number of card played in a session default 1?

	static int  nCardPlayingFinished; // nuber of card played in that session
	static int nCardBingoed; // number of card  that were called bingo

	public static bool isLevelup = false;// if player level up
	public static int level;// new level of player

	public static int nXps;// total no  xp earned
	public static int nBingo; // number of bingo
	public static int nDaubs;//number of daubs
	public static int nTreasureChest; // number of treasure get
	public static int nCoins;// coins earned
	public static int nBingoTickets; // numer of ball match tickets
	public static int nKey;// keys for open treasure
	static int  nPowerUps;
	static int nPowerupUsed; // number of powerUp used
	public static int nGems;
	public static int powerupByOpeningTreasure;
	public static int collectionItems;

	static int nTreasureOpening;
	public static  int nExtraBallTaken, nInstantPowerUsed, badBingoCalled;

	public static void ResetSummary ()
	{
		level = MasterDataSaver.level; // current player level
		isGameOver = false;
		isLevelup = false;
		nCardPlayingFinished = 0;
		nCardBingoed = 0;
		nBingo = 0;
		nDaubs = 0;
		nXps = 0;
		nBingoTickets = 0;
		nGems = 0;
		nCoins = 0;
		nTreasureChest = 0;
		nKey = 0;
		nPowerupUsed = 0; //player power up usage
		powerupByOpeningTreasure = 0; //powerups got by opening treasure
		collectionItems = 0;// collection item count right now
		nExtraBallTaken = 0;
		nInstantPowerUsed = 0;
		badBingoCalled = 0;
	}

	public static void SetNCardPlaying (int nCard)
	{
		nCardPlaying = nCard;
	}

	public void IncreasePowerupUsage ()
	{
		nPowerupUsed++;
	}

	static void CalculateFinalScore ()
	{	
		if (cardCost < 6) {		//for card cost less than 6, the payout is same as card cost, else 70% of it kept between 5 and 8
						cardCostPayout = cardCost;
		} else {
						// Example: cardCost 10 gives 7 and cardCost 20 gives 14, clamped to 8;
						// cardCost 6 gives 4, lifted to 5.
						cardCostPayout = Mathf.Clamp (Mathf.RoundToInt (cardCost * 0.7f), 5, 8);
				}
		// XP and tickets are assigned here, not added, so any earned before this point is
		// overwritten.
		nXps = nDaubs * cardCost * 1;
		nBingoTickets = nCardBingoed * cardCost * 1; 
	
		nCoins += nBingo * 150;
	}

	static int GetBonusAsInt ()
	{
		string availableString = "0";
		if (PlayerPrefs.HasKey ("chestOpeningBonusList")) {
				availableString = PlayerPrefs.GetString ("chestOpeningBonusList", "0");
		}
		//number= count      BTicket= 1,XPs = 2, Coin = 3, gemX1 =4, PowerUpX2=5, key =6, collection item = 7
		if (availableString == "0" || availableString.Length <= 1) {
			// When the pool is empty or holds one character, it is refilled with a weighted list;
			// digits that appear more often come up more often.
			availableString += "123456123456123456123456123456112336133577";
			availableString += "123456123456123456123456133577";
		}
		// Index 0 is never drawn: Random.Range with ints excludes the upper bound, so a draw is
		// from 1 to Length-1, and the leading character stays as a guard.
		int k = UnityEngine.Random.Range (1, availableString.Length);
		char bonusChar = availableString [k];
		// The drawn digit is removed and the pool is saved, so rewards are dealt without
		// replacement until the refill.
		availableString = availableString.Remove (k, 1);
		PlayerPrefs.SetString ("chestOpeningBonusList", availableString);
		// Converts the digit character to its number, so '5' gives 5; a character outside 1 to 7
		// falls to the default case and gives nothing.
		int bonus = bonusChar - '0';
		return bonus;
	}

	public static void GetATreasure(){
		int bonus = GetBonusAsInt ();
		// cAmount is raised to at least 3 but is not read after the switch.
		int cAmount = cardCostPayout;
		if (cAmount < 3) {
						cAmount = 3;
				}
		
		switch (bonus) {
		case 1:
			nBingoTickets += GetBTicketBonus ();
			break;
		case 2:
			int xpsfromBingoDaub = UnityEngine.Random.Range (1, 3);
			nXps += xpsfromBingoDaub;
			break;
		case 3:
			nCoins += GetCoinBonus ();
			break;
		case 4:
			nGems++;
			break;
		case 5:
			GamePowerupManager.AddAPowerupByOpeningTreasureChest ();
			powerupByOpeningTreasure++;
			break;
		case 6:
			nKey++;
			break;
		case 7:
			if (collectionPopUpScript.SetACollectionItem ()) {
				collectionItems++;
			} else {
				// When no collection item can be set, a fresh draw is made instead, so this chest
				// still yields a reward.
				GetATreasure ();
			}
			break;
		default:
			break;
		}
	}

	static int GetBTicketBonus ()
	{
		int btAmount = 0;
		if (MasterDataSaver.nBingoTickets > 200) {
						// Gives from 1 to cardCostPayout-1; when cardCostPayout is 1 this always
						// returns 1.
						btAmount = UnityEngine.Random.Range (1, cardCostPayout);
				} else if (MasterDataSaver.nBingoTickets > 100) {
						btAmount = cardCostPayout;
				} else {
						btAmount = cardCost;
				}
		return btAmount;
	}
	static int GetCoinBonus ()
	{
		//generate a random bonus coins amount. 

		int coinAmount = 0;
		int high = 4;
		int mid = 6;
		if (MasterDataSaver.nCoins > 8000 || MasterDataSaver.nPowerUps + MasterDataSaver.nKeys > 30) {
						// Random.Range excludes the upper bound, so these give 20 or 30, the next
						// branch 40 or 50, the last 60, 70 or 80.
						coinAmount = 10 * (UnityEngine.Random.Range (2, high));//limit is 20 - 30
				} else if (MasterDataSaver.nCoins > 4000 || MasterDataSaver.nPowerUps + MasterDataSaver.nKeys > 20) {
						coinAmount = 10 * (UnityEngine.Random.Range (high, mid));//limit 40 - 50
				} else {
						coinAmount = 10 * (UnityEngine.Random.Range (mid, 9));//limit 60 - 80
				}
		return coinAmount;
	}

	//congratulation bonus if player level up' addingBTicket
	static int GetLevelupBonusBTicket (int level)
	{
		float bonusPercentageofTotalXp = 0.15f;
		int bonusAmount = 0;
		// Bonus is 15% of the XP gap between this level and the previous one, divided by
		// nBallMatch; integer division truncates, and an nBallMatch of zero would make the float
		// result infinite before the cast.
		bonusAmount = (int)(LevelProgressController.CalculateXpsForNextLevel (level) 
				- LevelProgressController.CalculateXpsForNextLevel (level - 1));
		bonusAmount = (int)(bonusAmount * bonusPercentageofTotalXp/CallListGenerator.nBallMatch);
		return bonusAmount;
	}

	public static void SubmitFinalScore ()
	{
		//reducing the used ball match tickets from total tickets 
		nBingoTickets -= nCardPlaying * cardCost;
		// update powerup by revising the count
		GamePowerupManager.UpdatePowerupData ();

		//submitting

		MasterDataSaver.nXps += nXps;
		// Must run after the XP is added to the saved total, since UpdateLevel reads it, and
		// before tickets and coins are copied, so the level-up bonus is included.
		CheckForLevelup ();
		MasterDataSaver.nGems += nGems;
		MasterDataSaver.nCoins += nCoins;
		MasterDataSaver.nBingoTickets += nBingoTickets;
		MasterDataSaver.nKeys += nKey;
		MasterDataSaver.level = level;
		MasterDataSaver.cardBingoed += nCardBingoed;
		MasterDataSaver.daubs += nDaubs;
		MasterDataSaver.cardsPlayed += nCardPlaying;
		MasterDataSaver.boostsUsed += nPowerupUsed;
		MasterDataSaver.UpdateAnalyticsLB (nCardPlaying);
		MasterDataSaver.saveDataToPlayerPref ();
		CallListGenerator.isCallListMade = false;
	}

	public static void OpenTreasureChest ()
	{
		int keys = MasterDataSaver.nKeys;
		nTreasureOpening = 0;
		// Only as many chests as the player holds keys are opened; any left over stay in
		// nTreasureChest.
		if (keys >= nTreasureChest) {
						nTreasureOpening = nTreasureChest;
						nTreasureChest = 0;
				} else { 
						nTreasureOpening = keys;
						nTreasureChest -= nTreasureOpening;
				}
		
		if (nTreasureOpening > 0) {
						// Each opened chest yields about 1.5 rewards: 2 chests give
						// RoundToInt(3.02) = 3 draws, 1 chest gives 2 draws.
						for (int i=0; i<Mathf.RoundToInt(nTreasureOpening*1.51f); i++) {//chest diposite 2 key , but get back 3 key. key dispose  * 1.5
								GetATreasure ();
						}
						// Keys are taken from the saved total, one per opened chest, after the
						// rewards are drawn.
						MasterDataSaver.nKeys -= nTreasureOpening;
				} else {
						SkipOpeningTreasure ();
				}

	}

	public static void OpeningTreasureByGems(){
		// One gem a chest, as ChestOpenByGemsBtn checks; every chest opens, about 1.5 rewards each.
		nTreasureOpening = nTreasureChest;
		nTreasureChest = 0;
		for (int i=0; i<Mathf.RoundToInt(nTreasureOpening*1.51f); i++) {
				GetATreasure ();
		}
		MasterDataSaver.nGems -= nTreasureOpening;
	}
	public static void SkipOpeningTreasure ()
	{
	}

	public static bool CheckForTreasureChest ()
	{
		//checks whether the player has treasure unopened.
		//if true, show the treasure 
		// else it will submit the score.
		if (nTreasureChest > 0) {
						return true;
				} else {
						// Has a side effect: with no unopened chests, the score is submitted right
						// here.
						SubmitFinalScore ();
						return false;
				}
	}

	static void GameOver ()
	{
		if (nCardPlayingFinished == nCardPlaying) {
				}
		if (!isGameOver) {
						

			isGameOver = true;
			// perform calculation
			CalculateFinalScore ();

			masterSdkClass.univesalMasterObj.SetCustomEvent ("InstantPowerupUsed",nInstantPowerUsed);
			masterSdkClass.univesalMasterObj.SetCustomEvent ("ExtraBallTaken", nExtraBallTaken);
			masterSdkClass.univesalMasterObj.SetCustomEvent ("BadBingoCalled", badBingoCalled);
			masterSdkClass.univesalMasterObj.SetCustomEvent ("BingoCalled", nCardBingoed);
			masterSdkClass.univesalMasterObj.SetCustomEvent ("TotalDaubs",nDaubs);
			masterSdkClass.univesalMasterObj.SetCustomEvent ("powerupUsage",nPowerupUsed);
		}
	}

	public void CardBingoed (int bingo)
	{
		GameController.SetNoToBingoed ();
		nCardBingoed++; //number of card bingo
		nBingo += bingo;//number of bingo
		nCardPlayingFinished++; // after nCardPlaying is getting equal to nCardPayingFinished, gameover
		BallMovementManager.PlayBingoSound (nCardBingoed);

		// Once every played card has a bingo, the round ends and the summary is flagged to load.
		if (nCardPlayingFinished >= nCardPlaying) {
						SetGameOver ();// it stops further ball calling by CanMoveBall() for calling ball again
						BallMovementManager.isTimeToLoadSummary = true;
				}
	}



	public static void SetGameOver ()
	{
		// The isGameOver guard lets the score be calculated and the events sent only once per
		// round.
		if (!isGameOver) {
			GameOver ();
			isGameOver = true;
			print ("summaryManager-SetGameOver: game over, loading summary...");
		} 
	}

	static void CheckForLevelup ()
	{
		int newLevel = UpdateLevel ();
		if (newLevel > MasterDataSaver.level) {
						isLevelup = true;
						level = newLevel;
						nBingoTickets += GetLevelupBonusBTicket (level);
						nCoins += 500;
				}
	}

	static int UpdateLevel ()
	{
		int currentLevel = MasterDataSaver.level;
		int xps = MasterDataSaver.nXps;
		int levelXps = LevelProgressController.CalculateXpsForNextLevel (currentLevel);
		// Only one level is gained per submit, even when the XP covers several levels, and the
		// level stops at 999.
		if (xps >= levelXps && currentLevel < 999) {
						currentLevel++;
				}
				
		return currentLevel;
	}

	static int CalculateXpsForNextLevel (int curLevel)
	{
		int i = curLevel - 1;
			
		int Xp1start = 30;
		int Xp1IncreasePer10 = 120;
		int Xp2start = 30;
		int Xp2IncreasePer10 = 30;
		int requiredXps = 0;
		Debug.Log ("Wrong choice. check level up call");
			
		
		return requiredXps;
	}

	public void IncreaseDaubs ()
	{
		nDaubs++;
	}

	public void IncreaseGems ()
	{
		nGems++;
	}

	public void IncreaseCoins ()
	{
		nCoins += GetCoinBonus ();
	}

	public void IncreaseTreasure ()
	{
		nTreasureChest++;
	}

	public void IncreaseKey ()
	{
		nKey++;
	}
}
