// Does the engine's part that the game's two scenes would: the loading scene with its Loader, and
// the main scene, whose objects, fields and buttons it makes from the game's data file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using LifeSim;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shared static state for the main scene: BuildMain fills it, Start waits on it, and the command
/// loop reads canvas and covers to find what is visible and clickable.
/// </summary>
public static class Scenes
{
    public const string MainScene = "Main";
    /// <summary>
    /// Set only as the last step of BuildMain, so a non-null value means every object, field and
    /// button is in place; Start's frame loop stops on it.
    /// </summary>
    public static Transform canvas;
    public static Master master;
    public static UIHandler ui;
    /// <summary>
    /// Full-screen panels: while one is on, what is drawn before it takes no clicks.
    /// </summary>
    public static List<GameObject> covers = new List<GameObject>();
    /// <summary>
    /// Object name to its most recent transform. Node overwrites the entry on a repeated name, so
    /// later lookups such as named["House"] only work while those names stay unique.
    /// </summary>
    static Dictionary<string, Transform> named = new Dictionary<string, Transform>();

    /// <summary>
    /// What the scene would set on Master and Casino, read from src/GameData.json.
    /// </summary>
#pragma warning disable CS0649 // set by the JSON reader
    class GameData
    {
        /// <summary>
        /// These are public fields, not properties, so the reader fills them only because BuildMain
        /// sets IncludeFields.
        /// </summary>
        public Stat hp, energy, hunger;
        public House house;
        public BusinessStruct business;
        public List<Job> jobs;
        public List<Item> items;
        public List<Major> majors;
        public List<Furniture> furniture;
        public PlayingCardValues[] cardDeck;
    }
#pragma warning restore CS0649

    /// <summary>
    /// Starts the app as a phone does: registers the main scene and runs the loading scene until
    /// it has loaded the main one. Saves go to dataPath when given.
    /// </summary>
    public static void Start(string dataPath = null)
    {
        // The variable is set for the whole process; a later Start without dataPath leaves
        // whatever value is already there.
        if (dataPath != null)
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
        Engine.Reset();
        // Cleared so the loop below waits for this start's main scene rather than stopping at once
        // on the previous one's canvas.
        canvas = null;
        // The loader asks for the scene by this name, which runs BuildMain.
        SceneManager.Register(MainScene, BuildMain);
        GameObject loading = new GameObject("Loading");
        Loader loader = loading.AddComponent<Loader>();
        // The loader gets a bar image under its own object and the main scene's name as the scene
        // to load.
        loader.loadingBar = new GameObject("loadingBar", loading.transform).AddComponent<Image>();
        loader.scene = MainScene;
        Engine.StartScene(Engine.Roots);
        // Runs at most 100 frames and stops at the first one after which BuildMain has set canvas.
        // If loading takes longer, Start returns with canvas still null.
        for (int i = 0; i < 100 && canvas == null; i++)
            Engine.Frame();
    }

    static void BuildMain()
    {
        // The enum converter reads enum values in the file as their names, and IncludeFields lets
        // the reader set the public fields of GameData and the types it holds.
        JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };
        GameData data = JsonSerializer.Deserialize<GameData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameData.json")), options);
        // Both lists are cleared so a second build does not resolve names to the old scene's
        // objects or count its old panels as covers.
        named.Clear();
        covers.Clear();
        GameObject root = new GameObject("Canvas");
        // The prefab root has no parent, so it sits outside the canvas that the command loop
        // walks, and its rows are never seen or clicked there.
        Transform prefabs = new GameObject("Prefabs").transform;
        // Every manager is a component on this one object.
        GameObject game = Node("Game", root.transform);
        master = game.AddComponent<Master>();
        ui = game.AddComponent<UIHandler>();
        SaveManager save = game.AddComponent<SaveManager>();
        PlayGamesHandler playGames = game.AddComponent<PlayGamesHandler>();
        Business bus = game.AddComponent<Business>();
        StockMarket stocks = game.AddComponent<StockMarket>();
        Casino casino = game.AddComponent<Casino>();
        ui.juke = game.AddComponent<AudioSource>();

