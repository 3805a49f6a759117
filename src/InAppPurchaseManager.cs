/*
 * Runs the in-game store screen. Start copies the Inspector product list once into a static array.
 * Each tab loader (loadCoinInfo, loadgemInfo and so on) fills the shared buy buttons from that
 * array and wires each one to commandToCallOnClick. That method either trades one soft currency
 * for another, or sends gem packs to the Purchaser store or to FBCanvasPay. A successful trade
 * shows a panel that also saves progress. A shortfall shows a panel whose button jumps to the tab
 * of the missing currency.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class InAppPurchaseManager : MonoBehaviour
{
    public static string previousSceneName = "inAppScene";//for going back to previouse scene
    public static string actName = "b";

    /// <summary>
    /// Store bridge used for "gem" products; its ProcessPurchase calls back into
    /// BuyGemSuccessfully.
    /// </summary>
    public Purchaser purchaser;  


    public GameObject powerupInfoPopUp;
    public Button powerupInfoBtn;


    public GameObject gemPanel;
    public GameObject coinPanel;
    public GameObject bTicketPanel;
    public GameObject powerupPanel;
    public GameObject keyPanel;




    public Image bestofferPanel;
    public Image inAppPanel;


    [Header("---lowerpanel of PowerUpBtn")]
    [Space(10)]
    public GameObject donthavePanel;
    public Text mainNotificationTxt;
    public Image transactionItemImage;
    public Image transactionItemImage4ContinueBtn;
    public Text amountRequiredTxt;
    public Button  btn4buy;




    [Header("---lowerpanel of PowerUpBtn")]
    [Space(10)]
    public GameObject successfullBuy_panel;

    public Text successfullNotificationTxt;
    public Image successfullTransactionItemImage;
    public Text successfullAmountTxt;



    static bool isvalueAssigneds = false;
    /// <summary>
    /// The tab panel now shown; each OnClickBuy* hides it before showing its own panel. Start sets
    /// it to bTicketPanel.
    /// </summary>
    GameObject goActive;

    #region initilized

    public static bool isIntilized = false;//initilized inAppInfo
    #endregion


    #region Buy buttons of Product
    public GameObject[] productBuyBtns;
    #endregion

    #region transection Icon
    
    public Sprite[] transectionItemIcon;
    #endregion

    #region iap sprits
    /// <summary>
    /// Static, so it is shared by every instance. Nothing in this class fills it, but
    /// getStarSpriteof and every sprite assignment read it by index.
    /// </summary>
    public static Sprite[] iap_Sprits;
    #endregion

    #region btnpanels
    /// <summary>
    /// Tab highlight images: resetAllBtnPanelColour makes all five transparent, then the active
    /// loader shows its own.
    /// </summary>
    public GameObject bingoBtnPanel, coinBtnPanel, gemBtnPanel, powerBtnPanel, keyBtnPanel;
    #endregion

    #region Data   product wise

    /// <summary>
    /// Write cursor into productArray2use, advanced by addNewProduct.
    /// </summary>
    int productIndex;
    string productName;
    public ProductInfo[] productArray;


    /// <summary>
    /// Static working copy of productArray, so it survives scene reloads; all tab loaders read from
    /// it.
    /// </summary>
    static ProductInfo[] productArray2use;
    #endregion




    void Start()
    {

        // Caches coinPanel's own sprite before any tab loader replaces it, so loadCoinInfo can put
        // it back.
        startIAPPanel = coinPanel.GetComponent<Image>().sprite;

        // The static flag keeps the copy to one per app run, even when the scene and this
        // component are created again.
        if (!isvalueAssigneds)
        {
            productArray2use=new ProductInfo[productArray.Length];
            loadproductInfos();
           

           

            isvalueAssigneds = true;

        }
        goActive = bTicketPanel;
        // The store starts hidden; the tab loaders show it through popUpManagement.
        gameObject.SetActive(false);
        donthavePanel.SetActive(false);
        successfullBuy_panel.SetActive(false);



    }
    /// <summary>
    /// Finds the amount of the first "gem" product whose SKU matches id. It adds 0 when none
    /// matches, but the success panel still opens.
    /// </summary>
    void assignIapPurchasingToScore(string id)
    {
        int tempVar=0;
        foreach (var item in productArray)
        {
            if (item.type == "gem" && item.SKU4IAP == id)
            {
                tempVar = item.amount;
                break;
            }
        }





        print(MasterDataSaver.nGems);
        MasterDataSaver.nGems += tempVar;

        print(MasterDataSaver.nGems);

        showSuccessfullBuy_panel("gem", tempVar);
    }
    public void showPowerupInfoPopUp()
    {
        powerupInfoPopUp.SetActive(true);
    }
    public void hidePowerupInfoPopUp()
    {
        powerupInfoPopUp.SetActive(false);
        // Closing the info popup reloads the power tab, refreshing its buttons and highlight.
        loadpowerInfo();
    }

    public void OnClickBuyGem()
    {
        goActive.SetActive(false);
        gemPanel.SetActive(true);
        goActive = gemPanel;
    }

    public void OnClickBuyCoin()
    {
        goActive.SetActive(false);
        coinPanel.SetActive(true);
        goActive = coinPanel;
    }
    public void OnClickBuyBTicket()
    {
        goActive.SetActive(false);
        bTicketPanel.SetActive(true);
        goActive = bTicketPanel;
    }

    public void OnClickBuyPowerup()
    {
        goActive.SetActive(false);
        powerupPanel.SetActive(true);
        goActive = powerupPanel;
    }
    public void OnClickBuyKey()
    {
        goActive.SetActive(false);
        keyPanel.SetActive(true);
        goActive = keyPanel;
    }

    int clickCount = 0;
    /// <summary>
    /// Clears IapInfo on each of the first five calls; the sixth sets the text and resets the
    /// counter.
    /// </summary>
    public void OnClickBuy()
    {
        if(clickCount >= 5)
        {
            IapInfo.text = "afa";
            clickCount = 0;
        }
        else
        {
            clickCount++;
            IapInfo.text = string.Empty;

        }
    }

    public void OnClickBackBtn()
    {




    }
    //load and upadte Productnt infos                                   




    #region UpdatingCosts
    public void loadproductInfos()
    {


        print(productArray.Length.ToString());

        // Entries are copied in Inspector order, so productArray2use keeps the same order as
        // productArray.
        foreach (var item in productArray)
        {
            addNewProduct(item.type, item.amount, item.priceingAmount, item.transactionItemType, item.SKU4IAP);
        }




    }

    #endregion

    #region callingmetrhods

    #region BuyingMethods

    /// <summary>
    /// Shows the shortfall popup for the currency named by transactionItemType. Only
    /// transactionItemType and lackOfAmount are used.
    /// </summary>
    public void showlackpanel(string type, int amount, float priceingAmount, string transactionItemType,int lackOfAmount)
    {


        print("less amount of " + transactionItemType);

        donthavePanel.GetComponent<popUpManagement>().showThePanel();

        // Title-cases with a fixed en-US culture, so "coin" yields "You Don't Have Enough Coins"
        // whatever the device locale.
        TextInfo textInfo = new CultureInfo("en-US", false).TextInfo;
  

        mainNotificationTxt.text = "You Don't Have Enough " + textInfo.ToTitleCase(transactionItemType) + "s";
        // Both images need a sprite named exactly as the currency type; getStarSpriteof returns -1
        // otherwise, and that index would fail.
        transactionItemImage.sprite = iap_Sprits[getStarSpriteof(transactionItemType)];
        transactionItemImage4ContinueBtn.sprite = iap_Sprits[getStarSpriteof(transactionItemType)];
        amountRequiredTxt.text = (lackOfAmount).ToString();

        // Copies to locals so the listener captures this popup's values.
        var type2Show = transactionItemType;
        var  inApppanel = gameObject;
        // Clears earlier listeners first; otherwise each shortfall would add one more handler to
        // the same button.
        btn4buy.GetComponent<Button>().onClick.RemoveAllListeners();
        btn4buy.GetComponent<Button>().onClick.AddListener(() => commandToCallOnClickFailedBuyPanelBtn(type2Show, inApppanel, donthavePanel));







    }
    /// <summary>
    /// Opens the tab for the currency the player lacks, then closes the shortfall popup. type must
    /// be one of the five tab names.
    /// </summary>
    public void commandToCallOnClickFailedBuyPanelBtn(string type, GameObject inApppanel,GameObject donthavePanel2)
    {
        print("go back to " + type);
        switch (type)
        {
            case "gem":

                loadgemInfo();


                break;
            case "key":
                loadkeyInfo();
                break;
            case "power":
                loadpowerInfo();

                break;
            case "bingo":
                loadbingoInfo();
                break;
            case "coin":
                loadCoinInfo();



                break;

            default:
                print("invalid in app attemt 4 : " + type);

                break;
        }

        donthavePanel2.gameObject.GetComponent<popUpManagement>().hideThePanel();
    }



  

    /// <summary>
    /// Maps a store product id to a gem count; unknown ids give 0. It does not save or show the
    /// success panel.
    /// </summary>
    public void BuyGemSuccessfully(string gemID)
    {
        int gems = 0;
        switch  (gemID)
        {
            case "gem_pack1":
                gems = 30;
                break;
            case "gem_pack2":
                gems = 120;
                break;
            case "gem_pack3":
                gems = 260;
                break;
            case "gem_pack4":
                gems = 600;
                break;
            case "gem_pack5":
                gems = 1800;
                break;
            default:
                gems = 0;
                break;



        }
        // Appends the count and a dash for every call, including a 0 for unknown ids.
        MasterDataSaver.purchaseInfo += gems + "-";
   
        if (gems != 0)
        {
            MasterDataSaver.nGems += gems;
      
            MasterDataSaver.UpdateVirtualCurrency("GM", gems);
        }
    }

    public void showSuccessfullBuy_panel(string type, int amount)
    {
        MasterDataSaver.saveDataToPlayerPref();
        print("Successful buy: " + type);
        successfullBuy_panel.GetComponent<popUpManagement>().showThePanel();
        successfullTransactionItemImage.sprite = iap_Sprits[getStarSpriteof(type)];
        successfullAmountTxt.text = amount.ToString();
    }
    /// <summary>
    /// Entry point bound to each buy button. key and power must be paid in coins; bingo and coin
    /// must be paid in gems. A currency that does not match only logs, and a low balance opens the
    /// shortfall popup.
    /// </summary>
    public void commandToCallOnClick(string type, int amount, float priceingAmount, string transactionItemType, string SKU4IAP)
    {
        print("trying   " + type);
        masterSdkClass.univesalMasterObj.startChecking4ANetworkWithPossibleInternetConnection();

        switch (type)
        {
            case "key":
                if (transactionItemType == "coin"  )
                {
                    // Compares an int balance to a float price; the deduction below truncates the
                    // price to int.
                    if (MasterDataSaver.nCoins >= priceingAmount)
                    {
                        MasterDataSaver.nKeys += amount;

                        MasterDataSaver.nCoins -= (int)priceingAmount;

                        print("old amount of " + transactionItemType + MasterDataSaver.nCoins);
                        print("new amount of " + type + MasterDataSaver.nKeys);

                        // Balances must change before this call, since showSuccessfullBuy_panel
                        // saves them.
                        showSuccessfullBuy_panel(type, amount);
                        MasterDataSaver.UpdateVirtualCurrency("KY", amount);
                    }
                    else {
                        // Shortfall example: a price of 50 with 30 coins shows 20.
                        showlackpanel(type, amount, priceingAmount, transactionItemType,(int)priceingAmount-MasterDataSaver.nCoins);
                    }

                }
                else
                {
                    print(type + " cannot be buy by " + transactionItemType);
                }


                break;
            case "power":
                if (transactionItemType == "coin" )
                {
                   


                    if (MasterDataSaver.nCoins >= priceingAmount)
                    {
                        // The powerup pack splits into individual powerups by amount; see
                        // AddPowerups.
                        AddPowerups(amount);

                        MasterDataSaver.nCoins -= (int)priceingAmount;

                        print("old amount of " + transactionItemType + MasterDataSaver.nCoins);
                        print("new amount of " + type + MasterDataSaver.nPowerUps);

                        showSuccessfullBuy_panel(type, amount);
                        MasterDataSaver.UpdateVirtualCurrency("PO", amount);
                    }
                    else {
                        showlackpanel(type, amount, priceingAmount, transactionItemType, (int)priceingAmount - MasterDataSaver.nCoins);

                    }

                }
                else
                {
                    print(type + " cannot be buy by " + transactionItemType);
                }    

                break;
            case "bingo":
                if (transactionItemType == "gem" )
                {
                   

                    if (MasterDataSaver.nGems >= priceingAmount)
                    {
                        MasterDataSaver.nBingoTickets += amount;

                        MasterDataSaver.nGems -= (int)priceingAmount;
                        print("old amount of " + transactionItemType + MasterDataSaver.nCoins);
                        print("new amount of " + type + MasterDataSaver.nBingoTickets);

                        showSuccessfullBuy_panel(type, amount);
                        MasterDataSaver.UpdateVirtualCurrency("BT", amount);
                    }
                    else {
                        showlackpanel(type, amount, priceingAmount, transactionItemType, (int)priceingAmount - MasterDataSaver.nGems);

                    }

                }
                else
                {
                    print(type + " cannot be buy by " + transactionItemType);
                }
                break;
            case "coin":
                if (transactionItemType == "gem")
                {
                   


                    if (MasterDataSaver.nGems >= priceingAmount)
                    {
                        MasterDataSaver.nCoins += amount;

                        MasterDataSaver.nGems -= (int)priceingAmount;
                        print("old amount of " + transactionItemType + MasterDataSaver.nGems);
                        print("new amount of " + type + MasterDataSaver.nCoins);

                        showSuccessfullBuy_panel(type, amount);
                        MasterDataSaver.UpdateVirtualCurrency("CO", amount);
                    }
                    else {
                        showlackpanel(type, amount, priceingAmount, transactionItemType, (int)priceingAmount - MasterDataSaver.nGems);

                    }

                }
                else
                {
                    print(type + " cannot be buy by " + transactionItemType);
                }
                break;
            case "gem":
                print(SKU4IAP);
                // Real-money pack: the result arrives later, through Purchaser.ProcessPurchase
                // calling BuyGemSuccessfully.
                purchaser.BuyGemPack(SKU4IAP);



                break;
            case "gem2":
                print(amount);

                // Here amount is cast to an FBCanvasPay.GemPackage value, so it must equal that
                // enum's underlying number.
                PurchaseGems(amount);




                break;
            default:
                print(" invalid type trying to buy " + type);


                break;




        }

    }

    /// <summary>
    /// Fixed bundles for amounts 3 and 10. Any other amount gives amount/25 times the bundle, by
    /// integer division. For example, 50 adds 10 single daubs, 14 coin boosts, 14 treasure chests,
    /// 6 double daubs and 6 instant bingos. An amount such as 20 gives a multiplier of 0, so only
    /// nPowerUps grows.
    /// </summary>
    void AddPowerups(int amount)
    {
        if (amount == 3)
        {
            MasterDataSaver.singleDaub++;
            MasterDataSaver.coinBoost++;
            MasterDataSaver.treasureChest++;
        }
        else if (amount == 10)
        {
            MasterDataSaver.singleDaub += 2;
            MasterDataSaver.coinBoost += 3;
            MasterDataSaver.treasureChest += 3;
            MasterDataSaver.doubleDaub++;
            MasterDataSaver.instantBingo++;
        }
        else
        {
            int multiplyNumber = 1;
            multiplyNumber = amount / 25;
            MasterDataSaver.singleDaub += 5*multiplyNumber;
            MasterDataSaver.coinBoost += 7 * multiplyNumber;
            MasterDataSaver.treasureChest += 7 * multiplyNumber;
            MasterDataSaver.doubleDaub += 3 * multiplyNumber;
            MasterDataSaver.instantBingo += 3 * multiplyNumber;


        }

        MasterDataSaver.nPowerUps += amount;
    }
    #endregion

    #region AssainingMethods
    /// <summary>
    /// Changes the first numberOfItems buttons. Callers pass 5, so productBuyBtns needs at least
    /// five entries. A null sprite hides the lower panel, which also holds the price text.
    /// </summary>
    void AssaignTransectionIcon(int numberOfItems,Sprite transectionImage)
    {
        for (int i = 0; i < numberOfItems; i++)
        {
            if (transectionImage == null)
            {
                productBuyBtns[i] .transform.parent.Find("lowerPanel").gameObject.SetActive(false);
            }
            else
            {
                productBuyBtns[i] .transform.parent.Find("lowerPanel").gameObject.SetActive(true);
                productBuyBtns[i].transform.parent.Find("lowerPanel").gameObject.GetComponent<Image>().sprite = transectionImage;

            }


        }

    }

    #endregion

    #region updatingUIMethods




    /// <summary>
    /// Hides every button, then packs the products of the given type into slots in array order.
    /// Button i then shows slot i's sprite, amount and price.
    /// </summary>
    public void updateproductbuyBtns(string productType)
    {
        for (int i = 0; i < productBuyBtns.Length; i++)
        {
            productBuyBtns[i].gameObject.SetActive(false);
        }


        if (productArray2use.Length <= 0)
        {
            print("no product found");
            return;
        }

        // Sized by the button count, not the product count.
        ProductInfo[] tempProductInfo = new ProductInfo[productBuyBtns.Length];

        int tempProductIndex = -1;

        foreach (var item in productArray2use)
        {
            if (item.type == productType)
            {
                tempProductIndex++;
                tempProductInfo[tempProductIndex] = item;
            }
        }


        if (tempProductIndex == -1)
        {
            print("no product found of type " + productType);
            return;
        }



        for (int i = 0; i < productBuyBtns.Length; i++)
        {





            productBuyBtns[i].gameObject.SetActive(true);

            // The sprite name is type plus amount; for example, a coin product of 100 looks for
            // "coin100".
            string tempStr = tempProductInfo[i].type + tempProductInfo[i].amount;

            int ind = getStarSpriteof(tempStr);

            if (ind == -1)
            {
                print("please make sure that a sprite nameed as " + tempStr + " available in resource folder");
            }





            else
            {
                productBuyBtns[i].transform.parent.Find("itemBuyingImage").gameObject.GetComponent<Image>().sprite = iap_Sprits[ind];

            }

            productBuyBtns[i].transform.parent.Find("AmountTxt").gameObject.GetComponent<Text>().text = tempProductInfo[i].amount.ToString();
            productBuyBtns[i].transform.parent.Find("lowerPanel/priceTxt").gameObject.GetComponent<Text>().text = tempProductInfo[i].priceingAmount.ToString();

            productName = tempProductInfo[i].type;

            print(productName);
            var type = tempProductInfo[i].type;
            var amount = tempProductInfo[i].amount;
            var priceingAmount = tempProductInfo[i].priceingAmount;
            var transactionItemType = tempProductInfo[i].transactionItemType;
            var SKU4IAP = tempProductInfo[i].SKU4IAP;
            productBuyBtns[i].GetComponent<Button>().onClick.RemoveAllListeners();
            // The values were copied to locals above, so each listener keeps its own product and
            // not the last product in the loop.
            productBuyBtns[i].GetComponent<Button>().onClick.AddListener(() => commandToCallOnClick(type, amount, priceingAmount, transactionItemType, SKU4IAP));



        }

    }

    Sprite startIAPPanel;
    public Text IapInfo;





    /// <summary>
    /// Only alpha differs between these two colours; it hides or shows a tab highlight.
    /// </summary>
    Color colour4Hide = new Color(255, 255, 255, 0);
    Color colour4Show = new Color(255, 255, 255, 255);



    /// <summary>
    /// Each tab loader follows the same steps: set the powerup info button, fill the buttons, show
    /// the store, set the price icon, highlight its tab, and set coinPanel's sprite as the shared
    /// background.
    /// </summary>
    public void loadCoinInfo()
    {
        powerupInfoBtn.gameObject.SetActive(false);
        updateproductbuyBtns("coin");


        // Coin and bingo both use icon 1, and both are products commandToCallOnClick accepts only
        // for gem payment.
        AssaignTransectionIcon(5, transectionItemIcon[1]);

        gameObject.GetComponent<popUpManagement>().showThePanel();
        resetAllBtnPanelColour();
        coinBtnPanel.GetComponent<Image>().color = colour4Show;
        // Restores the sprite cached in Start, undoing any other tab's swap.
        coinPanel.GetComponent<Image>().sprite = startIAPPanel;
    }

    public void loadgemInfo()
    {
        powerupInfoBtn.gameObject.SetActive(false);
        updateproductbuyBtns("gem");
        gameObject.GetComponent<popUpManagement>().showThePanel();
        AssaignTransectionIcon(5, transectionItemIcon[2]);

        resetAllBtnPanelColour();
        gemBtnPanel.GetComponent<Image>().color = colour4Show;
        coinPanel.GetComponent<Image>().sprite = gemPanel.GetComponent<Image>().sprite;
    }

    public void loadpowerInfo()
    {
        // Only the power tab shows the info button.
        powerupInfoBtn.gameObject.SetActive(true);
        updateproductbuyBtns("power");
        gameObject.GetComponent<popUpManagement>().showThePanel();
        AssaignTransectionIcon(5, transectionItemIcon[0]);

        resetAllBtnPanelColour();

        powerBtnPanel.GetComponent<Image>().color = colour4Show;
        coinPanel.GetComponent<Image>().sprite =powerupPanel.GetComponent<Image>().sprite;

    }
    public void loadkeyInfo()
    {
        powerupInfoBtn.gameObject.SetActive(false);
        updateproductbuyBtns("key");

        gameObject.GetComponent<popUpManagement>().showThePanel();

        // Key uses icon 0 like power; both are paid in coins.
        AssaignTransectionIcon(5, transectionItemIcon[0]);

        resetAllBtnPanelColour();
        keyBtnPanel.GetComponent<Image>().color = colour4Show;
        coinPanel.GetComponent<Image>().sprite = keyPanel.GetComponent<Image>().sprite;




    }
    public void loadbingoInfo()
    {
        powerupInfoBtn.gameObject.SetActive(false);
        updateproductbuyBtns("bingo");
        gameObject.GetComponent<popUpManagement>().showThePanel();
        AssaignTransectionIcon(5, transectionItemIcon[1]);

        resetAllBtnPanelColour();
        bingoBtnPanel.GetComponent<Image>().color = colour4Show;
        coinPanel.GetComponent<Image>().sprite = bTicketPanel.GetComponent<Image>().sprite;
    }

    public void resetAllBtnPanelColour()
    {
        bingoBtnPanel.GetComponent<Image>().color = colour4Hide;
        keyBtnPanel.GetComponent<Image>().color = colour4Hide;
        powerBtnPanel.GetComponent<Image>().color = colour4Hide;
        gemBtnPanel.GetComponent<Image>().color = colour4Hide;
        coinBtnPanel.GetComponent<Image>().color = colour4Hide;


    }
    #endregion



    /// <summary>
    /// Writes one product at productIndex and moves the cursor on. An empty SKU keeps the slot's
    /// current SKU.
    /// </summary>
    void addNewProduct(string type, int amount, float priceingAmount, string transactionItemType, string  SKU4IAP="")
    {
        

         productArray2use[productIndex].type = type;
        productArray2use[productIndex].amount = amount;
        productArray2use[productIndex].priceingAmount = priceingAmount;
        productArray2use[productIndex].transactionItemType = transactionItemType;

        if (SKU4IAP != string.Empty)
        {
            productArray2use[productIndex].SKU4IAP = SKU4IAP;
        }

        productIndex++;

    }


    #endregion



    #region KeypairSpriteMethods

    /// <summary>
    /// Linear search by exact, case-sensitive sprite name; it returns the first match's index or
    /// -1.
    /// </summary>
    public int getStarSpriteof(string starNumber)
    {
        bool ifspriteFounded = false;
        int i = 0;
        for (i = 0; i < iap_Sprits.Length; i++)
        {
            if (string.Compare(iap_Sprits[i].name, starNumber) == 0)
            {
                ifspriteFounded = true;
                break;
            }

        }

        if (ifspriteFounded)
        {
            return i;
        }

        return -1;
    }


    #endregion

    public void PurchaseGems(int amount)
    {
        FBCanvasPay.BuyGems((FBCanvasPay.GemPackage)amount);
    }

}
