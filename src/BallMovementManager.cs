/*
 * Runs one round of ball calling. Every durationPerBallCall seconds, Update takes the next number
 * from callListInBallMove, spawns a ball, colours that number on the 75-number board, plays its
 * voice clip and auto-daubs cards. Each new ball slides into the first slot while the six-slot row
 * built in Start shifts one slot along and its far ball is destroyed. When the list runs out,
 * calling stops and an extra-ball offer with a countdown appears; buying adds five numbers, while
 * declining or running out leads to the round-over panel and the summary scene. The static state
 * is reset in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class BallMovementManager : MonoBehaviour {
	/// <summary>
	/// Seconds between ball calls; the field initializers below take the slide time (0.75 s) and
	/// the shrink time (0.3 s) from it.
	/// </summary>
	public static float durationPerBallCall= 1.5f;
	public static int onIndex = 0;
	public static List<int> callListInBallMove = new List<int> ();
	public GameObject iappanel;
	public static bool isTimeToLoadSummary=false;
	public GameObject roundOverPanel;
	public GameObject extraBallPanel;
	public GameObject parentPanel;
	public GameObject ballPrefab;
	public GameObject goSpawnPoint;
	public GameObject goAtFirstPosition;
	public GameObject goAtlastPos;
	private float distanceBetweenBalls;
	public GameObject comeEffect;
	[SerializeField]
	Sprite[] ballImages;
	/// <summary>
	/// Count of numbers called so far; entries before this index in callListInBallMove are the
	/// called ones, which CheckIfBallCalled relies on.
	/// </summary>
	public static int ballCalledIndex=0;
	private GameObject ball;
	private Vector3 spownPosition;
	public float makeBallSmallByPercent = 0.3f;
	private bool isMoveLerping=false;
	private float startTimeOfMoving=0f;
	private bool isSizeLerping=false;
	private float startTimeOfResizing=0f;
	private Vector3 startSize;
	private Vector3 endSize;
	List<GameObject> ballMoveList = new List<GameObject> ();
	List<GameObject> emptyGOList = new List<GameObject> ();
	public static bool isBallCalling = true;
	float timeDurationOfMoving=(durationPerBallCall/2f);
	float timeDurationOfResizing=(durationPerBallCall*0.2f);
	float waitingTimeStartAtForBallCall;
	string aplphabet = string.Empty;
	public bool autoDubbing;
	/// <summary>
	/// Numbers not in the base call list, handed out five at a time by ContinueWithExtraBall;
	/// _extraBallIndex is the next unused entry.
	/// </summary>
	List<int> _extraBallList=new List<int>();
	int _extraBallIndex=0;
	public GameController gameControllerInst;
	int numbetTogenerate=-1;
	readonly int extraBallCost=10;
	float _secCountEnd=1;
	int extraBallCountDwnTime=7;// sec up to extra ball timer
	string globalVarForPlayNumberSound=string.Empty;
	public static AudioClip[] numberSound;
	public static AudioClip[] aplphabetSound;
	public GameObject parentPanel4Tut;
	public GameObject BallPanel;
	public GameObject[] cards;
	public static Sprite[] startSprits;
	private RectTransform containerRectTransform;
	public UnityEngine.UI.Text ExtraBallCountDwnTmrTxt;
	public AudioClip acBadBingo;
	public AudioClip acOneBingo;
	public AudioClip acTwoBingo;
	public AudioClip acThreeBingo;
	/// <summary>
	/// Static copies of the inspector clips, set in Start, so that the static PlayBingoSound can
	/// reach them.
	/// </summary>
	private static AudioClip acBadBingoS;
	private static AudioClip acOneBingoS;
	private static AudioClip acTwoBingoS;
	private static AudioClip acThreeBingoS;
	public AudioClip acRoundOver;

	public void toggleAutoDubbing(){
		autoDubbing = !autoDubbing;
	}
	bool _isExtraBallProcessing = false;
	bool isShowedRoundOver=false;
	void Awake()
	{
		CallListGenerator.Awake1 ();
	}
	void Start () {	
		acBadBingoS = acBadBingo;
		acOneBingoS = acOneBingo;
		acTwoBingoS = acTwoBingo;
		acThreeBingoS = acThreeBingo;



		// These statics outlive a scene load, so they are reset here; AddRange copies the numbers,
		// so later reordering of CallListGenerator's array does not reach this list.
		ballCalledIndex = 0;
		callListInBallMove.Clear ();
		callListInBallMove.AddRange(CallListGenerator.GetCallList ());
		// Backdates the timer by 90% of the interval so the first ball comes about 0.15 s after
		// Start instead of a full 1.5 s.
		waitingTimeStartAtForBallCall = Time.time-durationPerBallCall*0.9f;
		spownPosition = goSpawnPoint.transform.localPosition;

		float distanceBetweenFirstPlaceAndLastPos = goAtlastPos.transform.position.x - goAtFirstPosition.transform.position.x;
		// Four gaps between the first and last markers; for example, x from 0 to 400 gives 100 per
		// slot.
		distanceBetweenBalls = distanceBetweenFirstPlaceAndLastPos / 4f;

		// Builds six slots at offsets 5, 4, ..., 0 times the spacing, so index 0 of both lists is
		// the far slot (one beyond goAtlastPos) and index 5 sits at goAtFirstPosition;
		// ballMoveList starts with placeholder clones that later balls push out.
		for (int i = 5; i >= 0; i--) {
			Vector3 posForBallMove = new Vector3 (goAtFirstPosition.transform.position.x + i * distanceBetweenBalls, goAtFirstPosition.transform.position.y , goAtFirstPosition.transform.position.z);
			GameObject gameObjectForPos = GameObject.Instantiate (goAtFirstPosition, posForBallMove, parentPanel.transform.rotation) as GameObject;
			GameObject ballForMove = GameObject.Instantiate (goAtFirstPosition, posForBallMove, parentPanel.transform.rotation) as GameObject;
			emptyGOList.Add (gameObjectForPos);
			ballMoveList.Add (ballForMove);
		}
		_extraBallList.AddRange(CallListGenerator.GetOffCallList ());
		_extraBallIndex = 0;
		isBallCalling = true;
	}
	/// <summary>
	/// Daubs the button on card yy that shows the number just called. Characters 0 and 2 of the
	/// button name give row and column, e.g. 3 and 1 give row 3, column 1; cell 2,2 is never
	/// daubed.
	/// </summary>
	void doAutoDubCheckOnCard(GamePlay yy){
		Button[] buttons1 = yy.parentPanel.GetComponentsInChildren<Button>();
		if (buttons1.Length > 0) {
			foreach (Button btn in buttons1) {
				Text tt = btn.GetComponentsInChildren<Text> ()[0];
				if (tt.text == string.Empty) {
					continue;
				}
				int num = 0;
				if(!int.TryParse(tt.text,out num)){
					UnityEngine.Debug.LogError ("failed to parse  " + tt.text);
				}
				else{
					// Both sides come from int.ToString, so this string compare matches plain
					// integer equality.
					if(String.Compare(int.Parse(tt.text).ToString(),numbetTogenerate.ToString())==0)
					{
						int xx=int.Parse(btn.name.Substring(0,1));
						int yyy=int.Parse(btn.name.Substring(2,1));
						if(!(xx==2 && yyy==2)){ //skip if free number
							
							yy.commandToCallOnClick(btn,xx,yyy, true);
						}
					}
				}
			}	
		} else {
			print("no btn generated yet !!!!!!!!!!!!!! ");
		}
	}

	/// <summary>
	/// Plays the clip whose name equals the pending number text, only when voice is on, then clears
	/// the pending text so a second call does nothing.
	/// </summary>
	void playNumberSound(){

		if (globalVarForPlayNumberSound == string.Empty) {
			return;
		}
		string toFind=globalVarForPlayNumberSound;
		for (int i = 0; i < numberSound.Length; i++) {
			string clipName=	numberSound[i].name;
			if(clipName==toFind){
				if (gameAudioMangement.playVoice) {
					AudioSource.PlayClipAtPoint (numberSound[i], Camera.main.transform.position);
				}
				break;
			}
		}
		globalVarForPlayNumberSound = string.Empty;
	}
	/// <summary>
	/// Colours the board entry named after the number by range: 1-15 red, 16-30 yellow, 31-45
	/// green, 46-60 gray, 61-75 cyan, anything else black; only the first matching entry of the 75
	/// changes.
	/// </summary>
	void markTheNumberInShowNumberPanel(string number){
		int answerIndex;
		Color bingoColor = Color.black;
		if (!int.TryParse (number, out answerIndex)) {	
			UnityEngine.Debug.LogError ("failed to load answerIndex from numberToMark" + answerIndex);
			return;
		}
		if (answerIndex <= 15) {
			bingoColor = Color.red;
		} else if (answerIndex <= 30) {
			bingoColor = Color.yellow;
		} else if (answerIndex <= 45) {
			bingoColor = Color.green;
		} else if (answerIndex <= 60) {
			bingoColor = Color.gray;
		} else if (answerIndex <= 75) {
			bingoColor = Color.cyan;
		}
		for (int i = 0; i < 75; i++) {
			string allNumberText = GameController.allNumbers[i].name;
			if (allNumberText == number) {

				GameController.allNumbers[i].GetComponent<Image>().color = bingoColor;
				Text tt = GameController.allNumbers[i].GetComponentsInChildren<Text> (true) [0];
				tt.color = Color.black;
				break;
			}
		}
	}
	void playAlphabetSound(string number){
	}
    public static void StopBallCalling()
	{
	}
	/// <summary>
	/// Spawns a ball at the spawn point under parentPanel and starts its shrink and slide together;
	/// Update then labels the returned ball.
	/// </summary>
	public GameObject BallCalled (int number)
	{
		ball = Instantiate (ballPrefab, spownPosition, parentPanel.transform.rotation) as GameObject;
		ball.transform.SetParent(parentPanel.transform,false);
		StartSizeLerping ();
		StartMoveLerping ();
		return ball;
	}

	/// <summary>
	/// Subtracts makeBallSmallByPercent from x and y as plain scale units, e.g. 1.0 to 0.7 with the
	/// default 0.3. The shrink shares startTimeOfMoving with the slide, which StartMoveLerping sets
	/// to the same Time.time right after.
	/// </summary>
	void StartSizeLerping()
	{
		isSizeLerping = true;
		startTimeOfMoving = Time.time;
		startSize = ball.transform.localScale;
		endSize = new Vector3 (ball.transform.localScale.x - makeBallSmallByPercent, ball.transform.localScale.y - makeBallSmallByPercent, ball.transform.localScale.z);
	}
	void StartSizeLerping1()
	{
		isSizeLerping = true;
		startTimeOfMoving = Time.time;
		startSize = ball.transform.localScale;
		endSize = new Vector3 (ball.transform.localScale.x - makeBallSmallByPercent, ball.transform.localScale.y - makeBallSmallByPercent, ball.transform.localScale.z);
	}
	Vector3 landPos;
	/// <summary>
	/// Records the spawn position as the slide's start; Update lerps from there to
	/// goAtFirstPosition.
	/// </summary>
	void StartMoveLerping(){
		startTimeOfMoving = Time.time;
		landPos = ball.transform.position;
		isMoveLerping = true;
	}

	/// <summary>
	/// With at least 10 gems and more than five unused extra numbers, appends the next five to the
	/// call list, resumes calling and charges the gems. With 50 extra numbers this allows nine
	/// purchases; at index 45 the test 50 &lt; 50 fails and the round ends. Too few gems opens the
	/// purchase panel instead.
	/// </summary>
	public void ContinueWithExtraBall()
	{
		
		if (SummaryManager.isGameOver)
			return;
		// Keeps the countdown in Update from skipping the offer while this purchase is handled;
		// ShowExtraBallPanel clears it again.
		_isExtraBallProcessing = true;
		if (MasterDataSaver.nGems >= extraBallCost) {

			UnityEngine.MonoBehaviour.print("Extra ball Adf");
			if (_extraBallIndex+5 < _extraBallList.Count) {
				for (int i=0;i<5;i++){
				
					callListInBallMove.Add (_extraBallList [_extraBallIndex++]);
				}
				isBallCalling = true;
				extraBallPanel.SetActive (false);
				MasterDataSaver.nGems -= extraBallCost;
				SummaryManager.nExtraBallTaken++;
				MasterDataSaver.UpdateVirtualCurrency ("EG", extraBallCost);

			} else {
				SkipExtraBall ();
			}
		} else {
	
			iappanel.SetActive (true);
			iappanel.GetComponentInChildren<InAppPurchaseManager> ().loadgemInfo ();
		}
	}
	public void SkipExtraBall()
	{
		// ShowRoundOver ignores repeat calls, so the countdown calling this every second after
		// reaching zero still shows the panel once.
		Invoke("ShowRoundOver",0.01f);
	}
	/// <summary>
	/// Runs 0.21 s after calling stops. While simulating, the offer is skipped; otherwise the
	/// countdown restarts at 7 and the panel shows only if a full five-ball purchase is still
	/// possible.
	/// </summary>
	void ShowExtraBallPanel(){
		if (simulatorScript.isSimulating) {
			Invoke("ShowRoundOver",0.1f);
			return;
		}
		_isExtraBallProcessing = false;
		if (_extraBallIndex + 5 < _extraBallList.Count && !SummaryManager.isGameOver) {
			extraBallCountDwnTime = 7;// sec up to extra ball timer
			extraBallPanel.SetActive (true);
		} else {
			SkipExtraBall ();
		}
	}
	/// <summary>
	/// The flag makes the sound, the game-over call and the scene load happen once; the summary
	/// scene loads 2 s later.
	/// </summary>
	void ShowRoundOver()
	{
		if (isShowedRoundOver)
			return;
		isShowedRoundOver = true;

		if(gameAudioMangement.playVoice && acRoundOver!=null)
			AudioSource.PlayClipAtPoint(acRoundOver, Camera.main.transform.position);
		roundOverPanel.SetActive (true);
		SummaryManager.SetGameOver ();
		Invoke("LoadSummeryScene",2f);
	}
	void LoadSummeryScene()
	{
		SceneManager.LoadScene("summeryScene");
	}
	void Update () {	
		// The flag is cleared before scheduling, so a raised flag leads to one load, 1.5 s later.
		if(isTimeToLoadSummary){
			isTimeToLoadSummary=false;
			Invoke("LoadSummeryScene",durationPerBallCall);
		}
		if (isBallCalling) {
			if (waitingTimeStartAtForBallCall + durationPerBallCall < Time.time) {
				waitingTimeStartAtForBallCall = Time.time;
				gameControllerInst.UpdateBallLeft ();
				// List exhausted: stop calling and, unless the game is over, zero the bingo
				// counter and offer extra balls; after a purchase, calling resumes at this same
				// index.
				if (ballCalledIndex >= callListInBallMove.Count) {
					isBallCalling = false;
					if (!SummaryManager.isGameOver) {
						print ("ball ses");
						gameControllerInst.MakeBingoLeftZero ();
						Invoke ("ShowExtraBallPanel", 0.21f);
					}
						return;
				}
				if (SummaryManager.isGameOver)
					return;
					  
				numbetTogenerate = callListInBallMove [ballCalledIndex++];
				// Backdating by a quarter interval makes the end-of-list check come 1.125 s after
				// the last ball instead of 1.5 s.
				if (ballCalledIndex == callListInBallMove.Count) {// make waiting time low when last ball is called
					waitingTimeStartAtForBallCall = Time.time - (durationPerBallCall / 4);
				}
					  

				GameObject g1 = BallCalled (numbetTogenerate);
				// The letter comes from ranges of 15 and picks the ball sprite below.
				if (numbetTogenerate <= 15) {
					aplphabet = "B";
				} else if (numbetTogenerate <= 30) {
					aplphabet = "I";
				} else if (numbetTogenerate <= 45) {
					aplphabet = "N";
				} else if (numbetTogenerate <= 60) {
					aplphabet = "G";
				}else if (numbetTogenerate <= 75) {
					aplphabet = "O";
				}

				// If no sprite is named after the letter, the ball keeps the prefab's name, text
				// and image.
				for (int i = 0; i < startSprits.Length; i++) {
					string toFind=startSprits[i].name;
					if (toFind==aplphabet) {
						g1.name = numbetTogenerate.ToString () + " _ball";
						Text tt = g1.GetComponentInChildren<Text> ();
						if (tt) {
							// Non-positive numbers show the list count, the number and the index
							// run together as text.
							if (numbetTogenerate <= 0) {
								tt.text = callListInBallMove.Count + " " + numbetTogenerate + ballCalledIndex;
							} else {
								tt.text = numbetTogenerate.ToString ();
							}
						}


						Image im = g1.GetComponentInChildren<Image> ();
						if (im) {
							im.sprite = startSprits [i];
						}

						break;
					}
				}
				markTheNumberInShowNumberPanel (numbetTogenerate.ToString ());
				globalVarForPlayNumberSound = numbetTogenerate.ToString ();
				Invoke ("playNumberSound", 0f);
				if (simulatorScript.isSimulating) {
					for (int i = 0; i < CardSelection.noOfCardSelected; i++) {
						GamePlay yyy = cards [i].gameObject.GetComponent<GamePlay> ();
						doAutoDubCheckOnCard (yyy);
					}
				}
				// Auto-daubs the last toAutoDaub selected cards, counting back from
				// noOfCardSelected; with 4 selected and toAutoDaub 2, cards[3] and cards[2] are
				// daubed.
				if (AutoDaubManager.toAutoDaub > 0) {
					int totalCards = CardSelection.noOfCardSelected;
					for (int i = 0; i < AutoDaubManager.toAutoDaub; i++) {
						GamePlay yyy = cards [--totalCards].gameObject.GetComponent<GamePlay> ();
						doAutoDubCheckOnCard (yyy);
					}
				}
			}
		} else {// countdown for extra ball.
			// Extra-ball countdown, one tick per second: it shows 7 down to 1, then the counter
			// hits 0 and, unless a purchase is in progress, the offer is skipped about seven
			// seconds after it appeared.
			if (_secCountEnd - Time.time < 0) {
				_secCountEnd = Time.time + 1;
				ExtraBallCountDwnTmrTxt.text = extraBallCountDwnTime.ToString ();

				extraBallCountDwnTime--;
				if (extraBallCountDwnTime <= 0) {
					extraBallCountDwnTime = 0;
						
					if (!_isExtraBallProcessing) {
						SkipExtraBall ();
					}
				}
			}
		}
		// Both lerps measure from startTimeOfMoving; shrinking stops once the fraction reaches 0.9
		// (about 0.27 s), keeping that frame's scale.
		if (isSizeLerping) {
			float distCovered = (Time.time - startTimeOfMoving);
			float awake1 = distCovered / timeDurationOfResizing;
			ball.transform.localScale = Vector3.Lerp (startSize, endSize, awake1);
			if (awake1 >= 0.9f) {
				isSizeLerping = false;
			}
		}
		if (isMoveLerping) {
			float distCovered = (Time.time - startTimeOfMoving);

			float awake1 = distCovered / timeDurationOfMoving;

			// The new ball slides from the spawn point to the first slot while balls 1 to 5 each
			// move one slot toward the far end; ballMoveList[0], already in the far slot, stays
			// put.
			ball.transform.position = Vector3.Lerp (landPos, goAtFirstPosition.transform.position, awake1);

			for (int i = 1; i < ballMoveList.Count; i++) {
				ballMoveList[i].transform.position = Vector3.Lerp (emptyGOList[i].transform.position, emptyGOList[i-1].transform.position, awake1);
			}
			// The far ball is destroyed and the new ball appended, keeping six entries with index
			// 5 at the first slot for the next call.
			if (awake1 >= 0.9f) {
				isMoveLerping = false;
				Destroy (ballMoveList[0]);
				ballMoveList.RemoveAt (0);
				ballMoveList.Add (ball);
			}
		}

	}
	/// <summary>
	/// Plays the clip for 0 to 3 bingos when voice is on; any other count plays nothing. Start must
	/// have copied the clips into the statics first.
	/// </summary>
	public static void PlayBingoSound(int noOfBingo)
	{
		if (!gameAudioMangement.playVoice) {
			return;
		}
		switch (noOfBingo) {
		case 0:
			AudioSource.PlayClipAtPoint(acBadBingoS, Camera.main.transform.position);
			break;
		case 1:
			AudioSource.PlayClipAtPoint(acOneBingoS, Camera.main.transform.position);
			break;
		case 2:
			AudioSource.PlayClipAtPoint(acTwoBingoS, Camera.main.transform.position);
			break;
		case 3:
			AudioSource.PlayClipAtPoint(acThreeBingoS, Camera.main.transform.position);
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Searches only the called part of the list, so numbers that are queued but not yet drawn
	/// return false.
	/// </summary>
	public static bool CheckIfBallCalled(int no)
	{
		for (int i = 0; i < BallMovementManager.ballCalledIndex; i++) {
			if (BallMovementManager.callListInBallMove [i] == no) {
					return true;
				}
		}
		return false;
	}
}
