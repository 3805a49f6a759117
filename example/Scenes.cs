// The host's part of Unity's editor: the scenes, built by name with the objects, components and
// inspector fields that the game's Unity scenes hold, and the assets the editor would load.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The order is significant. Index t selects row t of the amounts, prices and currencies in
    /// Products, and index 1 is the only type given store SKUs.
    /// </summary>
    static readonly string[] productTypes = { "coin", "gem", "power", "key", "bingo" };

    /// <summary>Registers every scene builder and loads the editor's assets.</summary>
    public static void Register()
    {
        // Set before any scene is built or any PlayFab call is made.
        PlayFabSettings.TitleId = "B1NG0";
        // Classic rooms come first, so special room j's background sits at index
        // classicRooms.Count + j.
        GameState.BGs = GameState.classicRooms.Concat(GameState.specialRooms).Select(Sprite).ToList();
        collectionPopUpScript.floaters = GameState.classicRooms.Select(Sprite).ToList();
        BallMovementManager.startSprits = new[] { "B", "I", "N", "G", "O" }.Select(Sprite).ToArray();
        // Ball n's sound sits at index n - 1, for balls 1 to 75.
        BallMovementManager.numberSound = Enumerable.Range(1, 75).Select(n => Clip(n.ToString())).ToArray();
        // The order is five type icons, then "dollar", then 25 product sprites named type plus
        // amount, e.g. "coin500" or "gem30".
        InAppPurchaseManager.iap_Sprits = productTypes.Concat(new[] { "dollar" })
            .Concat(Products().Select(p => p.type + p.amount)).Select(Sprite).ToArray();

        Engine.Register("splashScreen", Splash);
        Engine.Register("Lobby", Lobby);
        Engine.Register("levelSelectionScene", LevelSelection);
        Engine.Register("cardSelection", CardSelectionScene);
        Engine.Register("playScene_4card", Play);
        Engine.Register("summeryScene", Summary);
    }

    // Helpers: an object, a component on a new object, and null public fields filled with new
    // children named after the field (those named in inactive start hidden).
    public static Sprite Sprite(string name) { return Engine.Asset<Sprite>(name); }
    public static AudioClip Clip(string name) { return Engine.Asset<AudioClip>(name); }

    /// <summary>
    /// SetParent with false keeps the local position; a null parent leaves the object at the scene
    /// root. The active state is set after parenting.
    /// </summary>
    public static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Go(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// A Button gets an Image, an Animator and a child "Text" label. An Image gets an Animator. Any
    /// other type gets only itself.
    /// </summary>
    static Component AddUi(GameObject go, Type type)
    {
        Component c = go.AddComponent(type);
        if (type == typeof(Button)) go.AddComponent<Image>();
        if (type == typeof(Button) || type == typeof(Image)) go.AddComponent<Animator>();
        if (type == typeof(Button)) Add<Text>("Text", go.transform);
        return c;
    }

    /// <summary>
    /// Only public instance fields that are still null are filled. Value-type fields are never
    /// null, so they are skipped. Callers set a field before Fill to keep their own object. Names
    /// listed in inactive start hidden.
    /// </summary>
    public static T Fill<T>(T c, params string[] inactive) where T : Component
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(c) != null) continue;
            Type t = f.FieldType;
            object value = null;
            if (t == typeof(Sprite)) value = Sprite(f.Name);
            else if (t == typeof(AudioClip)) value = Clip(f.Name);
            else if (t == typeof(GameObject)) value = Go(f.Name, c.transform, !inactive.Contains(f.Name));
            else if (typeof(Component).IsAssignableFrom(t) && t.Namespace != null && t.Namespace.StartsWith("UnityEngine"))
            {
                GameObject go = Go(f.Name, c.transform, !inactive.Contains(f.Name));
                // A Transform field takes the new child's own transform instead of an added
                // component.
                value = t == typeof(Transform) ? go.transform : AddUi(go, t);
            }
            if (value != null) f.SetValue(c, value);
        }
        return c;
    }

    static GameObject WithText(string name, Transform parent, bool active = true)
    {
        GameObject go = Go(name, parent, active);
        Add<Text>("Text", go.transform);
        return go;
    }

    /// <summary>
    /// Makes the camera and the sound manager as roots, then returns the canvas, tagged
    /// "canvasMain", as the parent for the scene's UI.
    /// </summary>
    static Transform Canvas()
    {
        Add<Camera>("Main Camera").tag = "MainCamera";
        AudioSource audio = Add<AudioSource>("SoundManager");
        audio.gameObject.AddComponent<SoundManager>().gameSfxAudio = audio;
        GameObject canvas = Go("Canvas");
        canvas.tag = "canvasMain";
        return canvas.transform;
    }

    static GameObject Particle(string name, bool loop)
    {
        ParticleSystem p = Add<ParticleSystem>(name);
        p.loop = loop;
        // Only the non-looping effects get the auto-destruct component.
        if (!loop) p.gameObject.AddComponent<CFX_AutoDestructShuriken>();
        return Engine.Asset(p.gameObject);
    }

    // The shop's product data, as set in the inspector: five products a type.
    public static ProductInfo[] Products()
    {
        var products = new List<ProductInfo>();
        // Row t of each table belongs to productTypes[t]. For example, the first coin product
        // gives 500 coins for 5 gems, and the first gem pack gives 30 gems for 0.99 dollars.
        int[][] amounts = { new[] { 500, 1200, 2600, 5500, 12000 }, new[] { 30, 120, 260, 600, 1800 }, new[] { 3, 10, 25, 50, 100 }, new[] { 5, 10, 25, 50, 100 }, new[] { 20, 50, 120, 300, 700 } };
        float[][] prices = { new[] { 5f, 10, 20, 40, 80 }, new[] { 0.99f, 2.99f, 4.99f, 9.99f, 19.99f }, new[] { 300f, 900, 2000, 3800, 7000 }, new[] { 250f, 450, 1000, 1900, 3500 }, new[] { 2f, 5, 10, 20, 40 } };
        string[] currencies = { "gem", "dollar", "coin", "coin", "gem" };
        for (int t = 0; t < productTypes.Length; t++)
            for (int i = 0; i < 5; i++)
                products.Add(new ProductInfo { type = productTypes[t], amount = amounts[t][i], priceingAmount = prices[t][i], transactionItemType = currencies[t], SKU4IAP = t == 1 ? "gem_pack" + (i + 1) : string.Empty });
        return products.ToArray();
    }

    static GameObject Shop(Transform canvas)
    {
        InAppPurchaseManager shop = Add<InAppPurchaseManager>("Shop", canvas);
        PopUp(shop.gameObject);
        // Purchaser and shop reference each other both ways.
        shop.purchaser = shop.gameObject.AddComponent<Purchaser>();
        shop.purchaser.iapManager = shop;
        shop.productArray = Products();
        shop.transectionItemIcon = new[] { Sprite("coin"), Sprite("gem"), Sprite("dollar") };
        Transform list = Go("Products", shop.transform).transform;
        shop.productBuyBtns = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            Transform product = Go("Product" + (i + 1), list).transform;
            shop.productBuyBtns[i] = AddUi(Go("BuyBtn", product), typeof(Button)).gameObject;
            Add<Image>("itemBuyingImage", product);
            Add<Text>("AmountTxt", product);
            Add<Text>("priceTxt", Add<Image>("lowerPanel", product).transform);
        }
        foreach (string name in new[] { "gemPanel", "coinPanel", "bTicketPanel", "powerupPanel", "keyPanel" })
        {
            Image panel = Add<Image>(name, shop.transform);
            panel.sprite = Sprite(name);
            // Each panel is stored in the shop field of the same name and uses the sprite of that
            // name.
            typeof(InAppPurchaseManager).GetField(name).SetValue(shop, panel.gameObject);
        }
        foreach (string name in new[] { "bingoBtnPanel", "coinBtnPanel", "gemBtnPanel", "powerBtnPanel", "keyBtnPanel" })
            typeof(InAppPurchaseManager).GetField(name).SetValue(shop, Add<Image>(name, shop.transform).gameObject);
        Fill(shop, "powerupInfoPopUp", "donthavePanel", "successfullBuy_panel");
        // This runs after Fill, which creates these two panels; each then gets its own pop-up
        // behaviour.
        foreach (GameObject panel in new[] { shop.donthavePanel, shop.successfullBuy_panel })
            PopUp(panel);
        return shop.gameObject;
    }

    // A pop-up that shows and hides itself, with its sounds.
    static void PopUp(GameObject panel)
    {
        popUpManagement popUp = panel.AddComponent<popUpManagement>();
        // The pop-up's panel is the object it sits on.
        popUp.popUpPanel = panel;
        Fill(popUp);
    }

    // The story pop-up, hidden until a LoadStoryData shows it: a cat and a speech bubble with its text.
    static GameObject Story(Transform canvas)
    {
        StoryPopUpAnim story = Add<StoryPopUpAnim>("Story", canvas, false);
        story.speechBubble = WithText("SpeechBubble", story.transform).transform;
        // The bubble starts at zero scale.
        story.speechBubble.localScale = Vector3.zero;
        story.maxY = 0; story.minY = -600; story.temporaryY = -100; story.popUptime = 1;
        // Fill creates the cat, which then starts at minY.
        Fill(story).cat.position = new Vector3(0, -600, 0);
        return story.gameObject;
    }

    static void Splash()
    {
        Add<Camera>("Main Camera").tag = "MainCamera";
        Add<MasterDataSaver>("MasterDataSaver");
        Add<masterSdkClass>("MasterSdk");
        Add<simulatorScript>("Simulator").gameObject.AddComponent<SaveSimulatorData>();
    }

    static void Lobby()
    {
        Transform canvas = Canvas();
        Add<LobbyController>("Lobby", canvas);
        ProfileUI profile = Add<ProfileUI>("Profile", canvas);
        // Set before Fill so the profile gets the story pop-up instead of a plain child.
        profile.storyUi = Story(canvas);
        Fill(profile);
        Add<TutorialBingoBall>("TutorialBall", Fill(Add<TutorialPopUpController>("Tutorial", canvas), "tutorialPopUp").tutorialPopUp.transform);

        // The row's detail view and round-complete images start hidden. The loops below move its
        // fields under the default or detail view before it becomes the leaderboard's prefab.
        LeaderboardPlayer row = Fill(Add<LeaderboardPlayer>("LeaderboardRow"), "RoundDetailsView", "r1compleImage", "r2compleImage", "r3compleImage");
        foreach (Component c in new Component[] { row.rankText, row.levelText, row.nameText, row.totalScoreText, row.r1compleImage, row.r2compleImage, row.r3compleImage, row.cardPlayedText })
            c.transform.SetParent(row.defaultView.transform, false);
        foreach (Text t in new[] { row.r1scoreText, row.r2scoreText, row.r3scoreText, row.nCardPlayedinDetailed })
            t.transform.SetParent(row.RoundDetailsView.transform, false);
        LeaderboardController leaderboard = Add<LeaderboardController>("Leaderboard", canvas, false);
        leaderboard.leaderboardPlayerPrefab = Engine.Asset(row.gameObject);
        Fill(leaderboard);

        Add<FBManager>("Facebook", canvas);
        Shop(canvas);

        LoadingGuiManager loading = Add<LoadingGuiManager>("LoadingGui", canvas);
        // Shares the profile's story pop-up rather than building a second one.
        loading.storyUi = profile.storyUi;
        Fill(loading);

        // The buttons' entrance: one by one, then the second group at once.
        AnimationManager first = Add<AnimationManager>("ButtonsAnimation", canvas);
        AnimationManager second = Add<AnimationManager>("ButtonsAnimation2", canvas);
        second.enabled = false;
        // Starts disabled; the first group names it as its callBackObject.
        second.animType = AnimationManager.AnimationType.AtOnce;
        first.doCall = true;
        first.callBackObject = second.gameObject;
        first.objectsToAnimate = Animations(first.transform, new[] { ButtonAnimation.states.CentrePunch, ButtonAnimation.states.VerticalPunch, ButtonAnimation.states.HorizontalPunch, ButtonAnimation.states.MoveXPunch, ButtonAnimation.states.MoveYPunch });
        second.objectsToAnimate = Animations(second.transform, new[] { ButtonAnimation.states.HorizontalMove, ButtonAnimation.states.VerticalMove, ButtonAnimation.states.Move, ButtonAnimation.states.CirularPunch, ButtonAnimation.states.Rotate360, ButtonAnimation.states.none });
    }

    static ButtonAnimation[] Animations(Transform parent, ButtonAnimation.states[] states)
    {
        // Makes one button per state, named state plus "Btn", e.g. "CentrePunchBtn", all with the
        // same timing and movement values.
        return states.Select(s => new ButtonAnimation
        {
            objectToAnim = AddUi(Go(s + "Btn", parent), typeof(Button)).transform,
            duration = 0.3f, displacement = 100, displacementVector = new Vector3(0, -200, 0), rotationVal = 20, virbration = 3, StateName = s
        }).ToArray();
    }

    static void LevelSelection()
    {
        Transform canvas = Canvas();
        ScrollSystem4LevelUnlock rooms = Add<ScrollSystem4LevelUnlock>("Rooms", canvas);
        // A root-level room template with a label and image. ScrollSystem4LevelUnlock instantiates
        // it once per classic room and writes the room name into its Text.
        GameObject room = WithText("Room", null);
        Add<Image>("RoomImage", room.transform);
        rooms.roomPrefab = Engine.Asset(room);
        rooms.roomParent = rooms.transform;
        tutScript4levelSelectionScreen tutorial = Fill(Add<tutScript4levelSelectionScreen>("LevelTutorial", canvas));
        TournamentSelection tournament = Add<TournamentSelection>("Tournament", canvas);
        // The tutorial was filled first, so its arrows exist and are shared with the tournament
        // view.
        tournament.leftArrow = tutorial.leftArrow.gameObject;
        tournament.rightArrow = tutorial.rightArrow.gameObject;
        Fill(tournament, "tournamentPanel", "leaderboard");
        ProfileUI profile = Add<ProfileUI>("Profile", canvas);
        profile.storyUi = Story(canvas);
        Fill(profile);
        Fill(Add<LevelSelectionAnimation>("PlayAnimation", canvas));
    }

    static void CardSelectionScene()
    {
        Transform canvas = Canvas();
        Add<CardSelection>("CardSelection", canvas);
        Fill(Add<TournamentCardSelection>("TournamentCards", canvas), "tournamentCanvus", "grandPrize", "prizeDetails", "rulesDetails", "leaderboard");
        MultipleCardManager preview = Add<MultipleCardManager>("CardPreview", canvas);
        preview.cardPrefab = Engine.Asset(Add<Image>("CardPreviewImage").gameObject);
        Fill(preview);
    }

    static void Play()
    {
        Transform canvas = Canvas();
        Go("EffectParent");
        Add<ParticleSystem>("Effect");
        CFX_Demo_New demo = Add<CFX_Demo_New>("CFX_Demo");
        GameObject shop = Shop(canvas);

        GamePowerupManager powerups = Add<GamePowerupManager>("GameManager", canvas);
        // Set before Fill so the bubble effect is a particle system, not a plain child.
        powerups.bubbleParticle = Add<ParticleSystem>("bubbleParticle", powerups.transform);
        Fill(powerups, "noPowerPanel", "pwrUpPanel");
        // Fill adds an Animator only to Button and Image fields, so any bar part built otherwise
        // gets one here. The null check avoids adding a second Animator.
        foreach (Component bar in new Component[] { powerups.fullPowerUpEffect.transform, powerups.barPartInit, powerups.barPartMid, powerups.barPartMid2, powerups.barPartEnd })
            if (bar.GetComponent<Animator>() == null) bar.gameObject.AddComponent<Animator>();
        Fill(Add<PowerUpBar>("PowerUpBar", canvas), "whiteImage", "effectImage");
        Add<IndicatorManger>("PowerUpIndicator", canvas).transform.localPosition = new Vector3(-200, 500, 0);

        GameController game = Add<GameController>("GameController", canvas);
        game.showNumber = Go("showNumber", game.transform);
        game.numberParentPanel = Go("Numbers", game.showNumber.transform);
        ((RectTransform)game.numberParentPanel.transform).sizeDelta = new Vector2(500, 1500);
        game.numberPrefab = Engine.Asset(Add<Image>("Number").gameObject);
        Add<Text>("Text", game.numberPrefab.transform);
        // The holder for cards 3 and 4 is placed at x 10000.
        Fill(game).card3n4.transform.position = new Vector3(10000, 0, 0);

        // The ball manager shares the power-up manager's object and opens this scene's shop.
        BallMovementManager balls = powerups.gameObject.AddComponent<BallMovementManager>();
        balls.iappanel = shop;
        balls.gameControllerInst = game;
        balls.ballPrefab = Engine.Asset(Add<Image>("Ball").gameObject);
        Add<Text>("Text", balls.ballPrefab.transform);
        Fill(balls, "roundOverPanel", "extraBallPanel");
        balls.goAtlastPos.transform.localPosition = new Vector3(400, 0, 0);

        // Card 0 plays alone; cards 1 and 2, then 3 and 4, share a holder.
        GameObject scorePrefab = Engine.Asset(Add<scoreTextEffect>("ScoreText").gameObject);
        scorePrefab.GetComponent<scoreTextEffect>().txtPreFab = Engine.Asset(Add<Text>("ScoreLabel").gameObject);
        GameObject daubEffect = Particle("ProperDaubEffect", true);
        GameObject coinEffect = Particle("CoinBoostEffect", false);
        // Only the coin-boost effect gets these extra components and the "Effects" renderer layer.
        foreach (Type t in new[] { typeof(CFX_ShurikenThreadFix), typeof(CFX_Demo_Translate), typeof(Renderer), typeof(SetRendererLayer) })
            coinEffect.AddComponent(t);
        coinEffect.GetComponent<SetRendererLayer>().layerName = "Effects";
        var cards = new List<GameObject>();
        for (int i = 0; i < 5; i++)
        {
            // Card 0 sits on the canvas, cards 1 and 2 under card1n2, and cards 3 and 4 under
            // card3n4.
            Transform holder = i == 0 ? canvas : i <= 2 ? game.card1n2.transform : game.card3n4.transform;
            GamePlay card = Add<GamePlay>("Card" + i, holder);
            card.tag = "CardController";
            card.cardindex = i;
            card.gamePowerupManagerInst = powerups;
            card.ps = demo;
            card.scoreTextEffectPrefab = scorePrefab;
            card.particleEffect4ProperDaub = daubEffect;
            card.particleEffect4CoinBoostEffect = coinEffect;
            // The two effects assigned above are kept. Every other effect field, plus daubFly and
            // eyeEffect, gets its own non-looping particle named after the field.
            foreach (FieldInfo f in typeof(GamePlay).GetFields().Where(f => f.Name.StartsWith("particleEffect4") || f.Name == "daubFly" || f.Name == "eyeEffect"))
                if (f.GetValue(card) == null) f.SetValue(card, Particle(f.Name, false));
            card.winEffect = new[] { Particle("WinEffect", false) };
            card.parentPanel = Go("Cells", card.transform);
            for (int c = 0; c < 25; c++)
            {
                Button cell = (Button)AddUi(Go("Cell" + c, card.parentPanel.transform), typeof(Button));
                // A 5 by 5 grid, 60 units apart, row by row. For example, cell 7 is column 2, row
                // 1, at (120, -60).
                cell.transform.localPosition = new Vector3(c % 5 * 60, -c / 5 * 60, 0);
                cell.GetComponentInChildren<Text>().gameObject.AddComponent<Outline>().enabled = false;
            }
            Fill(card, "loserPanel", "winnerPanel");
            Add<Text>("CountDownText", card.loserPanel.transform);
            // The true argument finds the countdown label although the loser panel starts hidden.
            card.loserPanel.AddComponent<countDownTimer4LoserPanel>().countDownText = card.loserPanel.GetComponentInChildren<Text>(true);
            if (i > 0) cards.Add(card.gameObject);
        }
        // The ball manager receives cards 1 to 4 only, not card 0.
        balls.cards = cards.ToArray();
    }

    static void Summary()
    {
        Transform canvas = Canvas();
        SummaryUI summary = Add<SummaryUI>("Summary", canvas);
        summary.collectionScreen = Go("collectionScreen", canvas, false);
        summary.collectionInstance = summary.collectionScreen.AddComponent<collectionPopUpScript>();
        // One child per collection item, named Item1 up to itemsInARoom.
        summary.collectionInstance.collectionItems = Enumerable.Range(1, collectionPopUpScript.itemsInARoom).Select(n => Go("Item" + n, summary.collectionScreen.transform)).ToArray();
        summary.iappanel = Shop(canvas);
        summary.ps = Add<CFX_Demo_New>("CFX_Demo");
        summary.storyUi = Story(canvas);
        summary.rewordScreen = Go("rewordScreen", summary.transform);
        Transform rewards = Go("Rewards", summary.rewordScreen.transform).transform;
        foreach (string name in new[] { "xpsPanel", "coinsPanel", "bingoTicketPanel", "key", "bingoPanel", "daubsPanel", "level", "noToBingoText" })
            typeof(SummaryUI).GetField(name).SetValue(summary, Add<Text>(name, rewards));
        summary.openedChest = Go("openedChest", summary.transform, false);
        // The six opened-chest texts are each stored in their named field and also listed, in this
        // order, in allGo.
        summary.allGo = new[] { "openxpsPanel", "opencoinsPanel", "openbingoTicketPanel", "openkey", "openpowerupsPanel", "opengemsPanel" }
            .Select(name => { Text t = Add<Text>(name, summary.openedChest.transform); typeof(SummaryUI).GetField(name).SetValue(summary, t); return t.gameObject; }).ToList();
        Fill(summary, "chestOpenPromotion", "levelupScreen", "openingTreasurebyGemPanel", "chestOpenEffect");
        // Fill made this effect a plain hidden object; it gets a looping particle system here.
        summary.chestOpenEffect.AddComponent<ParticleSystem>().loop = true;

        RewardScreenAnim anim = Add<RewardScreenAnim>("RewardAnimation", summary.rewordScreen.transform);
        anim.target = rewards;
        anim.timee = 0.5f;
        Fill(anim);
        // The level effect drives the summary's level text.
        Add<TestEffect>("LevelEffect", canvas).textField = summary.level;
        Fill(Add<CollectionEffect>("CollectionEffect", canvas));
    }
}