        Transform top = Node("Top", root.transform).transform;
        Transform nav = Node("Nav", root.transform).transform;
        Transform menus = Node("Menus", root.transform).transform;
        // Top menus have no dependency, so each gets an open button in Nav and a highlight beside
        // it. They go into menuObjects in this order, before the sub-menus.
        string[] topMenus = { "House", "Business", "Bank", "Store", "Casino", "Job", "Stocks", "School", "JobSearch", "Stats", "CashShop" };
        foreach (string m in topMenus)
            ui.menuObjects.Add(MakeMenu(m, menus, null, nav));
        // The business panels are made before the sub-menus because Business/Hire and
        // Business/Staff are placed under openPanel.
        bus.closedPanel = Node("closedPanel", named["Business"]);
        bus.openPanel = Node("openPanel", named["Business"], false);
        string[] subMenus = { "House/Fridge", "House/Furniture", "House/LuxuryFurniture", "Casino/Blackjack", "Casino/War", "House/Bookshelf", "School/SchoolPanel", "Business/Hire", "Business/Staff", "JobSearch/Tier1", "JobSearch/Tier2", "JobSearch/Tier3", "JobSearch/Degree", "JobSearch/Crime", "Store/Food", "Store/Books", "Store/Luxury" };
        foreach (string m in subMenus)
        {
            // "Casino/War", for example, gives a War menu under Casino with Casino as its
            // dependency and an OpenWar button inside Casino. SchoolPanel and Bookshelf get no
            // open button.
            string[] parts = m.Split('/');
            Transform parent = parts[0] == "Business" ? bus.openPanel.transform : named[parts[0]];
            ui.menuObjects.Add(MakeMenu(parts[1], parent, named[parts[0]].gameObject, parts[1] == "SchoolPanel" || parts[1] == "Bookshelf" ? null : parent));
        }
        // An inactive placeholder, made here so that Rect("TBD") below can find it as the fourth
        // store content.
        Node("TBD", named["Store"], false);
        ScrollRect jobScroll = Node("JobScroll", named["JobSearch"]).AddComponent<ScrollRect>();
        ScrollRect storeScroll = Node("StoreScroll", named["Store"]).AddComponent<ScrollRect>();
        // Each sub-menu of JobSearch or Store gets that menu's scroll rect. TBD is not a Menu, so
        // it is not in this list.
        foreach (Menu m in ui.menuObjects)
            if (m.dependency != null && (m.dependency.name == "JobSearch" || m.dependency.name == "Store"))
                m.associatedScrollRect = m.dependency.name == "Store" ? storeScroll : jobScroll;

