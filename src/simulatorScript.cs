/*
 * Runs an automated play loop for testing, starting once StartSimulationAsGuest sets isSimulating.
 * The object survives scene loads. One second after each known scene loads, it takes that scene's
 * next step: sliding to the last unlocked room and pressing play, picking a card count, turning on
 * automatic daubing, or clicking through the summary screens. A level-up is appended to the
 * results file and leads back to level selection. An on-screen button stops the run and shows the
 * iteration count.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class simulatorScript : MonoBehaviour
{

	public int simulator_iterationNumber;
	/// <summary>
	/// Static, so other scripts can read it; OnGUI and OnLevelWasLoaded check it before acting.
	/// </summary>
	public static bool isSimulating = false;
	GUIStyle style = null;
	GUIStyle style2 = null;

	/// <summary>
	/// Static and never reset here, so each pass slides only past rooms unlocked since the previous
	/// pass.
	/// </summary>
	public static int curRoomIdx;

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}

	// Use this for initialization
	void Start()
	{
		simulator_iterationNumber = 0;
	}


	void InitStyles()
	{
		style = new GUIStyle();
		style.normal.textColor = Color.white;
		style.fontSize = 16;
		style.fontStyle = FontStyle.BoldAndItalic;
		style.alignment = TextAnchor.UpperLeft;
		style.wordWrap = true;
		style2 = new GUIStyle();
		style2.normal.textColor = Color.white;
		style2.fontSize = 12;
		style2.fontStyle = FontStyle.Italic;
		style2.alignment = TextAnchor.UpperLeft;
		style2.wordWrap = true;
	}

	void OnGUI()
	{
		// Drawn only while simulating. The second button has no handler and serves as a label.
		if (!isSimulating)return;

		int count = 0;

		if (GUI.Button(new Rect(2, 5, 250, 50), "stop Simulation"))
		{
			isSimulating = false;
			if (FindObjectOfType<BallMovementManager>() != null)
				FindObjectOfType<BallMovementManager>().autoDubbing = false;

		}

		GUI.Button(new Rect(5, 60, 250, 50), "iteration " + simulator_iterationNumber);
	}

	void destroyGameobjectWIthAllChilds(GameObject gameObject)
	{
		foreach (Transform child in gameObject.transform)
		{
			print("detroying ---> " + child.gameObject.name);
			Destroy(child.gameObject);

		}
		Destroy(gameObject);
	}

	void OnLevelWasLoaded()
	{
		if (!isSimulating)
			return;
		if (Application.loadedLevelName == "levelSelectionScene")
		{
			// Invoke finds methods by name, so these strings must match the part method names.
			Invoke("part2_OnlevelSelectionScene", 1f);
		}
		if (Application.loadedLevelName == "cardSelection")
		{
			Invoke("part3_OncardSelection", 1f);
		}
		if (Application.loadedLevelName == "playScene_4card")
		{
			Invoke("part4_OnPlayScene_4card", 1f);
		}

		if (Application.loadedLevelName == "summeryScene")
		{
			Invoke("part5_summeryScene", 1f);
		}
	}



	public void StartSimulationAsGuest()
	{
		isSimulating = true;
		LobbyController lobbyController = (LobbyController)FindObjectOfType(typeof(LobbyController));
		lobbyController.LoadScene("levelSelectionScene");
	}

	public void part2_OnlevelSelectionScene()
	{
		SlideUnlockedRooms();
		   
	}
	IEnumerator part2_OnlevelSelectionScene2()
	{
		yield return new WaitForSeconds(1.0f);
		ScrollSystem4LevelUnlock.PlayBtnFunctionality();
	}

	public void part3_OncardSelection()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag("canvasMain");
		if (gos.Length > 0)
		{
			GameObject mygo = gos[0];

			CardSelection cardselectionScript = (CardSelection)FindObjectOfType(typeof(CardSelection));
			// Requires a CardSelection in the scene.
			cardselectionScript.OnClickCardBtn(GetRandomUnlockedCards());
		}

	}

	void part4_OnPlayScene_4card()
	{
		FindObjectOfType<BallMovementManager>().autoDubbing= true;

	}

	void part5_summeryScene()
	{

		StartCoroutine(part5_summeryScene2());
	}
	IEnumerator part5_summeryScene2()
	{
		yield return new WaitForSeconds(3f);

		SummaryUI tee = (SummaryUI)FindObjectOfType(typeof(SummaryUI));
		// The chest steps run only when the continue click returns true.
		bool temp = tee.OnClickSummaryContinueBtn();
		if (temp)
		{

			yield return new WaitForSeconds(1f);
			tee.OnClickChestOpenBtn(null);
			yield return new WaitForSeconds(3f);
			tee.ContinueOpenedChest();
		}

		// Collection items are continued two seconds later, and only when there are any.
		if (SummaryManager.collectionItems > 0)
		{
			yield return new WaitForSeconds(2f);
			tee.ContinueCollection(null);
		}

		if (SummaryManager.isLevelup)
		{

			SaveSimulatorData.AddScoresToFile();
			yield return new WaitForSeconds(2f);
			// Only a level-up reloads level selection from here.
			Application.LoadLevel("levelSelectionScene"); 

		}
		// Counted whether or not a level-up happened.
		simulator_iterationNumber++;
	}



	static public int GetRandomUnlockedCards()
	{
		// Integer Range excludes its upper bound. Level 4 or more gives 3 or 4 cards, level 3
		// gives 2 or 3, and lower levels use the level itself, so level 1 plays one card.
		if (MasterDataSaver.level >= 4)
		{
			return UnityEngine.Random.Range(3, 5);
		}
		if (MasterDataSaver.level >= 3)
		{
			return UnityEngine.Random.Range(2, 4);
		}
		return MasterDataSaver.level;
	}


	public string GetAUnlockedRoom()
	{
		int totalRooms = ScrollSystem4LevelUnlock.GetRoomValue();
		// Picks an index from 0 to totalRooms-1 and returns the label text of that room's button.
		int connt = UnityEngine.Random.Range(0, totalRooms);

		string _rStr = ScrollSystem4LevelUnlock.levels[connt].GetComponentInChildren<Text>().text;
	
		return (_rStr);
	}

	public void SlideUnlockedRooms()
	{
		int totalRooms = ScrollSystem4LevelUnlock.GetRoomValue();
		StartCoroutine(SlideRooms(totalRooms));
	}

	IEnumerator SlideRooms(int roomIndex)
	{

		ScrollSystem4LevelUnlock ss = (ScrollSystem4LevelUnlock)FindObjectOfType(typeof(ScrollSystem4LevelUnlock));

		// Slides once per second from the stored index up to the room count. For example, going
		// from 2 to 5 takes three slides over three seconds, and play is pressed 1.5 s after that.
		for (int i = curRoomIdx; i < roomIndex; i++)
		{

			yield return new WaitForSeconds(1f);

			ss.NextScreen();
			curRoomIdx++;

		}
		yield return new WaitForSeconds(1.5f);
		ScrollSystem4LevelUnlock.PlayBtnFunctionality();
	}

}
