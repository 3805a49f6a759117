/*
 * Runs the powerup side of a bingo round: a stock of powerups held in static counts, a
 * four-segment bar filled by daubs, and a cooldown. Awake loads the stock from MasterDataSaver and
 * creates the shared SummaryManager that the cards report to. Start draws the first powerup and
 * sizes the cooldown from the ball call interval. Each daub reported through
 * IncreasePowerupBarCompletion lights one segment; when the bar is full, ConsumePowerup gives the
 * powerup to every card tagged CardController, lowers the stock and starts a countdown driven by
 * Update, after which a new powerup is drawn. The static completion lists are set by each card and
 * read here to refuse powerups that have no room left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class GamePowerupManager : MonoBehaviour
{
    GameObject[] goCardCtrl;
    /*MANAGING POWERUPS 
     * */
    /*
     * ---------------------------
     * */
    //This is going to manage Powerup collection


    public static SummaryManager summaryManager;

    //set powerups count
    public static int singleDaub = 7;
    public static int doubleXp;
    public static int doubleDaub = 4;
    public static int instantBingo = 7;
    public static int coinBoost = 7;
    public static int treasureChest = 7;

    //this is for checking if a powerup need to be randomly selected
    //the data type here is list type.
    public static List<int> isDaubComplete = new List<int>();
    /// <summary>
    /// Per-card flags, set to 1 once a card has no cell left for a bonus (this list) or for a daub
    /// (isDaubComplete); Start resets both to five zeros.
    /// </summary>
    public static List<int> isBonusComplete = new List<int> { 0, 0, 0, 0, 0 };



    private List<PowerUp> powerupsList = new List<PowerUp>();
    /// <summary>
    /// True from the fourth bar segment until the powerup is consumed; while true, the bar stops
    /// filling.
    /// </summary>
    private bool isActivePowerupBar = false;
    // True while CompletePowerBar fills the bar, so a second instant fill is not charged.
    private bool isInstantFilling = false;
    /// <summary>
    /// The number of counted daubs needed to fill the bar; powerupCompletion counts up to it.
    /// </summary>
    private int nPowerupBarDivision = 4;
    private int powerupCompletion = 0;
    private PowerUp activePowerup = PowerUp.None;
    /// <summary>
    /// The gem charge taken by InstantPowerupCompletion.
    /// </summary>
    private int instantPowerCost = 2;

    //new powerup icons for powerup bar panel
    [Header("Powerup Icons")]
    public Sprite PowerUpSprite4CoinBoost;
    public Sprite PowerUpSprite4TreasureChest;
    public Sprite PowerUpSprite4SingleAndDoubleDaub;
    public Sprite PowerUpSprite4InstantBingo;
    public Sprite PowerUpSprite4Key;
    public Sprite placeHolder;
    public Sprite CoinBoostIcon;
    public Sprite TresureBoostIcon;
    public Sprite SingleBoostIcon;
    public Sprite doubleBoostIcon;
    public Sprite instantBoostIcon;

    //POWERUP BAR
    [Header("Powerup Bar")]
    public Button BarPowerupCunsumtionBtn;
    public Image powerupImage;
    public GameObject fullPowerUpEffect;

    public GameObject flashingParticle;


    public Image barPartInit;
    public Image barPartMid;
    public Image barPartMid2;
    public Image barPartEnd;
    public Slider slider;
    public ParticleSystem bubbleParticle;
    public Image flushImage;
    public Image effectImage;

    public AudioClip acConsumePowerup;
    public AudioClip acInstantPowerup;


    //cooling duration
    bool isCooling = false;
    /// <summary>
    /// Start replaces this with the ball call interval times 2.6.
    /// </summary>
    float coolDuration = 5.0f;
    /// <summary>
    /// While cooling, Update sets the slider to endTime minus the current time.
    /// </summary>
    float startTime, endTime, curTime;
    /// <summary>
    /// A static digit pool drawn by GetActivePowerupAsInt and shared by all instances. The leading
    /// "0" is a sentinel that is never drawn, and a bare "0" means the pool must be rebuilt.
    /// </summary>
    static string powerupActSeq = "0";
    public GameObject noPowerPanel;
    public GameObject pwrUpPanel;
    public GameObject parentPanel4Tut;



    void Awake()
    {
        // Cards report daubs, bingos and bonuses to this static instance, so it has to exist
        // before any daub.
        summaryManager = new SummaryManager();
        SummaryManager.isGameOver = false;
        // Overwrites the field defaults with the saved stock.
        SetPowerups();
    }

    void Start()
    {
        // Hides the bar and its effects before the first powerup is drawn.
        ResetPowerupBarActivity();
        ActivateAPowerup();
        // Example: with 2 s between ball calls, the cooldown lasts 5.2 s.
        coolDuration = BallMovementManager.durationPerBallCall * 2.6f;

        // Fresh lists each round, one slot for each card index from 0 to 4.
        isDaubComplete = new List<int> { 0, 0, 0, 0, 0 };
        isBonusComplete = new List<int> { 0, 0, 0, 0, 0 };
    }

    public void IncreasePowerupBarCompletion()
    {
        // If no powerup was drawn, the bar never fills.
        if (activePowerup != PowerUp.None)
        {
            CheckPowerupActivation();
        }
    }

    private void CheckPowerupActivation()
    {
        // Daubs made while the bar is full or cooling are not counted.
        if (!isActivePowerupBar && !isCooling)
        {
            // The segment lit uses the count before the increment: values 0 to 3 light the four
            // parts, and the fourth counted daub brings the count to 4 and activates the bar.
            IncreasePwrupBar(powerupCompletion);
            powerupCompletion++;
            if (powerupCompletion >= nPowerupBarDivision)
            {
                isActivePowerupBar = true;
                ActivatePowerupBarActivity();
                //this is for Testing only
                if (simulatorScript.isSimulating)
                {
                    ConsumePowerup();
                }
            }
        }
    }

    public void InstantPowerupCompletion()
    {
        bool isValid = false;

        // Gems are charged only when all these hold: the bar is not full, no instant fill is
        // running, there is no cooldown, and a powerup has been drawn. A gem shortfall opens the
        // purchase panel only when the other conditions are met.
        if (!isActivePowerupBar && !isInstantFilling)
        {
            if (!isCooling)
            {
                if (activePowerup != PowerUp.None)
                {
                    if (MasterDataSaver.nGems >= instantPowerCost)
                    {
                        isValid = true;
                        MasterDataSaver.nGems -= instantPowerCost;
                        MasterDataSaver.UpdateVirtualCurrency("IP", instantPowerCost);
                    }
                    else
                    {
                        gameObject.GetComponentInChildren<BallMovementManager>().iappanel.SetActive(true);
                        gameObject.GetComponentInChildren<BallMovementManager>().iappanel.GetComponentInChildren<InAppPurchaseManager>().loadgemInfo();
                    }
                }
            }
        }

        if (isValid)
        {
            if (gameAudioMangement.playSoundEffects)
            {
                if (acInstantPowerup != null)
                    AudioSource.PlayClipAtPoint(acInstantPowerup, Camera.main.transform.position);
            }

            // Set before the coroutine starts, so a second press during the 0.1 s steps is refused
            // and not charged.
            isInstantFilling = true;
            StartCoroutine(CompletePowerBar(powerupCompletion));
            SummaryManager.nInstantPowerUsed++;
        }
    }

    IEnumerator CompletePowerBar(int powerComp)
    {
        // Runs from the current count up to 4 inclusive, one step every 0.1 s. Example: from 1 it
        // makes four calls. The first three light segments 1 to 3 and activate the bar; the last
        // finds the bar active and does nothing.
        for (int i = powerComp; i <= nPowerupBarDivision; i++)
        {
            IncreasePowerupBarCompletion();
            yield return new WaitForSeconds(0.1f);
        }
        isInstantFilling = false;
    }


    /// <summary>
    /// Starts each cycle with an empty count, a new draw and its icon; a draw of None shows the
    /// placeholder.
    /// </summary>
    private void ActivateAPowerup()
    {
        isActivePowerupBar = false;
        powerupCompletion = 0;
        activePowerup = GetAPowerup();
        SetPowerupImage(activePowerup);
    }

    //This function can be used for reducing the number of powerups.
    public void DecreasePowerup(PowerUp powerup)
    {
        // Lowers only the in-memory count; MasterDataSaver changes only through UpdatePowerupData.
        // DoubleXp is not counted as usage in the summary.
        switch (powerup)
        {
            case PowerUp.SingleDaub:
                singleDaub--;
                summaryManager.IncreasePowerupUsage();
                break;
            case PowerUp.DoubleXp:
                doubleXp--;
                break;
            case PowerUp.CoinBoost:
                coinBoost--;
                summaryManager.IncreasePowerupUsage();
                break;
            case PowerUp.TreasureChest:
                treasureChest--;
                summaryManager.IncreasePowerupUsage();
                break;
            case PowerUp.DoubleDaub:
                doubleDaub--;
                summaryManager.IncreasePowerupUsage();
                break;
            case PowerUp.InstantBingo:
                instantBingo--;
                summaryManager.IncreasePowerupUsage();
                break;
            default:
                break;
        }
    }

    /*This function will return the total number of powerups in the system*/
    public static int GetTotalPowerups()
    {
        /*Right Now Doesn't count doubleXP*/
        int total = singleDaub + doubleDaub + treasureChest + coinBoost + instantBingo;
        return total;
    }

    /*  S E C T I O N  O F  R A N D O M  P O W E R U P   G E N E R A T I N G  */
    static int GetChestOpeningPowerup()
    {
        // Draws without replacement from a digit string kept under a PlayerPrefs key, so the
        // sequence carries across sessions. When only the leading "0" remains, the ten digits are
        // added back. They are two 1s, one 2, three 3s, three 4s and one 5, so each cycle of ten
        // draws returns each digit that many times.
        string generatedList = "0";
        if (PlayerPrefs.HasKey("chestOpeningPowerupList"))
        {
            generatedList = PlayerPrefs.GetString("chestOpeningPowerupList", "0");
        }

        if (generatedList == "0")
        {
            generatedList += "1123334445";

        }

        // Random.Range with int arguments excludes the upper bound, so indices start at 1 and the
        // sentinel at 0 is never drawn. Example: "01123334445" with index 4 gives '3' and leaves
        // "0112334445".
        int randInd = UnityEngine.Random.Range(1, generatedList.Length);
        char ch = generatedList[randInd];
        generatedList = generatedList.Remove(randInd, 1);
        PlayerPrefs.SetString("chestOpeningPowerupList", generatedList);

        // Subtracting 48, the character code of '0', turns the digit character into its number.
        int resPower = ch - 48;

        return resPower;
    }

    public static void AddAPowerupByOpeningTreasureChest()
    {
        // Digits map 1 to single daub, 2 to double daub, 3 to treasure chest, 4 to coin boost and
        // 5 to instant bingo. This path does not call UpdatePowerupData.
        switch (GetChestOpeningPowerup())
        {
            case 1: { singleDaub++; }
                break;
            case 2: { doubleDaub++; }
                break;
            case 3: { treasureChest++; }
                break;
            case 4: { coinBoost++; }
                break;

            case 5: { instantBingo++; }
                break;

            default:
                break;
        }
    }

    /*  P O W E R U P   B U Y I N G  */
    static int GetPurchasingPowerup()
    {
        // Uses the same scheme as GetChestOpeningPowerup under its own key, so the chest and
        // purchase pools advance independently.
        string generatedList = "0";
        if (PlayerPrefs.HasKey("PurchasingPowerupList"))
        {
            generatedList = PlayerPrefs.GetString("PurchasingPowerupList", "0");
        }

        if (generatedList == "0")
        {
            generatedList += "1123334445";
        }

        int randInd = UnityEngine.Random.Range(1, generatedList.Length);
        char ch = generatedList[randInd];
        generatedList = generatedList.Remove(randInd, 1);
        PlayerPrefs.SetString("PurchasingPowerupList", generatedList);

        int resPower = ch - 48;

        return resPower;
    }
    public static void AddAPowerupByPurchasing(int number)
    {
        // One draw for each unit bought; the saved stock is written once after all draws. A zero
        // or negative number adds nothing but still writes the stock.
        for (int i = 0; i < number; i++)
        {
            switch (GetPurchasingPowerup())
            {
                case 1: { singleDaub++; }
                    break;
                case 2: { doubleDaub++; }
                    break;
                case 3: { treasureChest++; }
                    break;
                case 4: { coinBoost++; }
                    break;

                case 5: { instantBingo++; }
                    break;

                default:
                    break;
            }

        }
        UpdatePowerupData();
    }

    private static int GetActivePowerupAsInt()
    {
        // The pool is rebuilt from the current stock only when it is empty. A single daub, chest
        // or coin count above 5 adds its digit twice and any other positive count adds it once;
        // double daub and instant bingo add theirs at most once. Example: single 7, double 4,
        // chest 3, coin 0 and instant 7 give "011235". Stock changes after a rebuild do not affect
        // draws until the pool empties.
        if (powerupActSeq == "0")
        {
            if (singleDaub > 5) powerupActSeq += "11";
            else if (singleDaub > 0) powerupActSeq += "1";

            if (doubleDaub > 0) powerupActSeq += "2";

            if (treasureChest > 5) powerupActSeq += "33";
            else if (treasureChest > 0) powerupActSeq += "3";

            if (coinBoost > 5) powerupActSeq += "44";
            else if (coinBoost > 0) powerupActSeq += "4";

            if (instantBingo > 0) powerupActSeq += "5";
        }
        int retPig = 0;
        // With no stock the pool stays "0", and 0 is returned, which GetAPowerup turns into None.
        if (powerupActSeq.Length > 1)
        {
            int randInd = UnityEngine.Random.Range(1, powerupActSeq.Length);
            char ch = powerupActSeq[randInd];
            powerupActSeq = powerupActSeq.Remove(randInd, 1);
            retPig = ch - 48;
        }

        return retPig;
    }

    private PowerUp GetAPowerup()
    {
        // The tutorial always offers a single daub, whatever the stock.
        if (CallListGenerator.isTutorialOn)
        {
            return PowerUp.SingleDaub;
        }

        /*This below switch statement will decide which powerup to return*/
        PowerUp powerup = PowerUp.None;

        switch (GetActivePowerupAsInt())
        {
            case 1: { powerup = PowerUp.SingleDaub; }
                break;
            case 2: { powerup = PowerUp.DoubleDaub; }
                break;
            case 3: { powerup = PowerUp.TreasureChest; }
                break;
            case 4: { powerup = PowerUp.CoinBoost; }
                break;
            case 5: { powerup = PowerUp.InstantBingo; }
                break;

            default:
                break;

        }

        return powerup;
    }

    public void SetPowerups()
    {
        singleDaub = MasterDataSaver.singleDaub;
        coinBoost = MasterDataSaver.coinBoost;
        treasureChest = MasterDataSaver.treasureChest;
        doubleDaub = MasterDataSaver.doubleDaub;
        instantBingo = MasterDataSaver.instantBingo;
    }

    public static void UpdatePowerupData()
    {

        MasterDataSaver.singleDaub = singleDaub;
        MasterDataSaver.coinBoost = coinBoost;
        MasterDataSaver.treasureChest = treasureChest;
        MasterDataSaver.doubleDaub = doubleDaub;
        MasterDataSaver.instantBingo = instantBingo;
        MasterDataSaver.nPowerUps = GetTotalPowerups();
    }

    /* S E C T I O N  O F  P O W E R   B U T T O N  I M A G E  & B A R   S E T T I N G */
    private bool IsBonusSpaceOnCards(PowerUp p)
    {
        int compSpaceCount = 0;
        int cardSelectionSize = CardSelection.noOfCardSelected;

        // Daub powerups check isDaubComplete; all other powerups check isBonusComplete. With one
        // card only slot 0 is read; with more cards, slots 1 to N are counted. The result is false
        // when every counted slot is flagged, for example three cards with slots 1 to 3 all at 1.
        if (p == PowerUp.SingleDaub || p == PowerUp.DoubleDaub)
        {
            if (cardSelectionSize == 1)
            {
                if (isDaubComplete[0] != 0)
                {
                    return false;
                }
            }
            else
            {
                for (int i = 1; i <= cardSelectionSize; i++)
                {
                    if (isDaubComplete[i] != 0)
                        compSpaceCount++;
                }

                if (compSpaceCount == cardSelectionSize)
                {
                    return false;
                }
            }

        }
        else
        {
            if (cardSelectionSize == 1)
            {
                if (isBonusComplete[0] != 0)
                {
                    return false;
                }
            }
            else
            {
                for (int i = 1; i <= cardSelectionSize; i++)
                {
                    if (isBonusComplete[i] != 0)
                        compSpaceCount++;
                }

                if (compSpaceCount == cardSelectionSize)
                {
                    return false;
                }
            }
        }

        return true;
    }

    public void ConsumePowerup()
    {
        print("active pwrup: " + activePowerup);

        if (activePowerup != PowerUp.None && !isCooling && isActivePowerupBar)
        {
            //Check if there is anything to consume
            if (!IsBonusSpaceOnCards(activePowerup))
                return;

            if (SummaryManager.isGameOver)
                return;

            // Cleared before the cards are changed, so a repeat call cannot apply the same powerup
            // twice.
            isActivePowerupBar = false;

            if (gameAudioMangement.playSoundEffects)
            {
                if (acConsumePowerup != null)
                    AudioSource.PlayClipAtPoint(acConsumePowerup, Camera.main.transform.position);
            }

            // Cards are found afresh on each use. Every card gets the same powerup, but the stock
            // drops by only one.
            goCardCtrl = GameObject.FindGameObjectsWithTag("CardController");
            for (int i = 0; i < goCardCtrl.Length; i++)
            {
                goCardCtrl[i].GetComponentInChildren<GamePlay>().cardPowerupManagerInst.SetAPowerup(activePowerup);
            }
            DecreasePowerup(activePowerup);
            StartCoroutine(Deactive());

            StartCooling();

        }
        else if (activePowerup == PowerUp.None)
        {
            // Reached when no powerup was drawn; the out-of-powerups panel appears only when the
            // whole stock is empty.
            if (GetTotalPowerups() < 1)
                noPowerPanel.SetActive(true);
        }
    }

    public void ClosePanel(Transform panelTrans)
    {
        panelTrans.gameObject.SetActive(false);
    }


    private void IncreasePwrupBar(int pwrupCompletion)
    {
        // Called with counts 0 to 3; each count lights one part and adds a quarter of the slider.
        switch (pwrupCompletion)
        {
            case 0: barPartInit.gameObject.SetActive(true);
                IncreaseSlider();
                break;
            case 1: barPartMid.gameObject.SetActive(true);
                IncreaseSlider();
                break;
            case 2: barPartMid2.gameObject.SetActive(true);
                IncreaseSlider();
                break;
            case 3: barPartEnd.gameObject.SetActive(true);
                IncreaseSlider();
                break;
            default: break;
        }
    }

    private void IncreaseSlider()
    {
        Debug.Log(slider.value);
        // Adds a quarter of whatever maxValue is now. After a cooldown, maxValue equals the
        // cooldown length, and four steps from 0 still reach it.
        slider.value += slider.maxValue / 4f;
        Debug.Log(slider.value);
    }

    public void ManageTransperancy(Image img, float amount)
    {
        // Changes only the alpha and keeps the colour.
        Color color = img.color;
        color.a = amount;
        img.color = color;
    }

    private void SetPowerupImage(PowerUp powerup)
    {
        switch (powerup)
        {
            case PowerUp.CoinBoost: powerupImage.sprite = CoinBoostIcon; break;
            case PowerUp.TreasureChest: powerupImage.sprite = TresureBoostIcon; break;
            case PowerUp.SingleDaub: powerupImage.sprite = SingleBoostIcon; break;
            case PowerUp.DoubleDaub: powerupImage.sprite = doubleBoostIcon; break;
            case PowerUp.InstantBingo: powerupImage.sprite = instantBoostIcon; break;
            default: powerupImage.sprite = placeHolder; break;
        }
    }

    private void ActivatePowerupBarActivity()
    {
        BarPowerupCunsumtionBtn.gameObject.SetActive(true);
        flashingParticle.SetActive(true);
        ManageTransperancy(powerupImage, 1f);
        powerupImage.GetComponent<Animator>().enabled = true;
        fullPowerUpEffect.GetComponent<Animator>().enabled = true;
    }

    private void ResetPowerupBarActivity()
    {
        BarPowerupCunsumtionBtn.gameObject.SetActive(false);

        flashingParticle.SetActive(false);
        powerupImage.GetComponent<Animator>().enabled = false;
        fullPowerUpEffect.GetComponent<Animator>().enabled = false;
        barPartInit.gameObject.SetActive(false);
        barPartMid.gameObject.SetActive(false);
        barPartMid2.gameObject.SetActive(false);
        barPartEnd.gameObject.SetActive(false);
        slider.value = 0;
    }

    IEnumerator Deactive()
    {
        // Hides the button at once, then turns the parts off from end to start, 0.4 s apart, and
        // last hides the flush and effect images.
        BarPowerupCunsumtionBtn.gameObject.SetActive(false);
        barPartEnd.GetComponent<Animator>().SetTrigger("off");
        yield return new WaitForSeconds(.4f);
        barPartEnd.gameObject.SetActive(false);
        barPartMid2.GetComponent<Animator>().SetTrigger("off");
        yield return new WaitForSeconds(.4f);
        barPartMid2.gameObject.SetActive(false);
        barPartMid.GetComponent<Animator>().SetTrigger("off");
        yield return new WaitForSeconds(.4f);
        barPartMid.gameObject.SetActive(false);
        barPartInit.GetComponent<Animator>().SetTrigger("off");
        yield return new WaitForSeconds(.4f);
        barPartInit.gameObject.SetActive(false);
        yield return new WaitForSeconds(.4f);
        flushImage.gameObject.SetActive(false);
        yield return new WaitForSeconds(.4f);
        effectImage.gameObject.SetActive(false);
    }

    //timer for cooling duration 
    private void StartCooling()
    {
        // While cooling is set, the slider becomes a countdown from coolDuration to 0. The icon
        // shows the placeholder until StopCooling draws a new powerup.
        flashingParticle.SetActive(false);
        powerupImage.GetComponent<Animator>().enabled = false;
        fullPowerUpEffect.GetComponent<Animator>().enabled = false;
        slider.gameObject.SetActive(true);
        slider.maxValue = coolDuration;
        slider.value = coolDuration;
        startTime = curTime = Time.time;
        endTime = startTime + coolDuration;
        isCooling = true;
        powerupImage.sprite = placeHolder;
    }

    private void StopCooling()
    {
        isCooling = false;
        // Resets the slider to 0 so the next fill starts empty; ActivateAPowerup then begins the
        // next cycle.
        slider.value = 0;
        ActivateAPowerup();
    }

    void Update()
    {
        if (isCooling)
        {
            // Cooling ends once less than 0.05 s remains.
            float remainingTime = endTime - Time.time;
            slider.value = remainingTime;
            if (remainingTime < 0.05)
                StopCooling();
        }
    }
}