        // The objects that other fields are placed in or point at, made before the generic step.
        ui.messageBox = (RectTransform)Node("messageBox", root.transform, false).transform;
        ui.messageCG = ui.messageBox.gameObject.AddComponent<CanvasGroup>();
        ui.optionsPanel = Node("optionsPanel", root.transform, false);
        // Covers start hidden. Once active, they block clicks on objects drawn before them.
        ui.blocker = Cover("blocker", root.transform);
        ui.tutorialPanel = Node("tutorialPanel", root.transform, false);
        ui.warningBox = Cover("warningBox", root.transform);
        ui.cheaterPanel = Cover("cheaterPanel", root.transform);
        Text cheaterText = Node("cheaterText", ui.cheaterPanel.transform).AddComponent<Text>();
        cheaterText.text = "Your device's clock went back. Play is stopped.";
        ui.houseProgressObject = Node("houseProgressObject", named["House"], false);
        ui.curJobDesc = Node("curJobDesc", named["Job"]).AddComponent<JobEntry>();
        // Made here so Fill later finds jobButton already set and skips it. The Attend button
        // below is given no action.
        ui.curJobDesc.jobButton = Button("Work", ui.curJobDesc.transform, master.Work);
        ui.curMajorDesc = Node("curMajorDesc", named["SchoolPanel"]).AddComponent<MajorEntry>();
        ui.curMajorDesc.majorButton = Button("Attend", ui.curMajorDesc.transform, null);
        // Each call makes a pool of five hidden particle objects with one-second lifetimes.
        ui.cashParticles = Particles("cashParticle", root.transform);
        ui.schoolParticles = Particles("schoolParticle", root.transform);
        // Rect looks up menus by name, so these lines must come after both menu loops.
        ui.foodInvContent = Rect("Fridge");
        ui.bookInvContent = Rect("Bookshelf");
        ui.schoolContent = Rect("School");
        ui.furnitureContent = Rect("Furniture");
        ui.luxuryContent = Rect("LuxuryFurniture");
        ui.hireEmpContent = Rect("Hire");
        ui.manageEmpContent = Rect("Staff");
        // The list order Tier1, Tier2, Tier3, Degree, Crime, and Food, Books, Luxury, TBD, sets
        // which index stands for which tab.
        ui.jobSearchContents = new[] { "Tier1", "Tier2", "Tier3", "Degree", "Crime" }.Select(Rect).ToList();
        ui.storeContents = new[] { "Food", "Books", "Luxury", "TBD" }.Select(Rect).ToList();
        ui.schoolPanel = named["SchoolPanel"].GetComponent<Menu>();
        ui.defaultMenu = named["House"].GetComponent<Menu>();
        ui.circle = new Sprite { name = "circle" };
        Transform highlights = Node("Highlights", root.transform).transform;
        // Fifteen hidden highlight images, named highlight0 to highlight14.
        ui.tutorialHighlights = Enumerable.Range(0, 15).Select(i => Node("highlight" + i, highlights, false).AddComponent<Image>()).ToArray();
        // Four rows, tier1 to tier4, each filled at once. The list holds their InAppPurchase
        // components.
        ui.IAPCashTexts = Enumerable.Range(1, 4).Select(i => Fill(Node("tier" + i, named["CashShop"]).AddComponent<InAppPurchase>())).ToList();
        ui.degreeJobDropDown = Node("degreeJobDropDown", named["Degree"]).AddComponent<Dropdown>();
        ui.degreeJobDropDown.captionText = Node("caption", ui.degreeJobDropDown.transform).AddComponent<Text>();
        // The chosen index is ignored; the handler reads the dropdown itself.
        ui.degreeJobDropDown.onValueChanged.AddListener(i => ui.ChangeDegreeJobType());
        ui.houseRect = (RectTransform)Node("houseRect", named["House"]).transform;
        ui.houseModule = Node("houseModule", ui.houseRect).transform;
        casino.BJBetPanel = Node("BJBetPanel", named["Blackjack"]);
        casino.CWBetPanel = Node("CWBetPanel", named["War"]);
        casino.cardsRect = (RectTransform)Node("cardsRect", named["Casino"]).transform;
        casino.casinoBlock = Cover("casinoBlock", named["Casino"]);
        casino.BJButtons = Node("BJButtons", named["Casino"], false);
        casino.CWButtons = Node("CWButtons", named["Casino"], false);

        // Row and card prefabs, kept out of the canvas as prefabs are.
        ui.jobEntryPrefab = Prefab<JobEntry>("JobEntry", prefabs).gameObject;
        ui.storeEntryPrefab = Prefab<ItemEntry>("ItemEntry", prefabs).gameObject;
        ui.majorEntryPrefab = Prefab<MajorEntry>("MajorEntry", prefabs).gameObject;
        ui.furnitureEntryPrefab = Prefab<FurnitureEntry>("FurnitureEntry", prefabs).gameObject;
        EmployeeEntry employee = Prefab<EmployeeEntry>("EmployeeEntry", prefabs);
        // Labels go under the hire and fire objects that Fill made on the entry. Only the hire
        // label gets fixed text.
        Node("label", employee.hire.transform).AddComponent<Text>().text = "Hire";
        Node("label", employee.fire.transform).AddComponent<Text>();
        ui.employeeEntryPrefab = employee.gameObject;
        ui.furniturePrefab = Node("HouseFurniture", prefabs);
        ui.furniturePrefab.AddComponent<Image>();
        ui.furniturePrefab.AddComponent<Button>();
        PlayingCard card = Node("Card", prefabs).AddComponent<PlayingCard>();
        // Two value texts and two suit images share a name, so named ends up pointing at the last
        // of each.
        card.cardValueText = new[] { Node("value", card.transform).AddComponent<Text>(), Node("value", card.transform).AddComponent<Text>() };
        card.cardSuitImgs = new[] { Node("suit", card.transform).AddComponent<Image>(), Node("suit", card.transform).AddComponent<Image>() };
        card.cardBack = Node("back", card.transform, false);
        // Four sprites, one for each suit name, in the order Clubs, Diamonds, Spades, Hearts.
        card.suits = new[] { "Clubs", "Diamonds", "Spades", "Hearts" }.Select(s => new Sprite { name = s }).ToArray();
        card.red = Color.red;
        casino.cardPrefab = card.gameObject;
        stocks.stockGraph = Node("stockGraph", named["Stocks"]).AddComponent<Image>();
        stocks.stockGraph.rectTransform.sizeDelta = new Vector2(800, 400);
        stocks.graphLine = Node("graphLine", stocks.stockGraph.transform).AddComponent<SimpleUILine>();
        // The segment prefab sits under Prefabs, so drawn lines copy it and never show it
        // directly.
        stocks.graphLine.imagePrefab = Node("Segment", prefabs).AddComponent<Image>();
        stocks.graphLine.width = 4;
        // Five price labels, price0 to price4, under the graph.
        stocks.priceTexts = Enumerable.Range(0, 5).Select(i => Node("price" + i, stocks.stockGraph.transform).AddComponent<Text>()).ToList();

