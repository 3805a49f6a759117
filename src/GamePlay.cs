/*
 * Runs one bingo card: it decides from the selected card count whether this card is kept, fills
 * its 5 x 5 buttons from NumberGenerator and handles each tap. A tap on a called number marks the
 * cell through the CardPowerupManager made in Awake and plays effects; in simulation or with the
 * bingo finder it may also end the card with onBingo. A tap on an uncalled number toggles a
 * bad-daub mark. The Result board made in Start answers already-marked and bingo checks. Effects
 * are cloned under the shared EffectParent, with the particle and sound picked into fields before
 * spawnParticleEffectAndPlayRelatedSound reads them.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour {

    bool isIntilized;
    public CardPowerupManager cardPowerupManagerInst;
    [HideInInspector]
    public Result resultIns;
    NumberGenerator numberGeneratorInst;
    [Header("Values")]
    public int cardindex = -1;

    [Header("Visual Properties")]
    public GameObject itemPrefab;
    public GameObject parentPanel;
    public int itemCount = 25;
    public int columnCount = 5;
    public int rowCount = 5;

    /// <summary>
    /// Numbers by [row, column] from NumberGenerator; generatedBtns shares that indexing and is
    /// fixed at 5 x 5 whatever rowCount and columnCount hold.
    /// </summary>
    public int[,] onBoardList;
    public GamePowerupManager gamePowerupManagerInst;
    public Button[,] generatedBtns = new Button[5, 5];

    public CFX_Demo_New ps;
    public GameObject loserPanel;
    public GameObject winnerPanel;
    public GameObject leftEyeBall;
    public GameObject rightEyeBall;


    [Header("Sprite")]
    public Sprite badDubSprite;
    public Sprite spriteToSetOnClick;
    public Sprite spriteToSetOnMiddleBtn;

    public static Sprite[] btnSprits;
    public static Sprite[] bonusItemSprits;

    [Header("Effects")]
    public GameObject scoreTextEffectPrefab;
    private GameObject txtEffect;
    /// <summary>
    /// Set on each tap before the effects read it.
    /// </summary>
    Vector3 posOfButtonClicked = new Vector3(0F, 0F, 0F);

    /// <summary>
    /// Together with effectSoundClip, chosen per tap and read by
    /// spawnParticleEffectAndPlayRelatedSound.
    /// </summary>
    private GameObject particles4CurrentPressedBonus;
    public GameObject particleEffect4BadDaub;
    public GameObject particleEffect4ProperDaub;
    public GameObject particleEffect4CoinBoostEffect;
    public GameObject particleEffect4TresasureChestPowerUp;
    public GameObject particleEffect4keyPowerUp;
    public GameObject particleEffect4InstantBingoEffect;
    public GameObject eyeEffect;
    public GameObject daubFly;
    public GameObject[] winEffect;

    [Header("Audio")]
    public static AudioClip[] numberSound;
    public static AudioClip[] aplphabetSound;
    AudioClip effectSoundClip;
    public AudioClip SoundClip4Bingo;
    public AudioClip SoundClip4BadBingo;
    public AudioClip effectSoundClip4BadDaub;
    public AudioClip effectSoundClip4ProperDaub;
    public AudioClip effectSoundClip4CoinBoostEffect;
    public AudioClip effectSoundClip4TresasureChestPowerUp;
    public AudioClip effectSoundClip4keyPowerUp;
    public AudioClip effectSoundClip4InstantBingoEffect;
    public GameObject effectParticle;
    Transform effectParticlesParent;

    /// <summary>
    /// The powerup manager is a plain object made with new and linked back to this component and
    /// the scene's GamePowerupManager; the "Effect" object found here is the template
    /// SetPowerupAtPosition clones.
    /// </summary>
    void Awake() {
        cardPowerupManagerInst = new CardPowerupManager();
        cardPowerupManagerInst.manageOnBoardButton = base.gameObject.GetComponent<GamePlay>();
        cardPowerupManagerInst.gamePowerupManager = gamePowerupManagerInst;
        effectParticle = GameObject.Find("Effect");
        effectParticlesParent = GameObject.Find("EffectParent").transform;
    }

    void Start() {
        if (isIntilized) return;
        resultIns = new Result();
        resultIns.ResetResultBoard();
        doTheActivationTask();
        // Invoke finds the method by name, so a rename must update the string; it runs once, 0.1 s
        // later, after doTheActivationTask has built the buttons.
        Invoke("SetInitialPowerups", .1f);
        isIntilized = true;
    }

    void destroyCards(GameObject gameObject) {
        foreach (Transform child in gameObject.transform) {
            Destroy(child.gameObject);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Keeps only the cards the selection calls for: in simulation, indices 1 to noOfCardSelected;
    /// with one card selected, only index 0; with more, any nonzero index not above the count. E.g.
    /// 3 cards selected keeps 1, 2 and 3 and destroys 0. Destroyed cards never build buttons.
    /// </summary>
    void doTheActivationTask() {
        if (simulatorScript.isSimulating) {
            if (cardindex > 0 && cardindex <= CardSelection.noOfCardSelected) {
                gameObject.SetActive(true);
                generateBtnsMy();
            }
            else {
                destroyCards(gameObject);
            }
            return;
        }

        if (CardSelection.noOfCardSelected == 1) {
            if (cardindex == 0) {
                gameObject.SetActive(true);
                generateBtnsMy();
            }
            else {
                destroyCards(gameObject);
            }
        }
        else {
            if (cardindex != 0 && cardindex <= CardSelection.noOfCardSelected) {
                gameObject.SetActive(true);
                generateBtnsMy();
            }
            else {
                destroyCards(gameObject);
            }
        }
    }


    public void SetInitialPowerups() {
        cardPowerupManagerInst.Start1();
    }

    /// <summary>
    /// position.x is the row and position.y the column, matching generatedBtns. Every powerup first
    /// dims the button to alpha 0.17 and gets a clone of the "Effect" object; daubs and the key
    /// then restore full alpha, daubs also blank the label, and DoubleXp keeps the dimmed look with
    /// no new sprite.
    /// </summary>
    public void SetPowerupAtPosition(PowerUp powerup, Position position) {
        ManageTransperancy(generatedBtns[position.x, position.y].image, .17f);
        Vector3 effectPosition = generatedBtns[position.x, position.y].transform.position;
        GameObject particleToInstantiate = Instantiate(effectParticle, effectPosition, Quaternion.identity) as GameObject;
        particleToInstantiate.transform.SetParent(effectParticlesParent);
        switch (powerup) {
            case PowerUp.SingleDaub:
            case PowerUp.DoubleDaub:
                ManageTransperancy(generatedBtns[position.x, position.y].image, 1f);
                generatedBtns[position.x, position.y].image.sprite = gamePowerupManagerInst.PowerUpSprite4SingleAndDoubleDaub;
                generatedBtns[position.x, position.y].gameObject.GetComponentInChildren<Text>().text = string.Empty;
                break;
            case PowerUp.DoubleXp:
                break;
            case PowerUp.CoinBoost:
                generatedBtns[position.x, position.y].image.sprite = gamePowerupManagerInst.PowerUpSprite4CoinBoost;
                break;
            case PowerUp.TreasureChest:
                generatedBtns[position.x, position.y].image.sprite = gamePowerupManagerInst.PowerUpSprite4TreasureChest;
                break;
            case PowerUp.Key:
                ManageTransperancy(generatedBtns[position.x, position.y].image, 1f);
                generatedBtns[position.x, position.y].image.sprite = gamePowerupManagerInst.PowerUpSprite4Key;
                break;
            case PowerUp.InstantBingo:
                generatedBtns[position.x, position.y].image.sprite = gamePowerupManagerInst.PowerUpSprite4InstantBingo;
                break;
            default:
                break;
        }
    }

    public void ManageTransperancy(Image img, float amount) {
        Color currentColor = img.color;
        currentColor.a = amount;
        img.color = currentColor;
    }

    /// <summary>
    /// Takes parentPanel's first 25 children as cells in row-major order, so the panel needs that
    /// many children in that order; more than 25 would overrun the array.
    /// </summary>
    public void generateBtnsMy() {
        numberGeneratorInst = new NumberGenerator();
        onBoardList = numberGeneratorInst.GetOnBoardList();
        Button bingoBtn;
        GameObject[] gameobjects = new GameObject[25];

        int i = 0;
        foreach (Transform child in parentPanel.gameObject.transform) {
            gameobjects[i] = child.gameObject;
            i++;
        }
        i = 0;
        for (int r = 0; r < rowCount; r++) {
            for (int c = 0; c < columnCount; c++, i++) {
                GameObject obj = gameobjects[i];
                Text texts = obj.GetComponentInChildren<Text>();
                if (texts) {
                    texts.text = onBoardList[r, c].ToString();
                }
                // E.g. row 1, column 4 showing 70 is named "1_4_70".
                obj.name = r + "_" + c + "_" + texts.text;
                Button b = obj.GetComponent<Button>();
                generatedBtns[r, c] = b;
                // Copies, because the lambda would otherwise capture the shared loop variables and
                // see their final values.
                int rt = r;
                int ct = c;
                UnityEngine.Events.UnityAction listener = new UnityEngine.Events.UnityAction(() => { commandToCallOnClick(b, rt, ct); });
                b.onClick.AddListener(listener);
                // The centre cell drops the listener just added, so taps on it do nothing; it gets
                // the centre sprite and an empty white label.
                if (r == 2 && c == 2) {
                    bingoBtn = b;
                    bingoBtn.onClick.RemoveAllListeners();
                    bingoBtn.image.sprite = spriteToSetOnMiddleBtn;
                    bingoBtn.image.color = Color.white;
                    bingoBtn.GetComponentsInChildren<Text>()[0].color = Color.white;
                    bingoBtn.GetComponentsInChildren<Text>()[0].text = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Ignores taps once the card is bingoed or on a cell already set in resultIns. The number is
    /// parsed back from the button's first Text and checked against the called balls; a called
    /// number is marked through CardPowerupManager.ButtonClickedProperly.
    /// </summary>
    public void commandToCallOnClick(Button a, int row, int column, bool isAutoDubbing = false) {
        if (cardPowerupManagerInst.isCardBingoed) return;

        if (resultIns.getValueFromResult(row, column)) {
            print(row + " " + column + "  already perfectly clicked");
            return;
        }

        Sprite previousSprite = a.GetComponent<Image>().sprite;
        a.GetComponent<Image>().sprite = previousSprite;
        Text buttonText = a.GetComponentsInChildren<Text>()[0];
        posOfButtonClicked = new Vector3(a.transform.position.x, a.transform.position.y, 0);
        PowerUp powerUp = cardPowerupManagerInst.GetPowerupAtPosition(row, column);
        if (BallMovementManager.CheckIfBallCalled(int.Parse(buttonText.text))) {
            cardPowerupManagerInst.ButtonClickedProperly(row, column);
            particles4CurrentPressedBonus = particleEffect4ProperDaub;
            effectSoundClip = effectSoundClip4ProperDaub;

            a.gameObject.transform.DOShakeScale(1f, 1, 7, 2f);
            a.GetComponent<Image>().sprite = spriteToSetOnClick;

            ManageTransperancy(a.GetComponent<Image>(), 1);
            a.GetComponent<Animator>().enabled = true;
            buttonText.color = Color.white;
            buttonText.GetComponent<Outline>().enabled = true;
            // The powerup changes only the effect and sound; InstantBingo swaps just the particles
            // and keeps the proper-daub sound.
            switch (powerUp) {
                case PowerUp.CoinBoost:
                    effectSoundClip = effectSoundClip4CoinBoostEffect;
                    particles4CurrentPressedBonus = particleEffect4CoinBoostEffect;
                    break;
                case PowerUp.TreasureChest:
                    effectSoundClip = effectSoundClip4TresasureChestPowerUp;
                    particles4CurrentPressedBonus = particleEffect4TresasureChestPowerUp;
                    break;
                case PowerUp.Key:
                    effectSoundClip = effectSoundClip4keyPowerUp;
                    particles4CurrentPressedBonus = particleEffect4keyPowerUp;
                    break;
                case PowerUp.InstantBingo:
                    particles4CurrentPressedBonus = particleEffect4InstantBingoEffect;
                    break;
                default:
                    break;
            }
            spawnParticleEffectAndPlayRelatedSound(posOfButtonClicked);
            spawnTextEffect(posOfButtonClicked);
            // Only in simulation or with the bingo finder does a tap check for bingo and call
            // onBingo.
            if ((simulatorScript.isSimulating || AutoDaubManager.isBingoFinderActive) && !cardPowerupManagerInst.isCardBingoed && resultIns.CheckIfBingo()) {
                onBingo();
            }
        }
        else {
            particles4CurrentPressedBonus = particleEffect4BadDaub;
            effectSoundClip = effectSoundClip4BadDaub;
            ManageTransperancy(a.GetComponent<Image>(), 1);

            // First wrong tap: the bad-daub sprite at full alpha.
            if (previousSprite != badDubSprite) {
                ManageTransperancy(a.GetComponent<Image>(), 1);
                previousSprite = badDubSprite;
            }
            else {
                previousSprite = null;
                a.GetComponent<Image>().color = new Color(255, 255, 255, 0);
                particles4CurrentPressedBonus = daubFly;
                switch (powerUp) {
                    case PowerUp.None:
                        break;
                    case PowerUp.SingleDaub:
                    case PowerUp.DoubleDaub:
                        previousSprite = gamePowerupManagerInst.PowerUpSprite4SingleAndDoubleDaub;
                        break;
                    case PowerUp.CoinBoost:
                        previousSprite = gamePowerupManagerInst.PowerUpSprite4CoinBoost;
                        break;
                    case PowerUp.TreasureChest:
                        previousSprite = gamePowerupManagerInst.PowerUpSprite4TreasureChest;
                        break;
                    case PowerUp.Key:
                        previousSprite = gamePowerupManagerInst.PowerUpSprite4Key;
                        break;
                    case PowerUp.InstantBingo:
                        previousSprite = gamePowerupManagerInst.PowerUpSprite4InstantBingo;
                        break;
                    default:
                        break;
                }
                if (powerUp != PowerUp.None) {
                    ManageTransperancy(a.GetComponent<Image>(), 1.7f);
                }
            }
            spawnParticleEffectAndPlayRelatedSound(posOfButtonClicked);
            a.GetComponent<Image>().sprite = previousSprite;
        }
    }

    /// <summary>
    /// Spawns at posOfButtonClicked rather than pos, which callers set to the same point; the score
    /// is a random 1-8, the integer maximum being excluded, and the rise speed a random 1-5.
    /// </summary>
    void spawnTextEffect(Vector3 pos) {
        txtEffect = Instantiate(scoreTextEffectPrefab) as GameObject;
        scoreTextEffect txtEff = txtEffect.GetComponent<scoreTextEffect>();
        txtEff.txtBxSpawnPosition = posOfButtonClicked;
        txtEff.destroyTime = 2f;
        txtEff.scoretoShow = UnityEngine.Random.Range(1, 9);
        txtEff.speedY = UnityEngine.Random.Range(1f, 5);
    }

    void spawnParticleEffectAndPlayRelatedSound(Vector3 pos) {

        if (gameAudioMangement.playSoundEffects) {
            SoundManager.Instance.PlayAudioSfx(effectSoundClip);
        }

        GameObject particle = Instantiate(particles4CurrentPressedBonus, pos, Quaternion.identity) as GameObject;
        particle.transform.SetParent(effectParticlesParent);

        particle.SetActive(true);

        ParticleSystem particleSystem = particle.GetComponent<ParticleSystem>();
        // Only looping systems get the CFX auto-stop and auto-destruct components; one-shot
        // systems are left as cloned.
        if (particleSystem != null && particleSystem.loop) {
            particleSystem.gameObject.AddComponent<CFX_AutoStopLoopedEffect>();
            particleSystem.gameObject.AddComponent<CFX_AutoDestructShuriken>();
        }
    }

    public void showLosserPanel() {
        loserPanel.SetActive(true);
        loserPanel.GetComponent<countDownTimer4LoserPanel>().StartCountDown();
    }

    /// <summary>
    /// Each winEffect template is cloned at its own position and rotation and then activated, since
    /// a clone copies an inactive template's state; the bingo count from resultIns then goes to
    /// CardPowerupManager.CardBingoed.
    /// </summary>
    public void onBingo() {
        if (gameAudioMangement.playSoundEffects) {
            SoundManager.Instance.PlayAudioSfx(SoundClip4Bingo);
        }
        winnerPanel.SetActive(true);
        for (int i = 0; i < winEffect.Length; i++) {
            GameObject wineffect = Instantiate(winEffect[i], winEffect[i].transform.position, winEffect[i].transform.rotation) as GameObject;
            wineffect.SetActive(true);
        }
        cardPowerupManagerInst.CardBingoed(resultIns.CountBingo());
    }

    /// <summary>
    /// A false claim plays the bad-bingo sound, opens the loser panel with its countdown and adds
    /// one to SummaryManager.badBingoCalled.
    /// </summary>
    public void checkBingo() {
        bool isBingo = resultIns.CheckIfBingo();
        if (isBingo) {
            onBingo();
        }
        else {
            if (gameAudioMangement.playSoundEffects) {
                SoundManager.Instance.PlayAudioSfx(SoundClip4BadBingo);
            }
            showLosserPanel();
            BallMovementManager.PlayBingoSound(0);
            SummaryManager.badBingoCalled++;
        }
    }

    /// <summary>
    /// Loads by name, which must match a scene in the build settings.
    /// </summary>
    void loadSummeryScene() {
        UnityEngine.SceneManagement.SceneManager.LoadScene("summeryScene");
    }
}
