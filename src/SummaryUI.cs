/*
 * Runs the end-of-game summary: Start fills the score texts from SummaryManager's static counters,
 * and the continue button leads to the chest screen while unopened chests remain. Chests open with
 * keys or gems through SummaryManager, after which the panel switches to its opened state and
 * reveals the reward objects in turn. SummaryManager.SubmitFinalScore must run before isLevelup is
 * read, since its level check sets that flag; the flow ends in the collection pop-up, the level-up
 * pop-up or the card selection scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

using DG.Tweening;

public class SummaryUI : MonoBehaviour
{

	public collectionPopUpScript collectionInstance;
	public Image BG;
	public AudioClip acLevelup, acAlmostThere;
	public GameObject chestOpenEffect;
	public AudioClip effectSoundClip4ChestOpen;
	public Sprite chestSprite;
	public Image chestImg;


	#region all ui controlls
	public GameObject rewordScreen, chestOpenPromotion, openedChest;
	public Text xpsPanel;
	public Text coinsPanel;
	public Text bingoTicketPanel;
	public Text key;
	public Text bingoPanel;
	public Text daubsPanel;
	public Text level;
	public Text noToBingoText;
	public Text TreasureToOpen;
	public Text NeedKeys;
	public Text TotalKeys;
	public Text openxpsPanel;
	public Text opencoinsPanel;
	public Text openbingoTicketPanel;
	public Text openkey, openpowerupsPanel, opengemsPanel;
	public Image chestClosedImage;
	public GameObject nTrasureImage;
	public GameObject keyPanel;
	public Button chestOpenBtn;
	public Button chestOpenSkipBtn;
	public Button continueBtn;

	public Text levelupLevelText;
	#endregion

	public GameObject storyUi;
	//Obg For openin treasurebyGems
	public GameObject openingTreasurebyGemPanel;
	#region Pop ups
	[Header ("Pop ups")]
	public GameObject levelupScreen;
	public GameObject collectionScreen, iappanel;
	public AudioClip popupClip;
	#endregion
	public List<GameObject> allGo;
	public CFX_Demo_New ps;
	private Vector3 posOfButtonClicked = new Vector3 (0, 0, 0);
	// Use this for initialization
	void Start ()
	{

		collectionPopUpScript.currentCityName = GameState.currentCity; 

		collectionInstance.LoadCollectionItems ();

		Sprite sprite = GameState.GetBG ();
		if (sprite != null) {
						BG.sprite = sprite;
				}
		if (SummaryManager.nBingo < 1) {

				}
		ShowScore ();
		rewordScreen.SetActive (true);
		chestOpenPromotion.SetActive (false);
		if (openedChest)
			openedChest.SetActive (false);
		// The opened-treasure texts are filled here too, from counters that at this point hold
		// only the game's own earnings.
		ShowOpenedTreasureData ();



	}

	void spawnParticleEffectAndPlayRelatedSound (Vector3 pos)
	{
		GameObject particleEffect = Instantiate (chestOpenEffect, pos, Quaternion.identity) as GameObject;
		particleEffect.SetActive (true);
		ParticleSystem ps = particleEffect.GetComponent<ParticleSystem> ();
		// Looped particle systems do not end on their own, so they get the auto-stop and
		// auto-destruct components; non-looping ones are left as they are.
		if (ps != null && ps.loop) {
						particleEffect.gameObject.AddComponent<CFX_AutoStopLoopedEffect> ();
						particleEffect.gameObject.AddComponent<CFX_AutoDestructShuriken> ();              
				}

				// The local variable ps hides the field of the same name, so this.ps is needed to
				// reach the list of on-screen particles.
				this.ps.onScreenParticles.Add (particleEffect);

				if (gameAudioMangement.playSoundEffects) {
						AudioSource.PlayClipAtPoint (effectSoundClip4ChestOpen, Camera.main.transform.position);
			}
		chestImg.sprite = chestSprite;
	}

	public void SetOpeningTreasureData (int nTreasureToOpen, int totalKeys)
	{
		TreasureToOpen.text = nTreasureToOpen.ToString ();
		NeedKeys.text = nTreasureToOpen.ToString ();
		TotalKeys.text = totalKeys.ToString ();
	}

	public void OnClickSummaryContinueBtnManual (Transform btn)
	{
		btn.localScale = Vector3.one;
		// Restores the scale that OnDown set to 0.9 before running the shared continue logic.
		bool isActivatisTreasureChest = OnClickSummaryContinueBtn ();
	}

	public bool OnClickSummaryContinueBtn ()
	{
		masterSdkClass.univesalMasterObj.startChecking4ANetworkWithPossibleInternetConnection ();
		// CheckForTreasureChest submits the final score itself when no chest is left, so in the
		// else branch isLevelup is already up to date.
		if (SummaryManager.CheckForTreasureChest ()) {
						chestOpenPromotion.SetActive (true);
						rewordScreen.SetActive (false);
						SetOpeningTreasureData (SummaryManager.nTreasureChest, MasterDataSaver.nKeys);
						ShowOpenedTreasureData ();
						return true;
				} else {
						if (SummaryManager.isLevelup)
								ActivatingLevelupTask ();
						else {
								print ("loading level selection...");
								LoadLevelCardSelection ();
						}
						return false;
				}

	}

	public void OnClickChestOpenBtn (Transform btn)
	{
		// Opens as many chests as there are keys, with about 1.5 rewards each: 2 chests and 5 keys
		// open both, give RoundToInt(3.02) = 3 rewards and spend 2 keys. With no keys none open,
		// yet the panel still switches to its opened state.
		SummaryManager.OpenTreasureChest ();
		TotalKeys.text = MasterDataSaver.nKeys.ToString ();
		UpdateGuiForOpeningTresure ();
		masterSdkClass.univesalMasterObj.SetCustomEvent ("OpenChest", 1);
	}

	void OpenChestAnimation ()
	{
		chestOpenEffect.SetActive (true);
		chestImg.sprite = chestSprite;
		if (gameAudioMangement.playSoundEffects && effectSoundClip4ChestOpen != null) {
			SoundManager.Instance.PlayAudioSfx(effectSoundClip4ChestOpen);
		}
		// Each object scales in over 0.3 s, shakes for 0.3 s, then waits 1 s, so three objects
		// take 4.8 s; all are activated at once, before their tweens play.
		Sequence sq = DOTween.Sequence ();
		foreach (GameObject go in allGo) {
			go.SetActive (true);
			sq.Append (go.transform.DOScale (Vector3.one, 0.3f));
			sq.Append (go.transform.DOShakeScale (0.3f, 0.2f, 5, 12));
			sq.AppendInterval (1);
		}

	}

	void UpdateGuiForOpeningTresure ()
	{
		// Texts are refreshed first so the rewards just granted show when the opened chest
		// appears; then the closed chest, key panel and open and skip buttons are hidden and only
		// the continue button stays.
		ShowOpenedTreasureData ();
		openedChest.SetActive (true);
		OpenChestAnimation ();
		chestClosedImage.gameObject.SetActive (false);
		nTrasureImage.SetActive (false);
		keyPanel.SetActive (false);
		chestOpenBtn.gameObject.SetActive (false);
		chestOpenSkipBtn.gameObject.SetActive (false);
		continueBtn.gameObject.SetActive (true);
	}

	IEnumerator OpenAllReard ()
	{
			
		// Indexes allGo from 0 to 5, so the list must hold at least six objects; one more is shown
		// every 0.4 s.
		for (int i = 0; i < 6; i++) {
			allGo [i].SetActive (true);	
			yield return new WaitForSeconds (0.4f);
		}
	}

	public void ChestOpenByGemsBtn ()
	{
		print ("chest opening by gems.");
		// Costs one gem per chest: with 3 chests and 3 gems all three open, RoundToInt(4.53) gives
		// 5 rewards and gems drop to 0. With too few gems nothing changes and the purchase panel
		// opens instead.
		if (SummaryManager.nTreasureChest <= MasterDataSaver.nGems) {
						SummaryManager.OpeningTreasureByGems ();
						openingTreasurebyGemPanel.SetActive (false);
						UpdateGuiForOpeningTresure ();
				} else {
						iappanel.SetActive (true);
						iappanel.GetComponentInChildren <InAppPurchaseManager> ().loadgemInfo ();
				}

	}

	public void SkipChestOpenByGemsBtn ()
	{
		//show normal chest opening     
				openingTreasurebyGemPanel.SetActive (false);
				// Switches to the opened-chest view without opening any chest, so the reward texts
				// show only the game's own earnings.
				UpdateGuiForOpeningTresure ();
	}

	public void OnDown (Transform button)
	{
		button.localScale = new Vector3 (0.9f, 0.9f, 1);
	}

	public void OnClickChestOpenSkipBtn (Transform button)    // skipped chest opening.
	{
		button.localScale = new Vector3 (1, 1, 1);
		print ("chest open skiped.");
		ContinueOpenedChest ();
		masterSdkClass.univesalMasterObj.SetCustomEvent ("OpenChest", 0);
	}

	public void ContinueOpenedChest ()
	{
		// Submitting first matters: its level check sets isLevelup, which the branches below read;
		// collected items come before the level-up pop-up, which is otherwise shown here or after
		// the collection screen.
		SummaryManager.SubmitFinalScore ();
		if (SummaryManager.collectionItems > 0) {
						collectionScreen.SetActive (true);
						chestOpenPromotion.SetActive (false);
				} else if (SummaryManager.isLevelup) {							
						ActivatingLevelupTask ();
						chestOpenPromotion.SetActive (false);
				} else {
						LoadLevelCardSelection ();
				}
	}

	public void ContinueLevelup (Transform btn)
	{
		btn.localScale = Vector3.one;
		LoadLevelCardSelection ();
	}

	public void ContinueCollection (Transform btn)
	{
				if (!simulatorScript.isSimulating)
						btn.localScale = Vector3.one;
				if (SummaryManager.isLevelup) {
						ActivatingLevelupTask ();
						collectionScreen.SetActive (false);
				} else {
						LoadLevelCardSelection ();
				}
	}

	public void LoadLevelCardSelection ()
	{
				SceneManager.LoadScene ("cardSelection");
		}

	void ActivatingLevelupTask ()
	{
		//popup a leveling up window.
			print ("------------------level up-----popup");
			if (gameAudioMangement.playSoundEffects) {
				if (acLevelup != null)
						AudioSource.PlayClipAtPoint (acLevelup, Camera.main.transform.position);
		}
		if (levelupScreen) {
						UpdateLevelUp ();
						levelupScreen.SetActive (true);
		}

	}

	void UpdateLevelUp ()
	{
		levelupLevelText.text = SummaryManager.level.ToString ();

	}

	public void ShowScore ()
	{
		if (xpsPanel) {
						xpsPanel.text = SummaryManager.nXps.ToString ();
				}
		if (coinsPanel) {
						coinsPanel.text = SummaryManager.nCoins.ToString ();
				}
		if (bingoTicketPanel) {
						bingoTicketPanel.text = SummaryManager.nBingoTickets.ToString ();
				}
		if (key) {
						key.text = SummaryManager.nKey.ToString ();
				}
		if (bingoPanel) {
						bingoPanel.text = SummaryManager.nBingo.ToString ();
				}
		if (daubsPanel) {
						daubsPanel.text = SummaryManager.nDaubs.ToString ();
				}
		if (level) {
						level.text = SummaryManager.level.ToString ();
				}

		// The count from GameController is shown only after at least one bingo; with none the text
		// reads 0.
		if (SummaryManager.nBingo > 0) {
						if (noToBingoText) {
								noToBingoText.text = GameController.noTobingoed.ToString ();
						}
				} else {
						if (noToBingoText) {
								noToBingoText.text = "0";
						}
				}

	}

	public void ShowOpenedTreasureData ()
	{
		if (openxpsPanel) {
						openxpsPanel.text = SummaryManager.nXps.ToString ();
				}
		if (opencoinsPanel) {
						opencoinsPanel.text = SummaryManager.nCoins.ToString ();
				}
		if (openbingoTicketPanel) {
						openbingoTicketPanel.text = SummaryManager.nBingoTickets.ToString ();
				}
		if (openkey) {
						openkey.text = SummaryManager.nKey.ToString ();
				}
		if (openpowerupsPanel) {
						openpowerupsPanel.text = SummaryManager.powerupByOpeningTreasure.ToString ();
				}
		if (opengemsPanel) {
						opengemsPanel.text = SummaryManager.nGems.ToString ();
				}
	}

	public void LoadStoryData ()
	{
		//for viewing StoryUI on sumaryScene. where the storyUI will not play the full pull from place1, rather will
		//display the lines from place1.
		print ("---Story data in SummaryScene from SummaryUI ");
				storyUi.SetActive (true);
				storyUi.GetComponentInChildren<Text> ().text = "You are now seeing our story.";
				StartCoroutine (SetStoryText (storyUi, "Our story will continue..."));
		}

	IEnumerator SetStoryText (GameObject go, string storyLines)
	{
		//for viewing StoryUI on sumaryScene. where the storyUI will not play the full pull from place1, rather will
		//displays the lines from place1.
		yield return new WaitForSeconds (1.5f);
				if (go) {
						Text tx = go.GetComponentInChildren<Text> ();
						if (tx) {
								tx.text = storyLines;
						}
				
				}
				yield return new WaitForSeconds (2.5f);
		// After the new line has shown for 2.5 s, the panel slides to x = -10 in world space over
		// 0.5 s; one second later the cat and bubble pop-up runs its exit sequence.
		go.transform.DOMoveX(-10,0.5f);
				yield return new WaitForSeconds (1f);
				if (go) {
					StoryPopUpAnim.Instance.StoryAnimColupse ();
					
				}
		}
}