        // Every other field points at a plain object, made by one step and named after it.
        Place("Top", "cashText hpText energyText hungerText hpFill energyFill hungerFill adsButton optionsHighlight");
        Place("messageBox", "msgText");
        Place("Nav", "nextJobAlert");
        Place("Job", "workProgress");
        Place("SchoolPanel", "classProgress fireworks");
        Place("House", "zzz crumbs sweat pages expandCostText");
        Place("houseProgressObject", "houseProgress");
        Place("Fridge", "foodMultText");
        Place("Store", "storeMultText");
        Place("Bank", "bankInput bankBalance");
        Place("warningBox", "warningText waringTitle warningButton");
        // warningButtonText is placed under warningButton, which Fill also makes, so
        // named["warningButton"] must exist by the time this field is filled.
        Place("warningButton", "warningButtonText");
        Place("Stats", "vitalityText staminaText resilienceText intelligenceText charismaText lifetimeCashText playTimeText multiplierText currentMultiplierText");
        Place("optionsPanel", "musicToggle DDToggle");
        Place("tutorialPanel", "tutorialText progressText");
        Place("BJBetPanel", "BJBetAmount");
        Place("CWBetPanel", "CWBetAmount");
        Place("Blackjack", "currentHandTotalBJ currentHandTotalDealerBJ");
        Place("BJButtons", "BJHitButton BJStandButton");
        Place("CWButtons", "CWNewButton CWSurrenderButton CWWarButton CWBackButton");
        Place("closedPanel", "openCostText");
        Place("openPanel", "cashPerSecText totalEarnedText totalSpentText");
        Place("Stocks", "timeToggleText tickerText currentPrice stockInput");
        // Fields already set above are skipped, so only the fields still empty get new objects.
        foreach (MonoBehaviour b in new MonoBehaviour[] { ui, casino, bus, stocks, ui.curJobDesc, ui.curMajorDesc })
            Fill(b);
        ui.musicToggle.text = "Music: On";
        ui.DDToggle.text = "Direct Deposit: Off";
        ui.foodMultText.text = ui.storeMultText.text = "1x";
        ui.progressText.text = "Next";
        ui.curJobDesc.jobName.text = "Jobless!";
        ui.curJobDesc.jobRate.text = "$0 / hr";
        ui.curJobDesc.jobExp.text = "Exp: 0";
        ui.workProgress.fillAmount = ui.classProgress.fillAmount = 0;
        stocks.timeToggleText.text = "1 day";
        // Hit and Stand stay disabled until a hand is dealt, and disabled buttons cannot be
        // clicked.
        casino.BJHitButton.interactable = casino.BJStandButton.interactable = false;

        // References between the objects.
        master.ui = ui;
        master.save = save;
        master.bus = bus;
        master.stockMarket = stocks;
        master.playGames = playGames;
        master.playerData = new PlayerData();
        ui.master = master;
        playGames.ui = ui;
        bus.master = master;
        bus.ui = ui;
        stocks.master = master;
        casino.master = master;
        // Every child of both pools is a ParticleKill made by Particles, so GetComponent finds one
        // on each.
        foreach (Transform pool in new[] { ui.cashParticles, ui.schoolParticles })
            foreach (ParticleKill p in Enumerable.Range(0, pool.childCount).Select(i => pool.GetChild(i).GetComponent<ParticleKill>()))
                p.ui = ui;

