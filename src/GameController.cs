/*
 * Runs the shared status side of a bingo round: a 75-cell number grid, switching between two pairs
 * of cards, and random player, card and bingos-left figures. The bingos-left figure falls on a
 * schedule. UpdateBallLeft feeds BallCalled, which at 15, 10, 5 and 2 balls left queues waits
 * through SplitTimeDuration, and Update spends one wait per decrement made by PrintBingoLeft.
 * Start must run the Initialize methods before any ball is reported, as they set the values the
 * schedule reads.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {

    /// <summary>
    /// Static; InitializeNumbers fills it in layout order, five per row, so a cell's index is row *
    /// 5 + column rather than its number minus one.
    /// </summary>
    public static GameObject[] allNumbers = new GameObject[75];
    public Image BG;
    public Image floater;

    [Header("Toggle All number")]
    public GameObject showNumber;
    public GameObject showInfo;
    bool _isAllNoShowing;

    [Header("Show All number")]
    public GameObject numberParentPanel;
    public GameObject numberPrefab;

    [Header("Card switch")]
    public GameObject card1n2;
    public GameObject card3n4;
    public Button showcardBtn;
    public Sprite active12image;
    public Sprite active34image;
    public Image cardIndicator12;
    public Image cardIndicator34;
    public Button switchCardArrowBtn;
    public Sprite arrowUp;
    public Sprite arrowDown;
    bool showing1StHolder = true;
    Vector3 oreginalPos;
    Vector3 distancePos;

    [Header("Game Status")]
    public Text bingoLeftText;
    public Text playerText;
    public Text cardText;
    int players;
    int cards;
    private static bool isSetBingoed = false;
    public static int noTobingoed;
    int ballLeft;
    /// <summary>
    /// Static so SetNoToBingoed can read it. PrintBingoLeft shows the value and then decrements it,
    /// so this sits one below the shown figure, and -1 ends the countdown.
    /// </summary>
    static int bingoLeft;
    float durationPerBallCall = 5f;
    float oneOfEightOfBingoLeft;
    bool isTimeDurationListEmpty;
    List<float> timeDurationList = new List<float>();
    float waitingTimeStartAt;
    float currentWaitingDuration;

    public AudioClip acFewMoreBingo;
    public AudioClip acNoMoreBingo;

    Transform parentEffects;

    // Use this for initialization
    void Start() {
        parentEffects = GameObject.Find("EffectParent").transform;
        Sprite bg = GameState.GetBG();
        if (bg != null) {
            BG.sprite = bg;
        }

        Sprite floaterSprite = collectionPopUpScript.GetFloaterSprite(GameState.currentCity);
        if (floaterSprite != null) {
            floater.sprite = floaterSprite;
        }

        _isAllNoShowing = false;
        showNumber.SetActive(false);
        showInfo.SetActive(true);

        InitializeNumbers();
        InitializeCardSwitch();
        InitializeGameStatus();
    }

    /// <summary>
    /// Once the current wait has passed, each tick prints (which decrements) and then loads the
    /// next wait, or sets the empty flag until SplitTimeDuration refills the queue. The wait is
    /// loaded after printing, so n waits queued into an empty queue give n + 1 decrements; e.g. [a,
    /// b] prints at once, after a, and after b.
    /// </summary>
    void Update() {
        if (!isTimeDurationListEmpty) {
            if (bingoLeft >= 0 && waitingTimeStartAt + currentWaitingDuration < Time.time) {
                waitingTimeStartAt = Time.time;

                PrintBingoLeft();

                if (timeDurationList.Count == 0) {
                    isTimeDurationListEmpty = true;
                }
                else {
                    currentWaitingDuration = timeDurationList[0];
                    timeDurationList.RemoveAt(0);
                }
            }
        }
    }

    public void TogleShowingNumber() {
        if (_isAllNoShowing) {
            showNumber.SetActive(false);
            showInfo.SetActive(true);
        }
        else {
            showNumber.SetActive(true);
            showInfo.SetActive(false);
        }
        _isAllNoShowing = !_isAllNoShowing;
    }

    void InitializeNumbers() {
        const int maxBingoNumber = 75, maxColumn = 5, maxRow = 15;
        RectTransform prefabRect = numberPrefab.GetComponent<RectTransform>();
        RectTransform parentPanelRect = numberParentPanel.gameObject.GetComponent<RectTransform>();

        // Cells are a fifth of the panel's width and a fifteenth of its height, so 5 x 15 of them
        // fill it; width and height below are read back after this resize.
        prefabRect.sizeDelta = new Vector2(parentPanelRect.rect.width / maxColumn, parentPanelRect.rect.height / maxRow);

        float width = prefabRect.rect.width;
        float height = prefabRect.rect.height;

        int row = 0;
        for (int number = 0; number < maxBingoNumber; number++) {
            // row is raised before use, so it runs 1 to 15, and y, the cell's bottom edge, starts
            // one cell height below half the panel height.
            if (number % maxColumn == 0) row++;
            GameObject tempNumber = Instantiate(numberPrefab);
            allNumbers[number] = tempNumber;
            tempNumber.transform.SetParent(numberParentPanel.gameObject.transform);
            RectTransform rect = tempNumber.GetComponent<RectTransform>();

            // Column is number % 5, stepping right from minus half the panel width; e.g. index 7
            // has column 2 and row 2.
            float x = -parentPanelRect.rect.width / 2 + width * (number % maxColumn);
            float y = parentPanelRect.rect.height / 2 - height * row;

            rect.offsetMin = new Vector2(x, y);
            x = rect.offsetMin.x + width;
            y = rect.offsetMin.y + height;
            rect.offsetMax = new Vector2(x, y);

            rect.localScale = new Vector3(1, 1, 1);
        }

        int startIndex = 1;
        // Labels column by column: for column i, j steps through i, i+5, ..., i+70 while
        // startIndex keeps counting, so column 0 gets 1-15, column 1 gets 16-30, up to 61-75 in
        // column 4; e.g. 17 lands at index 6.
        for (int i = 0; i < 5; i++) {
            int j = i;
            for (int k = i; k < 75; k++) {
                if (j == k) {
                    j += 5;
                    allNumbers[k].name = string.Empty + startIndex;
                    Transform[] childs = allNumbers[k].transform.GetComponentsInChildren<Transform>(true);
                    foreach (Transform child in childs) {
                        if (child.gameObject.name == "Text") {
                            child.gameObject.GetComponent<Text>().text = string.Empty + startIndex;
                        }
                    }
                    startIndex++;
                }
            }
        }
    }

    void InitializeCardSwitch() {
        oreginalPos = card1n2.transform.position;
        distancePos = new Vector3(card1n2.transform.position.x + 10000f, card1n2.transform.position.y, card1n2.transform.position.z);

        // Two or fewer cards means a single pair, so both switch buttons are hidden and left
        // unwired; otherwise both share one SwitchCard listener.
        if (CardSelection.noOfCardSelected <= 2) {
            showcardBtn.gameObject.SetActive(false);
            switchCardArrowBtn.gameObject.SetActive(false);
        }
        else {
            UnityEngine.Events.UnityAction listener = new UnityEngine.Events.UnityAction(() => { SwitchCard(); });
            if (showcardBtn != null) {
                showcardBtn.onClick.AddListener(listener);
            }

            if (switchCardArrowBtn != null) {
                switchCardArrowBtn.onClick.AddListener(listener);
            }
        }

        cardIndicator34.gameObject.SetActive(false);
    }

    public void SwitchCard() {
        // Clears every effect under EffectParent, where the cards' particles are spawned at button
        // positions, before the pairs trade places.
        foreach (Transform effectChild in parentEffects) {
            Destroy(effectChild.gameObject);
        }

        showing1StHolder = !showing1StHolder;

        if (showing1StHolder) {
            card1n2.transform.position = oreginalPos;
            card3n4.transform.position = distancePos;
            showcardBtn.image.sprite = active12image;
            cardIndicator12.gameObject.SetActive(true);
            cardIndicator34.gameObject.SetActive(false);
            switchCardArrowBtn.image.sprite = arrowDown;
        }
        else {
            card1n2.transform.position = distancePos;
            card3n4.transform.position = oreginalPos;
            showcardBtn.image.sprite = active34image;
            cardIndicator12.gameObject.SetActive(false);
            cardIndicator34.gameObject.SetActive(true);
            switchCardArrowBtn.image.sprite = arrowUp;
        }
    }

    void InitializeGameStatus() {
        durationPerBallCall = BallMovementManager.durationPerBallCall;
        ballLeft = CallListGenerator.nBallCall;
        // Integer Random.Range excludes its maximum: bingoLeft is 25-54 and players 40-70; e.g. 50
        // players gives 135 cards.
        bingoLeft = UnityEngine.Random.Range(25, 55);
        bingoLeftText.text = bingoLeft.ToString();
        oneOfEightOfBingoLeft = bingoLeft / 8f;
        isTimeDurationListEmpty = false;
        players = UnityEngine.Random.Range(40, 71);
        playerText.text = players.ToString();
        cards = Mathf.FloorToInt(players * 2.7f);
        cardText.text = cards.ToString();

        noTobingoed = bingoLeft;
        isSetBingoed = false;
    }

    /// <summary>
    /// Changes noTobingoed once per InitializeGameStatus, to its start value minus current
    /// bingoLeft plus one; e.g. start 40 with bingoLeft now 29 (30 shown) gives 12.
    /// </summary>
    public static void SetNoToBingoed() {
        if (!isSetBingoed) {
            isSetBingoed = true;
            noTobingoed = noTobingoed - bingoLeft + 1;
        }
    }

    /// <summary>
    /// Reports the count before decrementing, so a ball count of 20 makes the first call pass 20.
    /// </summary>
    public void UpdateBallLeft() {
        BallCalled(ballLeft);
        ballLeft--;
    }

    /// <summary>
    /// Forces a last BallCalled(1), which schedules nothing and leaves ballLeft at 0, then zeroes
    /// the bingos-left figure.
    /// </summary>
    public void StopBallCalling() {
        ballLeft = 1;
        UpdateBallLeft();
        MakeBingoLeftZero();
    }

    /// <summary>
    /// Acts only while positive: printing 0 plays the no-more clip, shows 0 and leaves bingoLeft at
    /// -1, which stops Update.
    /// </summary>
    public void MakeBingoLeftZero() {
        if (bingoLeft > 0) {
            bingoLeft = 0;
            PrintBingoLeft();
        }
    }

    void PrintBingoLeft() {
        if (bingoLeft == 0 && gameAudioMangement.playVoice && acNoMoreBingo != null) {
            AudioSource.PlayClipAtPoint(acNoMoreBingo, Camera.main.transform.position);
        }

        if (bingoLeft >= 0) {
            bingoLeftText.text = bingoLeft.ToString();
            bingoLeft--;
        }

        // Checked after the decrement, so the punch starts once 6 is shown.
        if (bingoLeft <= 5) {
            bingoLeftText.transform.DOPunchScale(new Vector3(0.04f, 0.04f, 0), 0.9f, 5, 0.4f);
        }
    }

    /// <summary>
    /// Queues four batches by balls left; e.g. with bingoLeft starting at 40 (an eighth is 5.0): 5
    /// over 5 balls at 15, 15 over 5 balls at 10, 15 over 3 balls at 5, and whatever bingoLeft then
    /// holds over 2 balls at 2. The casts truncate, so a start of 41 also gives 5 and 15.
    /// </summary>
    public void BallCalled(int ballLeft) {
        if (ballLeft == 2 && gameAudioMangement.playVoice && acFewMoreBingo != null) {
            AudioSource.PlayClipAtPoint(acFewMoreBingo, Camera.main.transform.position);
        }

        if (ballLeft == 15) {
            int nBingoToLoose = (int)oneOfEightOfBingoLeft;
            int nBall = 5;
            SplitTimeDuration(nBingoToLoose, nBall);
        }

        if (ballLeft == 10) {
            int nBingoToLoose = (int)(oneOfEightOfBingoLeft * 3);
            int nBall = 5;
            SplitTimeDuration(nBingoToLoose, nBall);
        }

        if (ballLeft == 5) {
            int nBingoToLoose = (int)(oneOfEightOfBingoLeft * 3);
            int nBall = 3;
            SplitTimeDuration(nBingoToLoose, nBall);
        }

        if (ballLeft == 2) {
            //in about 2 ball all have to loose
            int nBingoToLoose = bingoLeft;
            int nBall = 2;
            SplitTimeDuration(nBingoToLoose, nBall);
        }
    }

    /// <summary>
    /// Spreads nBingoToLoose waits over nBall ball calls, cut to three quarters for the two-ball
    /// batch. Waits come in pairs, duration - r and duration + r with r between 0.01 and duration,
    /// so each pair sums to 2 * duration, plus one plain duration for an odd count. For example, 5
    /// bingos over 5 balls of 5 s gives 25 s, duration 5, two pairs and one 5. A count of zero or
    /// fewer queues nothing.
    /// </summary>
    void SplitTimeDuration(int nBingoToLoose, int nBall) {
        float totalTime = nBall * durationPerBallCall;
        if (nBall == 2) {
            totalTime = nBall * durationPerBallCall * 3f / 4f;
        }
        float duration = totalTime / nBingoToLoose;

        for (int i = 0; i < nBingoToLoose / 2; i++) {
            float randomTime = UnityEngine.Random.Range(0.01f, duration);
            timeDurationList.Add(duration - randomTime);
            timeDurationList.Add(duration + randomTime);
        }
        if (nBingoToLoose % 2 == 1) {
            timeDurationList.Add(duration);
        }

        if (timeDurationList.Count != 0) {
            isTimeDurationListEmpty = false;
        }
    }

    public void LoadScene(string SceneName) {
        SceneManager.LoadScene(SceneName);
    }

    public void BackToHome() {
        if (GameState.isSpecialRoomPlaying) {
            SceneManager.LoadScene("SpecialRooms");
        }
        else {
            SceneManager.LoadScene("levelSelectionScene");
        }
    }
}