        // Content from the data file, with blank placeholder art.
        Sprite blank = new Sprite { name = "blank" };
        master.hp = data.hp;
        master.energy = data.energy;
        master.hunger = data.hunger;
        master.house = data.house;
        master.business = data.business;
        // Select is used for its side effect: each loaded object gets its icon set and is kept as
        // is. ToList makes that happen now.
        master.jobs = data.jobs.Select(j => { j.data.icon = blank; return j; }).ToList();
        master.items = data.items.Select(i => { i.data.icon = blank; return i; }).ToList();
        master.majors = data.majors.Select(m => { m.data.icon = blank; return m; }).ToList();
        master.furniture = data.furniture.Select(f =>
        {
            f.data.icon = blank;
            // Each graphic is named after its furniture and numbered from 1, e.g. a piece with two
            // graphics gets "<name> 1" and "<name> 2", so they can be told apart by name.
            for (int i = 0; i < f.data.graphics.Count; i++)
                f.data.graphics[i].name = f.furnitureName + " " + (i + 1);
            return f;
        }).ToList();
        casino.cardDeck = data.cardDeck;

        // The buttons, each joined to the public method the scene would call.
        Button("Options", top, ui.OptionsButton);
        ui.adsButton.onClick.AddListener(ui.ClickAdsButton);
        Button("Next", ui.tutorialPanel.transform, ui.ProgressTutorial);
        Button("Skip", ui.tutorialPanel.transform, ui.SkipTutorial);
        Button("Save", ui.optionsPanel.transform, master.SaveButton);
        Button("SaveAndQuit", ui.optionsPanel.transform, master.SaveAndQuitButton);
        Button("ResetData", ui.optionsPanel.transform, master.ResetDataButton);
        Button("ToggleMusic", ui.optionsPanel.transform, ui.ToggleMusic);
        Button("ToggleDD", ui.optionsPanel.transform, ui.ToggleDD);
        Button("Sleep", named["House"], master.Sleep);
        Button("ExpandHouse", named["House"], master.UpgradeHouse);
        Button("FoodMult", named["Fridge"], ui.FoodMultButton);
        Button("StoreMult", named["Store"], ui.StoreMultButton);
        Button("Deposit", named["Bank"], master.Deposit);
        Button("Withdraw", named["Bank"], master.Withdraw);
        Button("ResetLife", named["Stats"], ui.ResetLife);
        Button("Achievements", named["Stats"], playGames.OpenAchievements);
        Button("Leaderboard", named["Stats"], playGames.OpenLeaderboard);
        Button("ComingSoon", named["CashShop"], ui.CashShopButton);
        // The foreach variable is fresh on each pass, so each button's lambda buys its own
        // product, and the purchase result goes to master.PurchaseProduct.
        foreach (string product in new[] { "cashtier1", "cashtier2", "cashtier3", "cashtier4", "mult1", "mult2", "mult3", "mult4" })
            Button(product, named["CashShop"], () => PurchasingStore.InitiatePurchase(product, master.PurchaseProduct));
        Button("StartBusiness", bus.closedPanel.transform, bus.OpenBusiness);
        Button("Deal", casino.BJBetPanel.transform, casino.DealBlackJackHand);
        Button("DealWar", casino.CWBetPanel.transform, casino.DealCWHand);
        casino.BJHitButton.onClick.AddListener(casino.BlackJackHit);
        casino.BJStandButton.onClick.AddListener(casino.BJStand);
        casino.CWNewButton.onClick.AddListener(casino.NewCWHand);
        casino.CWSurrenderButton.onClick.AddListener(casino.CWSurrender);
        casino.CWWarButton.onClick.AddListener(casino.CWWar);
        casino.CWBackButton.onClick.AddListener(casino.CWBack);
        Button("ToggleTime", named["Stocks"], stocks.ToggleTime);
        // Minus one steps back a stock and plus one steps forward.
        Button("PrevStock", named["Stocks"], () => stocks.CycleStocks(-1));
        Button("NextStock", named["Stocks"], () => stocks.CycleStocks(1));
        Button("BuyStock", named["Stocks"], stocks.BuyStock);
        Button("SellStock", named["Stocks"], stocks.SellStock);
        // Set last, because Start stops waiting as soon as canvas is non-null.
        canvas = root.transform;
    }

    /// <summary>
    /// Creates the object under parent, sets it active or not, and records it in named under its
    /// name, replacing any earlier object with that name.
    /// </summary>
    static GameObject Node(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name, parent);
        go.SetActive(active);
        named[name] = go.transform;
        return go;
    }

    /// <summary>
    /// A hidden node that is also recorded as a cover.
    /// </summary>
    static GameObject Cover(string name, Transform parent)
    {
        GameObject go = Node(name, parent, false);
        covers.Add(go);
        return go;
    }

    /// <summary>
    /// Throws if no object has that name, or if its transform is not a RectTransform.
    /// </summary>
    static RectTransform Rect(string name)
    {
        return (RectTransform)named[name];
    }

    /// <summary>
    /// With a null action the button is made with no listener.
    /// </summary>
    static Button Button(string name, Transform parent, UnityAction action)
    {
        Button b = Node(name, parent).AddComponent<Button>();
        if (action != null)
            b.onClick.AddListener(action);
        return b;
    }

    /// <summary>
    /// A menu, hidden, with its close button inside and, unless it opens from the game's own
    /// code, an open button in nav; a top menu (no dependency) has a highlight beside it.
    /// </summary>
    static Menu MakeMenu(string name, Transform parent, GameObject dependency, Transform nav)
    {
        // The menu starts hidden. Its open and close lambdas capture this menu and call ui when
        // clicked.
        Menu menu = Node(name, parent, false).AddComponent<Menu>();
        menu.dependency = dependency;
        if (nav != null)
            Button("Open" + name, nav, () => ui.OpenMenu(menu));
        // Only top menus get a highlight, and they are always passed a nav, so Node never gets a
        // null parent here.
        if (dependency == null)
            menu.associatedHighlight = Node(name + "Highlight", nav, false);
        Button("Close" + name, menu.transform, () => ui.CloseMenu(menu));
        return menu;
    }

    /// <summary>
    /// A pool named name plus "s", e.g. "cashParticles", holding five children all named name.
    /// </summary>
    static Transform Particles(string name, Transform parent)
    {
        Transform pool = Node(name + "s", parent).transform;
        for (int i = 0; i < 5; i++)
        {
            ParticleKill p = Node(name, pool, false).AddComponent<ParticleKill>();
            p.time = 1f;
        }
        return pool;
    }

    /// <summary>
    /// Adds an Image before the row component, then fills the row's empty plain fields.
    /// </summary>
    static T Prefab<T>(string name, Transform parent) where T : MonoBehaviour, new()
    {
        GameObject go = Node(name, parent);
        go.AddComponent<Image>();
        return Fill(go.AddComponent<T>());
    }

    /// <summary>
    /// Field name to the name of the object it goes under. This is never cleared, so a rebuild
    /// writes the same keys again.
    /// </summary>
    static Dictionary<string, string> places = new Dictionary<string, string>();

    /// <summary>
    /// Splits on single spaces, so each word is a field name.
    /// </summary>
    static void Place(string parent, string fields)
    {
        foreach (string f in fields.Split(' '))
            places[f] = parent;
    }

    /// <summary>
    /// Matched by exact type. GameObject fields and fields of Transform or its subtypes are handled
    /// separately in Fill.
    /// </summary>
    static readonly Type[] plainTypes = { typeof(Text), typeof(Image), typeof(Button), typeof(InputField), typeof(ParticleSystem) };

    /// <summary>
    /// Fills each empty field that points at a plain object with a new object named after the
    /// field, in its place or under the component's own object.
    /// </summary>
    static T Fill<T>(T component) where T : MonoBehaviour
    {
        // Reads public instance fields. Non-null fields and fields of other types, such as Master
        // or double, are skipped. For example, Business.openCostText is placed under closedPanel,
        // so it becomes an active object named openCostText with a Text added. GameObject fields
        // get an inactive object, Transform fields get the new object's transform, and the rest
        // get a component of the field's type, added through AddComponent.
        foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(component) != null || !(plainTypes.Contains(f.FieldType) || f.FieldType == typeof(GameObject) || typeof(Transform).IsAssignableFrom(f.FieldType)))
                continue;
            GameObject go = Node(f.Name, places.TryGetValue(f.Name, out string parent) ? named[parent] : component.transform, f.FieldType != typeof(GameObject));
            object value = f.FieldType == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(f.FieldType) ? go.transform
                : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(go, null);
            f.SetValue(component, value);
        }
        return component;
    }
}
