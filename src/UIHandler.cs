/*
 * Drives the game's user interface from the state held in master. It builds scroll lists of entry
 * prefabs for jobs, degree and criminal jobs, store items, inventory, majors, furniture and
 * employees, and later rewrites single entries as values change. Initialize builds the lists,
 * UnloadInitialize destroys most of them, and ResetInitialize refreshes them in place after a
 * reset. Working, attending class and house actions block input, fill a progress image through
 * InvokeRepeating, and call the matching Complete method on master once the fill reaches 1. Open
 * menus are tracked in openMenus, and opening a menu closes other open menus that share its
 * dependency. The tutorial advances one highlight and one text per ProgressTutorial call, driven
 * by a counter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.Linq;
using LifeSim;
using SystemExtensions;

/// <summary>
/// A MonoBehaviour whose public fields are Inspector references to widgets, prefabs and particle
/// systems. Most methods read a value from master and write formatted text or a fill amount into
/// those widgets, and button listeners added here call back into master.
/// </summary>
public class UIHandler : MonoBehaviour {
    /// <summary>
    /// Holds the game state shown here; almost every method reads from it, and every entry button
    /// built below calls one of its methods.
    /// </summary>
    public Master master;
    public Text cashText;
    public Text hpText;
    public Text energyText;
    public Text hungerText;
    public Image hpFill;
    public Image energyFill;
    public Image hungerFill;
    public RectTransform messageBox;
    public CanvasGroup messageCG;
    public Text msgText;
    public GameObject blocker;
    public GameObject jobEntryPrefab;
    public RectTransform foodInvContent;     //Used for opening the food inventory
    public RectTransform bookInvContent;     //Used for opening the books inventory
    public GameObject storeEntryPrefab;
    public Image classProgress;
    public Menu schoolPanel;
    public MajorEntry curMajorDesc;
    public RectTransform schoolContent;
    public GameObject majorEntryPrefab;
    public GameObject furnitureEntryPrefab;
    public RectTransform furnitureContent;      //Used for opening the furniture panel
    public RectTransform luxuryContent;         //Used for opening the luxury panel
    public GameObject employeeEntryPrefab;
    public RectTransform hireEmpContent;        //Used for opening the hire employees panel
    public RectTransform manageEmpContent;      //Used for opening the manage employees panel
    public JobEntry curJobDesc;
    public Image workProgress;
    public Menu defaultMenu;
    public Transform cashParticles;
    public Transform schoolParticles;
    public ParticleSystem zzz;
    public ParticleSystem crumbs;
    public ParticleSystem sweat;
    public ParticleSystem pages;
    public Image houseProgress;
    public GameObject houseProgressObject;
    public Text foodMultText;
    public Text storeMultText;
    public GameObject nextJobAlert;
    public InputField bankInput;
    public Text bankBalance;
    public Text expandCostText;
    public RectTransform houseRect;
    public Dropdown degreeJobDropDown;
    public GameObject warningBox;
    public Text warningText;
    public Text waringTitle;
    public Button warningButton;
    public Text warningButtonText;
    public GameObject cheaterPanel;
    public GameObject optionsPanel;
    public GameObject optionsHighlight;
    public ParticleSystem fireworks;
    public Text vitalityText;
    public Text staminaText;
    public Text resilienceText;
    public Text intelligenceText;
    public Text charismaText;
    public Text lifetimeCashText;
    public Text playTimeText;
    public GameObject furniturePrefab;
    public Transform houseModule;
    public Text musicToggle;
    public AudioSource juke;
    public Text DDToggle;
    public Text multiplierText;
    public Text currentMultiplierText;
    public Button adsButton;
    /// <summary>
    /// Set true when OpenMenu opens the CashShop menu, and false when that menu is closed through
    /// OpenMenu's closing loop or CloseMenu.
    /// </summary>
    public bool cashShopOpen = false;
    /// <summary>
    /// Set true when the Stats menu opens. It is cleared only when OpenMenu closes Stats as a
    /// sibling, because CloseMenu resets only the cash shop flag.
    /// </summary>
    public bool statsPanelOpen = false;

    public List<RectTransform> jobSearchContents = new List<RectTransform>();                                           //Scroll rect contents for job search window, 0-2 normal jobs, 3 degree required, 4 criminal jobs
    /// <summary>
    /// Regular job entries in creation order. UpdateSpecificJob and GetJob index this list with the
    /// same index they use for master.jobs, so the two orders have to line up.
    /// </summary>
    private List<JobEntry> jobEntries = new List<JobEntry>();
    public List<RectTransform> storeContents = new List<RectTransform>();                                               //Scroll rect content for store menu
    /// <summary>
    /// Inventory entries keyed first by item type ("Food" or "Book") and then by item label.
    /// UpdateInventory rebuilds one type's inner dictionary from scratch on each call.
    /// </summary>
    private Dictionary<string, Dictionary<string, ItemEntry>> inventoryEntries = new Dictionary<string, Dictionary<string, ItemEntry>>();
    private List<ItemEntry> storeEntries = new List<ItemEntry>();                                                       //All entries in the store menu
    private List<MajorEntry> majorEntries = new List<MajorEntry>();                                                     //All entries in the schoool menu
    private List<FurnitureEntry> furnitureEntries = new List<FurnitureEntry>();                                         //All furniture entries in the menu
    private List<FurnitureEntry> luxuryEntries = new List<FurnitureEntry>();                                            //All luxury furniture entries in the menu
    private List<EmployeeEntry> hireEmpEntries = new List<EmployeeEntry>();                                             //All entries in the hire employees menu
    private List<EmployeeEntry> manageEmpEntries = new List<EmployeeEntry>();                                           //All entries in the manage employees menu
    public List<Menu> menuObjects = new List<Menu>();                                                                   //All the game's menus
    public List<Menu> openMenus = new List<Menu>();                                                                     //All of the menus that are currently open
    /// <summary>
    /// These four lists form two fixed-size pools. Every child of cashParticles or schoolParticles
    /// starts as inactive. A push moves the first inactive object to the end of the active list,
    /// and a pop moves the oldest active object back.
    /// </summary>
    private List<GameObject> activeCashParticles = new List<GameObject>();
    private List<GameObject> inactiveCashParticles = new List<GameObject>();
    private List<GameObject> activeSchoolParticles = new List<GameObject>();
    private List<GameObject> inactiveSchoolParticles = new List<GameObject>();
    private Dictionary<string, Dictionary<string, JobEntry>> degreeJobEntries = new Dictionary<string, Dictionary<string, JobEntry>>();             //All degree-required jobs <Degree Type <Job Name, Entry>>
    private Dictionary<string, JobEntry> criminalJobDictionary = new Dictionary<string, JobEntry>();                                                //All criminal jobs
    /// <summary>
    /// Needs at least four elements, because UpdateIAPCashTexts writes slots 0 to 3.
    /// </summary>
    public List<InAppPurchase> IAPCashTexts = new List<InAppPurchase>();
    /// <summary>
    /// X position in the house where the next newly placed furniture goes. It starts at 1080 + 242
    /// = 1322 and grows by each placed piece's spaceRequirement.
    /// </summary>
    private float furnitureSize = 1080+242;
    /// <summary>
    /// Label of the major whose degree-job entries are currently shown, so that ChangeDegreeJobType
    /// knows which set to hide.
    /// </summary>
    private string lastDegreeDropDownValue;
    /// <summary>
    /// Item type names, indexed like the groups from ListSorters.SplitItems and like storeContents.
    /// Store group j reads its owned counts from master.inventory[types[j]].
    /// </summary>
    private string[] types = { "Food", "Book", "Luxury", "TBD" };
    /// <summary>
    /// Name of the house action that StartProgress began. ProgressHouse reads it to choose the
    /// Complete method once the fill is done.
    /// </summary>
    private string currentAction;
    /// <summary>
    /// Sprite shown in the current job panel when the player has no job.
    /// </summary>
    public Sprite circle;

    /*0 is first button, 1 is next button, 2 is top stat panel, 3 is cash shop, 4 is options panel, 5 is stats panel, 6 is house, 7 is business,
     *8 is bank, 9 is shop, 10 is casino, 11 is job, 12 is stocks, 13 is school, 14 is job search panel, 15 is stats/achieve panel, 16 is last button*/
    public Image[] tutorialHighlights;
    public Text tutorialText;
    public Text progressText;
    public GameObject tutorialPanel;
    /// <summary>
    /// Number of the next tutorial step. Each ProgressTutorial call shows step tutorialProgress and
    /// then increments it, up to 16.
    /// </summary>
    private int tutorialProgress = 0;

    /// <summary>
    /// Fills both particle pools with every child object and then opens defaultMenu. The entry
    /// lists are not built here; Initialize builds them.
    /// </summary>
    void Start() {
        for(int i = 0; i < cashParticles.childCount; i++) {
            inactiveCashParticles.Add(cashParticles.GetChild(i).gameObject);
        }
        for(int j = 0; j < schoolParticles.childCount; j++) {
            inactiveSchoolParticles.Add(schoolParticles.GetChild(j).gameObject);
        }
        OpenMenu(defaultMenu);
    }

    #region Intialize/Reset Functions
    /// <summary>
    /// Initializes all of the lists and UI elements.
    /// </summary>
    public void Initialize() {
        // The order matters. PopulateJobs and PopulateCriminalJobs must run before
        // PopulateDegreeJobs, because PopulateDegreeJobs ends by highlighting the current job,
        // which can look up jobEntries or criminalJobDictionary.
        PopulateJobs();
        PopulateCriminalJobs();
        PopulateDegreeJobs();
        PopulateStore();
        PopulateSchool();
        PopulateFurniture();
        // These refreshes read values from master, so master must already be loaded when
        // Initialize runs.
        UpdateCashText();
        UpdateAllStats();
        UpdateSkills();
        UpdateBank();
        UpdateInventory("Food");
        UpdateInventory("Book");
        UpdateInventory("Luxury");
        UpdateHouseRect();
        UpdateExpandCost();
        // Employee entries are built from master.business.employees here, but UnloadInitialize
        // does not destroy them; RefreshEmployees destroys its own old entries on each call.
        RefreshEmployees(master.business.employees);
        UpdateCurrentMultText();

        // A total play time of zero or less marks a fresh save, and only then does the tutorial
        // start with its first step.
        if(master.totalSeconds <= 0) {
            ProgressTutorial();
        }
    }

    /// <summary>
    /// Clears all UI element lists and destroys all objects.
    /// </summary>
    public void UnloadInitialize() {
        // Destroys the GameObjects of every job, degree job, criminal job, store, major,
        // furniture, luxury and inventory entry, then empties the matching collections so
        // Initialize can build them again. Employee entries and the particle pools are left alone.
        for(int i = 0; i < jobEntries.Count; i++) {
            Destroy(jobEntries[i].gameObject);
        }
        // Degree job entries are nested per major, so each major's inner dictionary is walked
        // through its own copied key list.
        List<string> keys = degreeJobEntries.Keys.ToList();
        for(int i = 0; i < keys.Count; i++) {
            List<string> entryNames = degreeJobEntries[keys[i]].Keys.ToList();
            for(int j = 0; j < entryNames.Count; j++) {
                Destroy(degreeJobEntries[keys[i]][entryNames[j]].gameObject);
            }
        }

        keys = criminalJobDictionary.Keys.ToList();
        for(int i = 0; i < keys.Count; i++) {
            Destroy(criminalJobDictionary[keys[i]].gameObject);
        }

        // The collections are cleared only after every entry has been destroyed, because clearing
        // first would drop the only references to those objects.
        degreeJobEntries.Clear();
        criminalJobDictionary.Clear();
        jobEntries.Clear();

        for(int i = 0; i < storeEntries.Count; i++) {
            Destroy(storeEntries[i].gameObject);
        }

        for(int i = 0; i < majorEntries.Count; i++) {
            Destroy(majorEntries[i].gameObject);
        }

        for(int i = 0; i < furnitureEntries.Count; i++) {
            Destroy(furnitureEntries[i].gameObject);
        }

        for(int i = 0; i < luxuryEntries.Count; i++) {
            Destroy(luxuryEntries[i].gameObject);
        }

        storeEntries.Clear();
        majorEntries.Clear();
        furnitureEntries.Clear();
        luxuryEntries.Clear();

        keys = inventoryEntries.Keys.ToList();
        for(int i = 0; i < keys.Count; i++) {
            List<string> entryNames = inventoryEntries[keys[i]].Keys.ToList();
            for(int j = 0; j < entryNames.Count; j++) {
                Destroy(inventoryEntries[keys[i]][entryNames[j]].gameObject);
            }
        }

        // Clearing the outer dictionary also drops the per-type inner dictionaries, so the next
        // UpdateInventory call creates them fresh.
        inventoryEntries.Clear();
    }

    /// <summary>
    /// Updates necessary UI elements when a reset is triggered.
    /// </summary>
    public void ResetInitialize() {
        // Refreshes the existing entries instead of rebuilding them. The regular job count is
        // master.jobs.Count minus the degree and criminal counts. For example, with 20 jobs, 5 of
        // them degree and 3 criminal, indices 0 to 11 go through UpdateSpecificJob, which assumes
        // regular jobs fill the first positions of master.jobs.
        for(int i = 0; i < master.jobs.Count - master.degreeJobs.Count - master.criminalJobs.Count; i++) {
            UpdateSpecificJob(i);
        }
        for(int i = 0; i < master.degreeJobs.Count; i++) {
            UpdateSpecificDegreeJob(master.degreeJobs[i].label);
        }
        for(int i = 0; i < master.criminalJobs.Count; i++) {
            UpdateSpecificCriminalJob(master.criminalJobs[i].label);
        }
        for(int i = 0; i < master.items.Count; i++) {
            UpdateSpecificStoreListing(i);
        }
        for(int i = 0; i < master.majors.Count; i++) {
            UpdateSpecificMajor(i);
        }
        // Each furniture entry goes through UpdateSpecificFurniture, which also places a piece in
        // the house if it is owned but not yet in the scene.
        for(int i = 0; i < master.furniture.Count; i++) {
            UpdateSpecificFurniture(i);
        }
        UpdateCashText();
        UpdateAllStats();
        UpdateSkills();
        UpdateBank();
        UpdateInventory("Food");
        UpdateInventory("Book");
        UpdateInventory("Luxury");
        UpdateHouseRect();
        UpdateExpandCost();
        UpdateCurrentMultText();
        // ResetCurrentJob runs last, so the current job panel ends up showing the jobless defaults
        // and overwrites anything the job updates above wrote to it.
        ResetCurrentJob();
    }
    #endregion

    #region Menu/Landing Page
    /// <summary>
    /// Updates all job entries (for example during a prestige)
    /// </summary>
    public void UpdateAllJobs() {
        // Uses the same three-part split as ResetInitialize: regular jobs by index, then degree
        // and criminal jobs by label.
        for(int i = 0; i < master.jobs.Count - master.degreeJobs.Count - master.criminalJobs.Count; i++) {
            UpdateSpecificJob(i);
        }
        for(int i = 0; i < master.degreeJobs.Count; i++) {
            UpdateSpecificDegreeJob(master.degreeJobs[i].label);
        }
        for(int i = 0; i < master.criminalJobs.Count; i++) {
            UpdateSpecificCriminalJob(master.criminalJobs[i].label);
        }
    }

    public void UpdateCurrentMultText() {
        // The "n2" format prints two decimals with group separators; for example, 1234.5 becomes
        // "1,234.50" under an English culture.
        currentMultiplierText.text = "Current Multiplier: " + master.multiplier.ToString("n2");
    }

    /// <summary>
    /// Opens and closes the options menu
    /// </summary>
    public void OptionsButton() {
        // The panel and its highlight are switched together, so after each call both have the same
        // active state.
        if(optionsPanel.activeSelf) {
            optionsPanel.SetActive(false);
            optionsHighlight.SetActive(false);
        }
        else {
            optionsPanel.SetActive(true);
            optionsHighlight.SetActive(true);
        }
    }

    /// <summary>
    /// Opens a specified Menu screen
    /// </summary>
    /// <param name="menu"></param>
    public void OpenMenu(Menu menu) {
        // Menus that share a dependency act like tabs. When menu B opens, every other open menu
        // with the same dependency closes, except the menu whose GameObject B depends on. For
        // example, if A and B both depend on panel P, opening B closes A but leaves P open.
        bool menuOpenedAlready = false;
        for(int i = 0; i < openMenus.Count; i++) {
            if(openMenus[i] == menu) {
                menuOpenedAlready = true;
            }
            //Only close the menu if it's not the one being opened and the current menu's dependency isn't the same as the menu's dependency you're trying to open
            if(openMenus[i] != menu && openMenus[i].gameObject != menu.dependency && openMenus[i].dependency == menu.dependency) {
                // Closing a menu in this loop also clears its open flag, matched by GameObject
                // name.
                if(openMenus[i].gameObject.name == "CashShop") {
                    cashShopOpen = false;
                }
                if(openMenus[i].gameObject.name == "Stats") {
                    statsPanelOpen = false;
                }
                openMenus[i].Close();
                // After RemoveAt, i is decremented so the element that shifts into position i is
                // still checked.
                openMenus.RemoveAt(i);
                i--;
            }
        }
        // An already open menu is not activated or added again, but the CashShop and Stats
        // refreshes below still run.
        if(!menuOpenedAlready) {
            // Opening the job search while the new-job alert is showing hides the alert and stores
            // master.PushNextJob's result as master.nextJob.
            if(menu.gameObject.name == "JobSearch" && nextJobAlert.activeSelf) {
                nextJobAlert.SetActive(false);
                master.nextJob = master.PushNextJob();
            }
            // The menu's scroll rect is pointed at this menu's RectTransform and limited to
            // vertical scrolling.
            if(menu.associatedScrollRect != null) {
                menu.associatedScrollRect.content = menu.GetComponent<RectTransform>();
                menu.associatedScrollRect.horizontal = false;
            }
            menu.gameObject.SetActive(true);
            if(menu.associatedHighlight != null) {
                menu.associatedHighlight.SetActive(true);
            }
            // Only menus that pass through here are listed in openMenus, so CloseMenu and the
            // closing loop above see only these.
            openMenus.Add(menu);
        }
        // Matched by GameObject name, so renaming the CashShop or Stats objects in the scene stops
        // these flags and refreshes from being set.
        if(menu.gameObject.name == "CashShop") {
            cashShopOpen = true;
            UpdateIAPCashTexts();
        }

        if(menu.gameObject.name == "Stats") {
            statsPanelOpen = true;
            UpdateMultiplierText();
        }
    }

    /// <summary>
    /// Closes a specified Menu screen
    /// </summary>
    /// <param name="menu"></param>
    public void CloseMenu(Menu menu) {
        // Only the cash shop flag is cleared here; statsPanelOpen keeps its value.
        openMenus.Remove(menu);
        menu.Close();
        if(menu.gameObject.name == "CashShop") {
            cashShopOpen = false;
        }
    }

    /// <summary>
    /// Stops the player from doing things.
    /// </summary>
    public void BlockInput() {
        // Activates the blocker object. The timed actions and the tutorial pair this with
        // UnblockInput, which hides it again.
        blocker.SetActive(true);
    }

    public void UnblockInput() {
        blocker.SetActive(false);
    }

    /// <summary>
    /// Updates the player's cash text
    /// </summary>
    public void UpdateCashText() {
        // MakeString is the SystemExtensions extension used throughout this class to format large
        // amounts.
        cashText.text = "$" + master.cash.MakeString();
        lifetimeCashText.text = "Lifetime Cash\n$" + master.lifetimeCash.MakeString();
    }
    public void UpdateMultiplierText() {
        // Shows the multiplier that master.GetMultiplier reports for a reset, with two decimals.
        multiplierText.text = "Reset for an additional " + master.GetMultiplier().ToString("n2") + " multiplier!";
    }
    public void ResetLife() {
        // Prompt must come first because it removes all listeners added from script to
        // warningButton, which leaves the reset listener as the only one. Unlike ClickAdsButton,
        // this listener does not hide the warning box.
        Prompt("Reset?", "Are you sure you want to reset all of your progress for an additional " + master.GetMultiplier().ToString("n2") + " multiplier?", "For sure!");
        warningButton.onClick.AddListener(delegate {
            master.ResetLife();
        });
    }
    public void UpdatePlayTimeText() {
        playTimeText.text = "Total Play Time: " + master.GetPlayTimeString();
    }

    /// <summary>
    /// Updates all skills
    /// </summary>
    public void UpdateSkills() {
        vitalityText.text = "Vitality: " + master.vitality.ToString();
        staminaText.text = "Stamina: " + master.stamina.ToString();
        resilienceText.text = "Resilience: " + master.resilience.ToString();
        intelligenceText.text = "Intelligence: " + master.intelligence.ToString();
        charismaText.text = "Charisma: " + master.charisma.ToString();
    }

    /// <summary>
    /// Updates the player's HP bar
    /// </summary>
    public void UpdateHP() {
        hpText.text = master.hp.currentValue.MakeString() + " / " + master.hp.maxValue.MakeString();
        // The fill is the current value divided by the max and cast to float: 75 of 100 gives
        // 0.75, which fills three quarters of the bar. The energy and hunger bars below use the
        // same ratio.
        hpFill.fillAmount = (float)(master.hp.currentValue / master.hp.maxValue);
    }
    /// <summary>
    /// Updates the player's energy bar
    /// </summary>
    public void UpdateEnergy() {
        energyText.text = master.energy.currentValue.MakeString() + " / " + master.energy.maxValue.MakeString();
        energyFill.fillAmount = (float)(master.energy.currentValue / master.energy.maxValue);
    }
    /// <summary>
    /// Updates the player's hunger bar
    /// </summary>
    public void UpdateHunger() {
        hungerText.text = master.hunger.currentValue.MakeString() + " / " + master.hunger.maxValue.MakeString();
        hungerFill.fillAmount = (float)(master.hunger.currentValue / master.hunger.maxValue);
    }

    /// <summary>
    /// Updates the UI for all 3 stats
    /// </summary>
    public void UpdateAllStats() {
        // Convenience call for places that change more than one of the three values at once.
        UpdateHP();
        UpdateEnergy();
        UpdateHunger();
    }

    public void UpdateIAPCashTexts() {
        // Purchase tiers are numbered 1 to 4 for master.GetCurrentPurchaseCashAmount, while the
        // text slots are 0 to 3, hence i - 1. The amount is fetched twice per tier, once for each
        // text.
        for(int i = 1; i <= 4; i++) {
            IAPCashTexts[i - 1].labelText.text = "$" + master.GetCurrentPurchaseCashAmount(i).MakeString();
            IAPCashTexts[i - 1].descriptionText.text = "$" + master.GetCurrentPurchaseCashAmount(i).MakeString() + " in-game cash.";
        }
    }
    #endregion

    #region Messages & Prompts
    /// <summary>
    /// Displays a message in the top left of the screen and makes it fade slowly
    /// </summary>
    /// <param name="msg"></param>
    public void Message(string msg, int lines = 1) {
        // The box height and position scale with the line count: one line gives a height of 125 at
        // y -355, and two lines give a height of 225 at y -405.
        messageBox.sizeDelta = new Vector2(messageBox.sizeDelta.x, 25f + 100f * lines);
        messageBox.anchoredPosition = new Vector2(messageBox.anchoredPosition.x, -305f - lines * 50f);
        msgText.text = msg;
        messageBox.gameObject.SetActive(true);
        messageCG.alpha = 1f;
        // Cancelling any running fade first means a new message restarts the timer instead of
        // being faded out by the previous message's fade.
        CancelInvoke("FadeMessage");
        // The fade begins after 0.5 seconds per line and then steps every 0.05 seconds.
        InvokeRepeating("FadeMessage", 0.5f * lines, 0.05f);
    }
    private void FadeMessage() {
        if(messageCG.alpha > 0) {
            // Each step lowers alpha by 0.05, so a full fade from 1 takes about 20 steps, roughly
            // one second. Once alpha is 0 or below, the repeat is cancelled and the box is hidden.
            messageCG.alpha -= 0.05f;
        }
        else {
            CancelInvoke("FadeMessage");
            messageBox.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Opens the warning box with the given title, message, and button-text which closes the warning menu when closed
    /// </summary>
    /// <param name="message"></param>
    public void Prompt(string title, string message, string buttonText) {
        // Shows the warning box and fills its three texts. RemoveAllListeners drops listeners
        // added from script, not ones set in the Inspector, so ResetLife and ClickAdsButton add
        // their own action after calling this.
        warningBox.SetActive(true);
        waringTitle.text = title;
        warningText.text = message;
        warningButtonText.text = buttonText;
        warningButton.onClick.RemoveAllListeners();
    }
    /// <summary>
    /// Closes the warning window when the button is pressed
    /// </summary>
    public void CloseWarning() {
        warningBox.SetActive(false);
    }

    public void Cheater() {
        // Blocks input and shows cheaterPanel. This method does not unblock input again.
        BlockInput();
        cheaterPanel.SetActive(true);
    }
    #endregion

    #region Jobs
    /// <summary>
    /// Populates the jobs available for the player to apply at. It will be weird if there aren't any of each time, so enforce that when adding new jobs.
    /// </summary>
    private void PopulateJobs() {
        // ListSorters.SplitJobs divides master.jobs into groups, and group j is laid out in
        // jobSearchContents[j].
        List<List<Job>> splitJobs = ListSorters.SplitJobs(master.jobs);
        for(int j = 0; j < splitJobs.Count; j++) {
            // Empty groups are skipped, so their content keeps its editor-set size.
            if(splitJobs[j].Count > 0) {
                // Each entry takes a 250-unit slot. The content is 250 times the count tall, and
                // entry i is centred at -125 - 250i, so entries 0, 1 and 2 sit at -125, -375 and
                // -625.
                jobSearchContents[j].sizeDelta = new Vector2(jobSearchContents[j].sizeDelta.x, 250f * splitJobs[j].Count);
                for(int i = 0; i < splitJobs[j].Count; i++) {
                    GameObject entryInstance = Instantiate(jobEntryPrefab, jobSearchContents[j]);
                    entryInstance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -125f - 250f * i);
                    JobEntry jobEntry = entryInstance.GetComponent<JobEntry>();
                    jobEntry.jobName.text = splitJobs[j][i].label;
                    jobEntry.jobImage.sprite = splitJobs[j][i].data.icon;
                    jobEntry.jobExp.text = "Job Exp: " + splitJobs[j][i].experience.ToString() + " / Required: " + splitJobs[j][i].data.expReq.MakeString();
                    jobEntry.jobRate.text = "$" + splitJobs[j][i].hourlyRate.MakeString() + " / hr";
                    // The label is copied into a local inside the loop so that each listener keeps
                    // its own job name. A for-loop variable is shared across iterations, so
                    // capturing i or j directly would bind every button to their final values.
                    string jobName = splitJobs[j][i].label;
                    jobEntry.jobButton.onClick.AddListener(delegate {
                        master.ApplyForJob(jobName);
                    });
                    jobEntries.Add(jobEntry);
                }
            }
        }
    }
    /// <summary>
    /// Updates the entries for a specific job, typically when leveling a job up
    /// </summary>
    /// <param name="index"></param>
    public void UpdateSpecificJob(int index) {
        // The same index reads jobEntries and master.jobs, so entry order and job order must
        // match.
        jobEntries[index].jobExp.text = "Job Exp: " + master.jobs[index].experience.ToString() + " / Required: " + master.jobs[index].data.expReq.MakeString();
        jobEntries[index].jobRate.text = "$" + master.jobs[index].hourlyRate.MakeString() + " / hr";
        // Only the current job is shown in the current job panel.
        if(master.jobs[index].label != master.currentJob) {
            return;
        }
        curJobDesc.jobRate.text = "$" + master.jobs[index].hourlyRate.MakeString() + " / hr";
        curJobDesc.jobExp.text = "Exp: " + master.jobs[index].experience.ToString() + " / Total: " + master.totalExp.ToString();
        // While boosting, the current job panel shows 1.5 times the hourly rate, so $20 becomes
        // $30. The list entry above keeps the unboosted rate.
        if(master.boosting) {
            curJobDesc.jobRate.text = "$" + (master.jobs[index].hourlyRate + (master.jobs[index].hourlyRate*0.5)).MakeString() + " / hr";
        }
    }

    /// <summary>
    /// Resets the current job text to default
    /// </summary>
    public void ResetCurrentJob() {
        // Puts the current job panel back to the circle placeholder with zero experience and a
        // zero rate.
        curJobDesc.jobExp.text = "Exp: 0";
        curJobDesc.jobImage.sprite = circle;
        curJobDesc.jobName.text = "Jobless!";
        curJobDesc.jobRate.text = "$0 / hr";
    }

    public void JobAlert() {
        // The alert is only shown here. OpenMenu hides it again when the JobSearch menu opens.
        if(!nextJobAlert.activeSelf) {
            nextJobAlert.SetActive(true);
        }
    }

    /// <summary>
    /// Populates the list of the degree-required jobs
    /// </summary>
    public void PopulateDegreeJobs() {
        // The dropdown is filled first because it sets lastDegreeDropDownValue, which
        // ChangeDegreeJobType reads to know which entries to hide.
        PopulateDegreeDropdown();
        string[] majorTypes = master.majorDictionary.Keys.ToArray();
        for(int i = 0; i < majorTypes.Length; i++) {
            // master.degreeJobDictionary must hold a list for every key of master.majorDictionary;
            // otherwise this lookup throws KeyNotFoundException.
            List<Job> degreeJobs = master.degreeJobDictionary[majorTypes[i]];
            // The height written here is replaced on each iteration. ChangeDegreeJobType below
            // sets the final height for the selected major.
            jobSearchContents[3].sizeDelta = new Vector2(jobSearchContents[3].sizeDelta.x, 20f + 250f * degreeJobs.Count);
            Dictionary<string, JobEntry> jobEntryDictionary = new Dictionary<string, JobEntry>();
            for(int j = 0; j < degreeJobs.Count; j++) {
                // Every major's entries share jobSearchContents[3] at overlapping positions and
                // start hidden, and only the selected major's set is shown. Entry j sits at -230 -
                // 250j, 105 units lower than entries in the other job lists.
                GameObject entryInstance = Instantiate(jobEntryPrefab, jobSearchContents[3]);
                entryInstance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -230f - 250f * j);
                JobEntry jobEntry = entryInstance.GetComponent<JobEntry>();
                jobEntry.jobName.text = degreeJobs[j].label;
                jobEntry.jobImage.sprite = degreeJobs[j].data.icon;
                jobEntry.jobExp.text = "Job Exp: " + degreeJobs[j].experience.ToString() + " / Required: " + degreeJobs[j].data.expReq.MakeString();
                jobEntry.jobRate.text = "$" + degreeJobs[j].hourlyRate.MakeString() + " / hr";
                string jobName = degreeJobs[j].label;
                jobEntry.jobButton.onClick.AddListener(delegate {
                    master.ApplyForJob(jobName);
                });
                jobEntryDictionary.Add(jobName, jobEntry);
                // Hidden here so that ChangeDegreeJobType can show one major's set at a time.
                jobEntry.gameObject.SetActive(false);
            }
            degreeJobEntries.Add(majorTypes[i], jobEntryDictionary);
        }
        // Shows the first major's entries, because PopulateDegreeDropdown selected option 0.
        ChangeDegreeJobType();
        // The current job's category comes from its schoolReq.majorName: an empty name means a
        // regular job, "CriminalJob" means a criminal job, and any other name means a degree job.
        // Each path highlights the matching entry and fills the current job panel.
        if(master.currentJob != string.Empty) {
            if(master.GetJob(master.currentJob).data.schoolReq.majorName == string.Empty) {
                GetJob(master.jobDictionary[master.currentJob]);
            }
            else if(master.GetJob(master.currentJob).data.schoolReq.majorName != "CriminalJob") {
                GetDegreeJob(master.currentJob);
            }
            else {
                GetCriminalJob(master.currentJob);
            }
        }
    }

    public void UpdateSpecificDegreeJob(string jobName) {
        Job job = master.GetJob(jobName);
        // Looks up the entry by the job's major and then by its label, so both must match the keys
        // PopulateDegreeJobs used.
        JobEntry jobEntry = degreeJobEntries[job.data.schoolReq.majorName][jobName];
        jobEntry.jobExp.text = "Job Exp: " + job.experience.ToString() + " / Required: " + job.data.expReq.MakeString();
        jobEntry.jobRate.text =  "$" + job.hourlyRate.MakeString() + " / hr";
        if(jobName != master.currentJob) {
            return;
        }
        curJobDesc.jobRate.text = "$" + job.hourlyRate.MakeString() + " / hr";
        curJobDesc.jobExp.text = "Exp: " + job.experience.ToString() + " / Total: " + master.totalExp.ToString();
        if(master.boosting) {
            curJobDesc.jobRate.text = "$" + (job.hourlyRate + (job.hourlyRate * 0.5)).MakeString() + " / hr";
        }
    }

    public void PopulateDegreeDropdown() {
        string[] majorTypes = master.majorDictionary.Keys.ToArray();
        degreeJobDropDown.options.Clear();
        for(int i = 0; i < majorTypes.Length; i++) {
            degreeJobDropDown.options.Add(new Dropdown.OptionData(majorTypes[i]));
        }
        // Always selects the first major. The options are cleared and added again on each call.
        degreeJobDropDown.value = 0;
        // Remembered so that the next ChangeDegreeJobType hides this major's entries.
        lastDegreeDropDownValue = degreeJobDropDown.options[degreeJobDropDown.value].text;
        degreeJobDropDown.RefreshShownValue();
    }
    public void ChangeDegreeJobType() {
        // Hides the previous major's entries, shows the selected major's, and resizes the shared
        // content to 20 + 250 per entry, so a major with 3 jobs gives 770. When the selection has
        // not changed, both lists are the same set and end up shown.
        string newValue = degreeJobDropDown.options[degreeJobDropDown.value].text;
        List<JobEntry> lastEntries = degreeJobEntries[lastDegreeDropDownValue].Values.ToList();
        List<JobEntry> currentEntries = degreeJobEntries[newValue].Values.ToList();
        jobSearchContents[3].sizeDelta = new Vector2(jobSearchContents[3].sizeDelta.x, 20f + 250f * currentEntries.Count);
        for(int i = 0; i < lastEntries.Count; i++) {
            lastEntries[i].gameObject.SetActive(false);
        }
        for(int i = 0; i < currentEntries.Count; i++) {
            currentEntries[i].gameObject.SetActive(true);
        }
        lastDegreeDropDownValue = newValue;
        degreeJobDropDown.RefreshShownValue();
    }
    public void GetDegreeJob(string jobName) {
        // The current job is read without checking for an empty name, so this expects
        // master.currentJob to name a job. The previous entry turns black and the new one white
        // before the panel is filled.
        Job curJob = master.GetJob(jobName);
        Job lastJob = master.GetJob(master.currentJob);
        JobEntry jobEntry = degreeJobEntries[curJob.data.schoolReq.majorName][jobName];
        if(lastJob.data.schoolReq.majorName == string.Empty) {
            // Regular jobs are found by mapping the name to an index through master.jobDictionary.
            jobEntries[master.jobDictionary[master.currentJob]].GetComponent<Image>().color = Color.black;
        }
        else if(lastJob.data.schoolReq.majorName != "CriminalJob") {
            degreeJobEntries[lastJob.data.schoolReq.majorName][lastJob.label].GetComponent<Image>().color = Color.black;
        }
        else {
            criminalJobDictionary[lastJob.label].GetComponent<Image>().color = Color.black;
        }
        jobEntry.GetComponent<Image>().color = Color.white;
        curJobDesc.jobName.text = curJob.label;
        curJobDesc.jobRate.text =  "$" + curJob.hourlyRate.MakeString() + " / hr";
        curJobDesc.jobExp.text = "Exp: " + curJob.experience.ToString() + " / Total: " + master.totalExp.ToString();
        curJobDesc.jobImage.sprite = curJob.data.icon;
    }
    #endregion

    #region Criminal Jobs
    /// <summary>
    /// Populates the criminal jobs
    /// </summary>
    public void PopulateCriminalJobs() {
        List<Job> criminalJobList = master.criminalJobs;
        // Criminal entries go into jobSearchContents[4], one 250-unit slot each.
        jobSearchContents[4].sizeDelta = new Vector2(jobSearchContents[4].sizeDelta.x, 250f * criminalJobList.Count);
        for(int i = 0; i < criminalJobList.Count; i++) {
            GameObject entryInstance = Instantiate(jobEntryPrefab, jobSearchContents[4]);
            entryInstance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -125f - 250f * i);
            JobEntry jobEntry = entryInstance.GetComponent<JobEntry>();
            // A smaller font size for the rate, which here holds a range instead of a single
            // value.
            jobEntry.jobRate.fontSize = 34;
            jobEntry.jobName.text = criminalJobList[i].label;
            jobEntry.jobImage.sprite = criminalJobList[i].data.icon;
            jobEntry.jobExp.text = "Job Exp: " + criminalJobList[i].experience.ToString() + " / Required: " + criminalJobList[i].data.expReq.MakeString();
            // Criminal pay is shown as a range 30% either side of the hourly rate, so $100 gives
            // $70 to $130.
            double minWage = criminalJobList[i].hourlyRate - (criminalJobList[i].hourlyRate * .3);
            double maxWage = criminalJobList[i].hourlyRate + (criminalJobList[i].hourlyRate * .3);
            jobEntry.jobRate.text = "$" + minWage.MakeString() + " to " + maxWage.MakeString() + " / hr";
            string jobName = criminalJobList[i].label;
            jobEntry.jobButton.onClick.AddListener(delegate {
                master.ApplyForJob(jobName);
            });
            // Keyed by label, so two criminal jobs with the same label would make Add throw
            // ArgumentException.
            criminalJobDictionary.Add(jobName, jobEntry);
        }
    }

    public void UpdateSpecificCriminalJob(string jobName) {
        Job job = master.GetJob(jobName);
        double minWage = job.hourlyRate - (job.hourlyRate * .3);
        double maxWage = job.hourlyRate + (job.hourlyRate * .3);
        JobEntry jobEntry = criminalJobDictionary[jobName];
        jobEntry.jobExp.text = "Job Exp: " + job.experience.ToString() + " / Required: " + job.data.expReq.MakeString();
        jobEntry.jobRate.text = "$" + minWage.MakeString() + " to " + maxWage.MakeString() + " / hr";
        if(jobName != master.currentJob) {
            return;
        }
        curJobDesc.jobRate.text = "$" + minWage.MakeString() + "-" + maxWage.MakeString() + " / hr";
        curJobDesc.jobExp.text = "Exp: " + job.experience.ToString() + " / Total (Crime): " + master.crimeExp.ToString();
        if(master.boosting) {
            // Boosting raises each bound by half, so $70 to $130 becomes $105 to $195.
            minWage = job.hourlyRate - (job.hourlyRate * .3) + ((job.hourlyRate - (job.hourlyRate*.3)) * 0.5);
            maxWage = job.hourlyRate + (job.hourlyRate * .3) + ((job.hourlyRate + (job.hourlyRate * .3)) * 0.5);
            curJobDesc.jobRate.text = "$" + minWage.MakeString() + " to " + maxWage.MakeString() + " / hr";
        }
    }

    public void GetCriminalJob(string jobName) {
        Job curJob = master.GetJob(jobName);
        JobEntry jobEntry = criminalJobDictionary[jobName];
        // This checks for an empty current job before un-highlighting the previous entry, so it
        // also works when the player has no job.
        if(master.currentJob != string.Empty) {
            Job lastJob = master.GetJob(master.currentJob);
            if(lastJob.data.schoolReq.majorName == string.Empty) {
                jobEntries[master.jobDictionary[master.currentJob]].GetComponent<Image>().color = Color.black;
            }
            else if(lastJob.data.schoolReq.majorName != "CriminalJob") {
                degreeJobEntries[lastJob.data.schoolReq.majorName][lastJob.label].GetComponent<Image>().color = Color.black;
            }
            else {
                criminalJobDictionary[lastJob.label].GetComponent<Image>().color = Color.black;
            }
        }
        jobEntry.GetComponent<Image>().color = Color.white;
        curJobDesc.jobName.text = curJob.label;
        double minWage = curJob.hourlyRate - (curJob.hourlyRate * .3);
        double maxWage = curJob.hourlyRate + (curJob.hourlyRate * .3);
        curJobDesc.jobRate.text =  "$" + minWage.MakeString() + " to " + maxWage.MakeString() + " / hr";
        curJobDesc.jobExp.text = "Exp: " + curJob.experience.ToString() + " / Total (Crime): " + master.crimeExp.ToString();
        curJobDesc.jobImage.sprite = curJob.data.icon;
    }
    #endregion

    #region Jobs
    /// <summary>
    /// Shows a specific job in the current job window
    /// </summary>
    /// <param name="index"></param>
    public void GetJob(int index) {
        // Un-highlights the current job's entry according to its category, then highlights entry
        // index. When index is the current job itself, its entry ends up white.
        if(master.currentJob != string.Empty) {
            Job lastJob = master.GetJob(master.currentJob);
            if(lastJob.data.schoolReq.majorName == string.Empty) {
                jobEntries[master.jobDictionary[master.currentJob]].GetComponent<Image>().color = Color.black;
            }
            else if(lastJob.data.schoolReq.majorName != "CriminalJob") {
                degreeJobEntries[lastJob.data.schoolReq.majorName][master.currentJob].GetComponent<Image>().color = Color.black;
            }
            else {
                criminalJobDictionary[master.currentJob].GetComponent<Image>().color = Color.black;
            }
        }
        // The index refers to both jobEntries and master.jobs, as in UpdateSpecificJob.
        jobEntries[index].GetComponent<Image>().color = Color.white;
        curJobDesc.jobName.text = master.jobs[index].label;
        curJobDesc.jobRate.text = "$" + master.jobs[index].hourlyRate.MakeString() + " / hr";
        curJobDesc.jobExp.text = "Exp: " + master.jobs[index].experience.ToString() + " / Total: " + master.totalExp.ToString();
        curJobDesc.jobImage.sprite = master.jobs[index].data.icon;
        if(master.boosting) {
            curJobDesc.jobRate.text = "$" + (master.jobs[index].hourlyRate + (master.jobs[index].hourlyRate * 0.5)).MakeString() + " / hr";
        }
    }
    /// <summary>
    /// Starts work progress
    /// </summary>
    public void Work() {
        BlockInput();
        // The tick interval is 0.02 seconds shortened by workTimeReducer percent, so 25 gives
        // 0.015 seconds. About 50 ticks of 0.02 fill complete the circle, so work takes about one
        // second at 0% and about 0.75 seconds at 25%.
        InvokeRepeating("ProgressWork", 0.02f * (1f - (master.workTimeReducer / 100f)), 0.02f * (1f - (master.workTimeReducer / 100f)));
    }
    /// <summary>
    /// Progresses the circle fill animation and triggers the work function when complete.
    /// </summary>
    private void ProgressWork() {
        if(workProgress.fillAmount < 1) {
            workProgress.fillAmount += 0.02f;
        }
        else {
            workProgress.fillAmount = 0;
            // Completion runs in this order: reset the fill, let master.CompleteWork apply the
            // work, unblock input, launch a cash particle, then stop the repeat.
            master.CompleteWork();
            UnblockInput();
            PushCashParticle();
            CancelInvoke("ProgressWork");
        }
    }
    private void PushCashParticle() {
        // With no inactive particle left, the [0] lookup throws ArgumentOutOfRangeException; the
        // pool size is the child count gathered in Start.
        inactiveCashParticles[0].SetActive(true);
        activeCashParticles.Add(inactiveCashParticles[0]);
        inactiveCashParticles.RemoveAt(0);
    }
    public void PopCashParticle() {
        // Only moves the oldest active particle back into the inactive list; it does not
        // deactivate the object. It throws if no particle is active.
        inactiveCashParticles.Add(activeCashParticles[0]);
        activeCashParticles.RemoveAt(0);
    }

    public void PushSchoolParticle() {
        // Same pool logic as the cash particles, for the school pool.
        inactiveSchoolParticles[0].SetActive(true);
        activeSchoolParticles.Add(inactiveSchoolParticles[0]);
        inactiveSchoolParticles.RemoveAt(0);
    }
    public void PopSchoolParticle() {
        inactiveSchoolParticles.Add(activeSchoolParticles[0]);
        activeSchoolParticles.RemoveAt(0);
    }
    #endregion

    #region House
    /// <summary>
    /// Starts progress for (sleeping, eating, etc)
    /// </summary>
    /// <param name="action"></param>
    public void StartProgress(string action) {
        // Stored for ProgressHouse. Each of the four action names starts its own particle system
        // once; any other name runs the progress bar with no particles and completes nothing.
        currentAction = action;
        BlockInput();
        houseProgressObject.SetActive(true);
        houseProgress.fillAmount = 0;
        if(action == "Sleep") {
            PlayParticleSystem(zzz);
        }
        if(action == "Eat") {
            PlayParticleSystem(crumbs);
        }
        if(action == "Exercise") {
            PlayParticleSystem(sweat);
        }
        if(action == "Read") {
            PlayParticleSystem(pages);
        }
        // Unlike work and class, house actions tick at a fixed 0.02 seconds that workTimeReducer
        // does not scale, so they take about one second.
        InvokeRepeating("ProgressHouse", 0.02f, 0.02f);
    }
    /// <summary>
    /// Progresses the circle fill animation
    /// </summary>
    private void ProgressHouse() {
        if(houseProgress.fillAmount < 1) {
            houseProgress.fillAmount += 0.02f;
        }
        else {
            houseProgress.fillAmount = 0;
            // Only the action that matches currentAction calls its Complete method, but input is
            // unblocked and the progress object hidden in every case.
            if(currentAction == "Sleep") {
                master.CompleteSleep();
            }
            if(currentAction == "Eat") {
                master.CompleteEat();
            }
            if(currentAction == "Read") {
                master.CompleteRead();
            }
            if(currentAction == "Exercise") {
                master.CompleteExercise();
            }
            UnblockInput();
            houseProgressObject.SetActive(false);
            CancelInvoke("ProgressHouse");
        }
    }
    /// <summary>
    /// Plays a particle system once
    /// </summary>
    /// <param name="particle"></param>
    public void PlayParticleSystem(ParticleSystem particle) {
        particle.Play();
    }
    #endregion

    #region Store
    /// <summary>
    /// Populates the store's available items to purchase
    /// </summary>
    private void PopulateStore() {
        // Store groups line up by index with storeContents and types. Because types holds four
        // names, SplitItems can give at most four groups before types[j] throws.
        List<List<Item>> splitItems = ListSorters.SplitItems(master.items);
        for(int j = 0; j < splitItems.Count; j++) {
            bool containsItemType = master.inventory.ContainsKey(types[j]);
            storeContents[j].sizeDelta = new Vector2(storeContents[j].sizeDelta.x, 250f * splitItems[j].Count);
            for(int i = 0; i < splitItems[j].Count; i++) {
                GameObject entryInstance = Instantiate(storeEntryPrefab, storeContents[j]);
                entryInstance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -125f - 250f * i);
                ItemEntry itemEntry = entryInstance.GetComponent<ItemEntry>();
                // The owned count falls back to 0 when the inventory has no dictionary for the
                // type or no count for the item. The count is wrapped in a rich-text size tag.
                itemEntry.itemName.text = splitItems[j][i].label + ", <size=36>Owned: " + (containsItemType ? (master.inventory[types[j]].ContainsKey(splitItems[j][i].label) ? master.inventory[types[j]][splitItems[j][i].label] : 0) : 0) + "</size>";
                itemEntry.itemImage.sprite = splitItems[j][i].data.icon;
                itemEntry.itemPrice.text = "$" + splitItems[j][i].data.price.MakeString();
                itemEntry.itemDescription.text = splitItems[j][i].data.description;
                string itemName = splitItems[j][i].label;
                itemEntry.buyButton.onClick.AddListener(delegate {
                    master.BuyItem(itemName);
                });
                // storeEntries ends up in group order, while UpdateSpecificStoreListing indexes it
                // with positions in master.items, so the two orders must match for the right entry
                // to update.
                storeEntries.Add(itemEntry);
            }
        }
    }

    /// <summary>
    /// Updates the specific item's entry in the store
    /// </summary>
    /// <param name="index"></param>
    public void UpdateSpecificStoreListing(int index) {
        // GetItemType picks which inventory dictionary holds the owned count; the same zero
        // fallbacks as in PopulateStore apply.
        string itemType = master.GetItemType(master.items[index].label);
        bool containsItemType = master.inventory.ContainsKey(itemType);
        storeEntries[index].itemName.text = master.items[index].label + ", <size=36>Owned: " + (containsItemType ? (master.inventory[itemType].ContainsKey(master.items[index].label) ? master.inventory[itemType][master.items[index].label] : 0) : 0) + "</size>";
    }

    public void UpdateInventory(string type) {
        // Rebuilds the Food or Book inventory list from scratch, destroying the old entries and
        // making new ones from master.GetAllInventoryItemsOfType. For "Luxury" the whole body is
        // skipped and nothing changes.
        Item[] inventoryItems = master.GetAllInventoryItemsOfType(type);
        RectTransform rect = null;
        if(type != "Luxury") {
            if(!inventoryEntries.ContainsKey(type)) {
                inventoryEntries.Add(type, new Dictionary<string, ItemEntry>());
            }
            string[] keys = inventoryEntries[type].Keys.ToArray();
            for(int i = 0; i < keys.Length; i++) {
                Destroy(inventoryEntries[type][keys[i]].gameObject);
            }
            inventoryEntries[type].Clear();
            // A null result leaves no entries, and the emptied dictionary for the type is removed,
            // so UpdateSpecificInventoryItem for that type throws until the next rebuild.
            if(inventoryItems != null) {
                if(type == "Food") {
                    rect = foodInvContent;
                }
                if(type == "Book") {
                    rect = bookInvContent;
                }
                // Same 250-unit slot layout as the store lists.
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, 250f * inventoryItems.Length);
                for(int i = 0; i < inventoryItems.Length; i++) {
                    GameObject entryInstance = Instantiate(storeEntryPrefab, rect);
                    entryInstance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -125f - 250f * i);
                    ItemEntry itemEntry = entryInstance.GetComponent<ItemEntry>();
                    itemEntry.itemName.text = inventoryItems[i].label;
                    itemEntry.itemPrice.text = "Owned: " + (master.inventory[type].ContainsKey(inventoryItems[i].label) ? master.inventory[type][inventoryItems[i].label] : 0).ToString();
                    itemEntry.itemImage.sprite = inventoryItems[i].data.icon;
                    itemEntry.itemDescription.text = inventoryItems[i].data.description;
                    if(type == "Book") {
                        itemEntry.progress.text = "Progress\n" + master.GetBookProgress(inventoryItems[i].label).ToString() + "/" + inventoryItems[i].data.completeProgress.ToString();
                    }
                    string iName = inventoryItems[i].label;
                    // The store prefab's buy button is reused here to use the item through
                    // master.UseItem. The copied label keeps each listener bound to its own item.
                    itemEntry.buyButton.onClick.AddListener(delegate {
                        master.UseItem(iName, type);
                    });
                    inventoryEntries[type].Add(inventoryItems[i].label, itemEntry);
                }
            }
            else {
                if(inventoryEntries.ContainsKey(type)) {
                    inventoryEntries.Remove(type);
                }
            }
        }
    }

    public void UpdateSpecificInventoryItem(string type, string itemName) {
        // Expects UpdateInventory to have built an entry for this type and name; a missing one
        // throws KeyNotFoundException. It updates the owned count and, for books, the progress
        // text in place without rebuilding the list.
        ItemEntry entry = inventoryEntries[type][itemName];
        entry.itemName.text = itemName;
        entry.itemPrice.text = "Owned: " + (master.inventory[type].ContainsKey(itemName) ? master.inventory[type][itemName] : 0).ToString();
        if (type == "Book") {
            entry.progress.text = "Progress\n" + master.GetBookProgress(itemName).ToString() + "/" + master.GetItem(itemName).data.completeProgress.ToString();
        }
    }

    public void FoodMultButton() {
        // The button shows whatever string master.CycleFoodMult returns after cycling.
        foodMultText.text = master.CycleFoodMult();
    }

    public void StoreMultButton() {
        storeMultText.text = master.CycleStoreMult();
    }
    #endregion

    #region School
    /// <summary>
    /// Populates the school's options with the master's majors
    /// </summary>
    private void PopulateSchool() {
        List<Major> majorList = master.majors;
        // One 250-unit slot per major.
        schoolContent.sizeDelta = new Vector2(schoolContent.sizeDelta.x, 250f * majorList.Count);
        for(int i = 0; i < majorList.Count; i ++) {
            GameObject entryInstance = Instantiate(majorEntryPrefab, schoolContent);
            entryInstance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -125f - 250f * i);
            MajorEntry majorEntry = entryInstance.GetComponent<MajorEntry>();
            // Each entry shows the major's name with its per-class cost, then its credits and
            // current level, all read from master.
            majorEntry.majorName.text = majorList[i].majorName + "<size=36> ($" + master.GetCostOfClass(majorList[i].majorName).MakeString() + "/class)</size>";
            majorEntry.credits.text = majorList[i].credits + " credits - " + master.GetMajorLevel(majorList[i].majorName);
            majorEntry.description.text = majorList[i].data.description;
            majorEntry.majorImage.sprite = majorList[i].data.icon;
            string mName = majorList[i].majorName;
            // This button only opens the detail panel; attending a class is bound in
            // OpenSchoolPanel.
            majorEntry.majorButton.onClick.AddListener(delegate {
                OpenSchoolPanel(mName);
            });
            majorEntries.Add(majorEntry);
        }
    }
    /// <summary>
    /// Primes the school panel for when an action is taken which opens the panel.
    /// </summary>
    /// <param name="majorName"></param>
    private void OpenSchoolPanel(string majorName) {
        // OpenMenu runs first, and then the shared curMajorDesc is filled for this major.
        OpenMenu(schoolPanel);
        Major curMajor = master.GetMajor(majorName);
        curMajorDesc.majorName.text = curMajor.majorName + "<size=36> ($" + master.GetCostOfClass(curMajor.majorName).MakeString() + "/class)</size>";
        curMajorDesc.credits.text = curMajor.credits + " credits - " + master.GetMajorLevel(curMajor.majorName);
        curMajorDesc.majorImage.sprite = curMajor.data.icon;
        string nextLevel = master.GetNextMajorLevel(majorName);
        curMajorDesc.description.text = "Next: " + nextLevel + "'s - " + master.GetCreditRequirement(nextLevel) + " credits";
        // Old listeners are removed before the new one is added, so the attend button acts on this
        // major only.
        curMajorDesc.majorButton.onClick.RemoveAllListeners();
        curMajorDesc.majorButton.onClick.AddListener(delegate {
            master.AttendClass(majorName);
        });
    }

    public void UpdateSpecificMajor(int index) {
        // Refreshes the list entry at index and also writes this major's values into the shared
        // curMajorDesc panel. An empty next level from master.GetNextMajorLevel means no level is
        // left, which is shown as "Completed!".
        Major curMajor = master.majors[index];
        MajorEntry majorEntry = majorEntries[index];
        majorEntry.majorName.text = curMajor.majorName + "<size=36> ($" + master.GetCostOfClass(curMajor.majorName).MakeString() + "/class)</size>";
        majorEntry.credits.text = curMajor.credits + " credits - " + master.GetMajorLevel(curMajor.majorName);
        curMajorDesc.majorName.text = curMajor.majorName + "<size=36> ($" + master.GetCostOfClass(curMajor.majorName).MakeString() + "/class)</size>";
        curMajorDesc.credits.text = curMajor.credits + " credits - " + master.GetMajorLevel(curMajor.majorName);
        string nextLevel = master.GetNextMajorLevel(curMajor.majorName);
        if(nextLevel != string.Empty) {
            curMajorDesc.description.text = "Next: " + nextLevel + "'s - " + master.GetCreditRequirement(nextLevel) + " credits";
        }
        else {
            curMajorDesc.description.text = "Completed!";
        }
    }

    /// <summary>
    /// Starts the class attend progress bar
    /// </summary>
    public void AttendClass() {
        BlockInput();
        // Same timing as Work: the interval is 0.02 seconds reduced by workTimeReducer percent,
        // and about 50 ticks of 0.02 fill complete the circle.
        InvokeRepeating("ProgressClass", 0.02f * (1f - (master.workTimeReducer / 100f)), 0.02f * (1f - (master.workTimeReducer / 100f)));
    }
    /// <summary>
    /// Progresses the circle fill for class attendance and completes class when full
    /// </summary>
    private void ProgressClass() {
        if(classProgress.fillAmount < 1) {
            classProgress.fillAmount += 0.02f;
        }
        else {
            classProgress.fillAmount = 0;
            master.CompleteClass();
            UnblockInput();
            CancelInvoke("ProgressClass");
        }
    }
    #endregion

    #region Bank
    public string GetBankInputAmount() {
        // Returns the raw text of the input field; no parsing happens here.
        return bankInput.text;
    }
    public void UpdateBank() {
        bankBalance.text = "Balance: $" + master.bankBalance.MakeString();
        // Also empties the input field, whereas UpdateBankNoClear below refreshes only the balance
        // and keeps what was typed.
        bankInput.text = string.Empty;
    }

    public void UpdateBankNoClear() {
        bankBalance.text = "Balance: $" + master.bankBalance.MakeString();
    }
    #endregion

    #region Furniture
    /// <summary>
    /// Populates the list of available furniture for purchase in the furniture panel
    /// </summary>
    private void PopulateFurniture() {
        // SplitFurniture's group 0 is basic furniture and group 1 is luxury; each group gets its
        // own content sized at 250 per entry. Entries are created in master.furniture order but
        // positioned by each piece's place within its group.
        List<List<Furniture>> splitFurniture = ListSorters.SplitFurniture(master.furniture);
        List<Furniture> luxuryFurniture = splitFurniture[1];
        List<Furniture> basicFurniture = splitFurniture[0];
        furnitureContent.sizeDelta = new Vector2(furnitureContent.sizeDelta.x, 250f * basicFurniture.Count);
        luxuryContent.sizeDelta = new Vector2(luxuryContent.sizeDelta.x, 250f * luxuryFurniture.Count);
        int index = 0;
        for(int i = 0; i < master.furniture.Count; i++) {
            // isLuxury decides the content, the entry list, and whether an owned piece sets
            // master's gem flag.
            bool isLuxury = master.furniture[i].data.isLuxury;
            GameObject entryInstance = null;
            if(isLuxury) {
                entryInstance = Instantiate(furnitureEntryPrefab, luxuryContent);
                entryInstance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -125f - 250f * luxuryFurniture.IndexOf(master.furniture[i]));
            }
            else {
                entryInstance = Instantiate(furnitureEntryPrefab, furnitureContent);
                entryInstance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -125f - 250f * basicFurniture.IndexOf(master.furniture[i]));
            }
            FurnitureEntry furnitureEntry = entryInstance.GetComponent<FurnitureEntry>();
            furnitureEntry.furnitureName.text = master.furniture[i].furnitureName;
            furnitureEntry.level.text = (master.furniture[i].level > -1 ? ("Level " + (master.furniture[i].level+1).ToString()) : "Not owned.");
            furnitureEntry.upgradeCost.text = (master.furniture[i].level > -1 ? ("Upgrade\n$" + master.GetFurnitureUpgradeCost(master.furniture[i].furnitureName).MakeString()) : ("Purchase\n$" + master.GetFurnitureUpgradeCost(master.furniture[i].furnitureName).MakeString()));
            furnitureEntry.furnitureImage.sprite = master.furniture[i].data.icon;
            // index is the entry's position in luxuryEntries or furnitureEntries before the entry
            // is added; for example, the third luxury piece gets 2. It is saved in data.entryIndex
            // so UpdateSpecificFurniture can find the entry.
            if (isLuxury) {
                index = luxuryEntries.Count;
            }
            else {
                index = furnitureEntries.Count;
            }
            Furniture curFurniture = master.furniture[i];
            curFurniture.data.entryIndex = index;
            // A level of -1 means not owned, and only owned pieces are placed in the house.
            if(curFurniture.level > -1) {
                // presentInScene stops the same piece from being placed twice, and a newly placed
                // piece goes at its saved xPosition.
                if(!curFurniture.data.presentInScene) {
                    GameObject fInstance = Instantiate(furniturePrefab, houseModule);
                    if(curFurniture.furnitureName == "Bookshelf") {
                        fInstance.GetComponent<Button>().onClick.AddListener(delegate {
                            // The bookshelf opens menuObjects[16], so that menu must stay at that
                            // index.
                            OpenMenu(menuObjects[16]);
                        });
                    }
                    if(curFurniture.data.isEquipment == true) {
                        fInstance.GetComponent<Button>().onClick.AddListener(delegate {
                            master.Exercise(curFurniture.furnitureName);
                        });
                    }
                    RectTransform rect = fInstance.GetComponent<RectTransform>();
                    rect.anchoredPosition = new Vector2(curFurniture.xPosition, rect.anchoredPosition.y);
                    curFurniture.data.graphic = fInstance.GetComponent<Image>();
                    curFurniture.data.presentInScene = true;
                    // Every placed piece moves furnitureSize on by its spaceRequirement, so pieces
                    // bought later are placed after these.
                    furnitureSize += curFurniture.data.spaceRequirement;
                }
                // graphics holds one sprite per level, and levels beyond the last sprite keep the
                // last one; with 3 sprites, level 5 shows graphics[2].
                if(curFurniture.level <= curFurniture.data.graphics.Count - 1) {
                    curFurniture.data.graphic.sprite = curFurniture.data.graphics[curFurniture.level];
                }
                else {
                    curFurniture.data.graphic.sprite = curFurniture.data.graphics[curFurniture.data.graphics.Count - 1];
                }
                if(isLuxury) {
                    master.SetGemFlag(curFurniture.furnitureName);
                }
            }
            // The possibly modified value is written back into master.furniture at the same
            // position.
            master.furniture[i] = curFurniture;
            string fName = master.furniture[i].furnitureName;
            furnitureEntry.upgradeButton.onClick.AddListener(delegate {
                master.UpgradeFurniture(fName);
            });
            if(isLuxury) {
                luxuryEntries.Add(furnitureEntry);
            }
            else {
                furnitureEntries.Add(furnitureEntry);
            }
        }
    }

    public void UpdateSpecificFurniture(int index) {
        // Finds the entry through the stored entryIndex and shows the level as level + 1 together
        // with the upgrade cost. An owned piece not yet in the scene is placed at furnitureSize,
        // its x is recorded in xPosition, and furnitureSize grows by its spaceRequirement. For
        // example, with furnitureSize at 1322 and a piece needing 300, the piece goes at 1322 and
        // the next spot moves to 1622.
        Furniture furniture = master.furniture[index];
        bool isLux = furniture.data.isLuxury;
        FurnitureEntry fEntry = (isLux ? luxuryEntries[furniture.data.entryIndex] : furnitureEntries[furniture.data.entryIndex]);
        fEntry.level.text = "Level " + (furniture.level+1).ToString();
        fEntry.upgradeCost.text = "Upgrade\n$" + master.GetFurnitureUpgradeCost(furniture.furnitureName).MakeString();
        if(furniture.level > -1 && !furniture.data.presentInScene) {
            GameObject fInstance = Instantiate(furniturePrefab, houseModule);
            if(furniture.furnitureName == "Bookshelf") {
                fInstance.GetComponent<Button>().onClick.AddListener(delegate {
                    OpenMenu(menuObjects[16]);
                });
            }
            if(furniture.data.isEquipment == true) {
                fInstance.GetComponent<Button>().onClick.AddListener(delegate {
                    master.Exercise(furniture.furnitureName);
                });
            }
            RectTransform rect = fInstance.GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(furnitureSize, rect.anchoredPosition.y);
            furniture.data.graphic = fInstance.GetComponent<Image>();
            furniture.data.presentInScene = true;
            furniture.xPosition = rect.anchoredPosition.x;
            // Written back so that master keeps the new xPosition and scene state.
            master.furniture[index] = furniture;
            furnitureSize += furniture.data.spaceRequirement;
        }
        // The sprite changes only while the level has its own sprite; higher levels keep the
        // sprite already shown.
        if(furniture.level <= furniture.data.graphics.Count - 1 && furniture.level > -1) {
            furniture.data.graphic.sprite = furniture.data.graphics[furniture.level];
        }
    }

    public void UpdateExpandCost() {
        expandCostText.text = "Cost: $" + master.GetHouseUpgradeCost().MakeString();
    }
    /// <summary>
    /// Updates the house graphic's size
    /// </summary>
    public void UpdateHouseRect() {
        // The left edge stays at -50 and the right edge grows by 500 per house level, so level 0
        // gives 50 and level 2 gives 1050.
        houseRect.offsetMin = new Vector2(-50f, houseRect.offsetMin.y);
        houseRect.offsetMax = new Vector2(50f + 500f * master.house.level, houseRect.offsetMax.y);
    }
    #endregion

    #region Cash Shop
    public void CashShopButton() {
        Message("Coming soon!", 1);
    }

    public void Fireworks() {
        fireworks.Play();
    }

    public float GetHouseSize() {
        // sizeDelta.x equals offsetMax.x minus offsetMin.x, so this returns 100 + 500 × level +
        // 1080; level 2 gives 2180.
        return houseRect.sizeDelta.x + 1080;
    }
    #endregion

    #region Options
    public void ToggleMusic() {
        // master.musicOn is set to the unmuted state, so it stays in step with the jukebox after
        // each toggle.
        juke.mute = !juke.mute;
        musicToggle.text = juke.mute ? ("Music: Off") : ("Music: On");
        master.musicOn = !juke.mute;
    }
    public void ToggleDD() {
        // Flips the setting on master and then labels the button from the new value.
        master.directDepost = !master.directDepost;
        DDToggle.text = master.directDepost ? ("Direct Deposit: On") : ("Direct Deposit: Off");
    }
    #endregion

    #region Employees
    /// <summary>
    /// Refreshes the applicants window by populating new ones. 
    /// </summary>
    /// <param name="currentApplicants"></param>
    public void RefreshApplicants(List<Employee> currentApplicants) {
        // Destroys all previous applicant entries and builds one per applicant. The fire button is
        // relabelled "Reject" and bound to RejectEmployee.
        for(int i = 0; i < hireEmpEntries.Count; i++) {
            Destroy(hireEmpEntries[i].gameObject);
        }
        hireEmpEntries.Clear();
        hireEmpContent.sizeDelta = new Vector2(hireEmpContent.sizeDelta.x, 250f * currentApplicants.Count);
        for(int i = 0; i < currentApplicants.Count; i++) {
            GameObject entryInstance = Instantiate(employeeEntryPrefab, hireEmpContent);
            entryInstance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -125f - 250f * i);
            EmployeeEntry empEntry = entryInstance.GetComponent<EmployeeEntry>();
            empEntry.employeeName.text = currentApplicants[i].employeeName;
            empEntry.employeeCost.text = "$" + currentApplicants[i].cost.MakeString();
            empEntry.employeeEffectiveness.text = "Effectiveness: " + currentApplicants[i].effectiveness.ToString("n2");
            empEntry.fire.GetComponentInChildren<Text>().text = "Reject";
            // Hire and reject pass the applicant's position at build time, so the list has to be
            // rebuilt whenever the applicants change for these indices to stay correct.
            int applicantIndex = i;
            empEntry.hire.onClick.AddListener(delegate {
                master.bus.HireEmployee(applicantIndex);
            });
            empEntry.fire.onClick.AddListener(delegate {
                master.bus.RejectEmployee(applicantIndex);
            });
            hireEmpEntries.Add(empEntry);
        }
    }

    /// <summary>
    /// Settings for when employees are refreshed
    /// </summary>
    /// <param name="currentEmployees"></param>
    public void RefreshEmployees(List<Employee> currentEmployees) {
        // The same rebuild for hired employees. The hire button is hidden, the cost text shows
        // severance, and the fire button passes the build-time index to master.bus.FireEmployee.
        for(int i = 0; i < manageEmpEntries.Count; i++) {
            Destroy(manageEmpEntries[i].gameObject);
        }
        manageEmpEntries.Clear();
        manageEmpContent.sizeDelta = new Vector2(manageEmpContent.sizeDelta.x, 250f * currentEmployees.Count);
        for(int i = 0; i < currentEmployees.Count; i++) {
            GameObject entryInstance = Instantiate(employeeEntryPrefab, manageEmpContent);
            entryInstance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -125f - 250f * i);
            EmployeeEntry empEntry = entryInstance.GetComponent<EmployeeEntry>();
            empEntry.employeeName.text = currentEmployees[i].employeeName;
            empEntry.employeeCost.text = "Fire: $" + currentEmployees[i].severance.MakeString();
            empEntry.employeeEffectiveness.text = "Effectiveness: " + currentEmployees[i].effectiveness.ToString("n2");
            empEntry.hire.gameObject.SetActive(false);
            empEntry.fire.GetComponentInChildren<Text>().text = "Fire";
            int employeeIndex = i;
            empEntry.fire.onClick.AddListener(delegate {
                master.bus.FireEmployee(employeeIndex);
            });
            manageEmpEntries.Add(empEntry);
        }
    }

    public void ClickAdsButton() {
        // Prompt runs first to clear old listeners. This listener shows the ad through
        // master.ShowRewardAd and then hides the warning box itself.
        Prompt("Cash Boost!", "Would you like to watch a short 30 second ad for a 5 minute 50% boost to all earnings?", "Oh yeah!");
        warningButton.onClick.AddListener(delegate {
            master.ShowRewardAd();
            warningBox.SetActive(false);
        });
    }
    #endregion

    #region Tutorial
    public void SkipTutorial() {
        // Hides the panel and unblocks input, then restores the highlight that the last
        // ProgressTutorial step lit, at index tutorialProgress - 2. tutorialProgress itself is not
        // reset.
        tutorialPanel.SetActive(false);
        UnblockInput();
        // Restore rules: index 0 goes back to black, index 4 goes back to white but stays visible,
        // and any other index goes white and is hidden. For example, at tutorialProgress 6 the lit
        // highlight is index 4.
        if(tutorialProgress > 1 && tutorialProgress - 1 <= tutorialHighlights.Length) {
            if(tutorialProgress != 2) {
                tutorialHighlights[tutorialProgress - 2].color = Color.white;
                if(tutorialProgress != 6) {
                    tutorialHighlights[tutorialProgress - 2].gameObject.SetActive(false);
                }
            }
            else {
                tutorialHighlights[tutorialProgress - 2].color = Color.black;
            }
        }
    }

    public void ProgressTutorial() {
        if(!tutorialPanel.activeSelf) {
            tutorialPanel.SetActive(true);
        }
        BlockInput();
        // Step 0 lights nothing. From step 1 on, the highlight lit by the previous call, at index
        // tutorialProgress - 2, is restored, and index tutorialProgress - 1 turns yellow and
        // visible. For example, at tutorialProgress 3, index 1 is restored and index 2 is lit.
        if(tutorialProgress > 0) {
            // Same restore rules as in SkipTutorial: index 0 goes back to black, index 4 goes back
            // to white and stays visible, and other indices go white and are hidden.
            if(tutorialProgress > 1 && tutorialProgress - 1 <= tutorialHighlights.Length) {
                if(tutorialProgress != 2) {
                    tutorialHighlights[tutorialProgress - 2].color = Color.white;
                    if(tutorialProgress != 6) {
                        tutorialHighlights[tutorialProgress - 2].gameObject.SetActive(false);
                    }
                }
                else {
                    tutorialHighlights[tutorialProgress - 2].color = Color.black;
                }
            }
            // This bounds check means steps beyond the last highlight change only the text.
            if(tutorialProgress - 1 < tutorialHighlights.Length) {
                tutorialHighlights[tutorialProgress - 1].color = Color.yellow;
                tutorialHighlights[tutorialProgress - 1].gameObject.SetActive(true);
            }
        }
        // Each case sets the text for its step and advances the counter; step 15 also changes
        // progressText.
        switch(tutorialProgress) {
            case 0:
                tutorialText.text = "Welcome to Life Simulator 2! To progress the tutorial, tap the 'Next' button."; 
                tutorialProgress++;
                break;
            case 1:
                tutorialText.text = "These are your stats. If your health hits 0, you die. If your energy hits 0, you have to sleep. If your hunger hits 0, you start losing health.";
                tutorialProgress++;
                break;
            case 2:
                tutorialText.text = "This is the cash shop. You can buy things to help you out in life here.";
                tutorialProgress++;
                break;
            case 3:
                tutorialText.text = "This is the options button. The game autosaves every 30 seconds, but you can force a save here, as well as toggle sound and reset your data.";
                tutorialProgress++;
                break;
            case 4:
                tutorialText.text = "This is the stats panel. You can check your progress here, as well as give up everything you've earned so far for a multiplier.";
                tutorialProgress++;
                break;
            case 5:
                tutorialText.text = "This is your house. You can eat and sleep here, and buy furniture to get skill points and make your life easier.";
                tutorialProgress++;
                break;
            case 6:
                tutorialText.text = "This is your business. You don't start off with one, but you can open one for a fee.";
                tutorialProgress++;
                break;
            case 7:
                tutorialText.text = "This is the bank. You can store money here to earn interest.";
                tutorialProgress++;
                break;
            case 8:
                tutorialText.text = "This is the shop. You can buy items like food and books here.";
                tutorialProgress++;
                break;
            case 9:
                tutorialText.text = "This is the casino. You can gamble all your hard earned money away here.";
                tutorialProgress++;
                break;
            case 10:
                tutorialText.text = "This is your job. You can go here to work to make money.";
                tutorialProgress++;
                break;
            case 11:
                tutorialText.text = "This is the stock market. You can invest in stocks and make money here.";
                tutorialProgress++;
                break;
            case 12:
                tutorialText.text = "This is the school. You can go here to earna degree to get a better job.";
                tutorialProgress++;
                break;
            case 13:
                tutorialText.text = "This is the job search menu. You can go here to find a job.";
                tutorialProgress++;
                break;
            case 14:
                tutorialText.text = "This is the achievements and leaderboard menu. You can check your achievements and see how you stack up to others on the leaderboard.";
                tutorialProgress++;
                break;
            case 15:
                tutorialText.text = "That's just about everything. Have fun!";
                progressText.text = "Great!";
                tutorialProgress++;
                break;
            // Step 16 ends the tutorial by unblocking input and hiding the panel without
            // advancing, so tutorialProgress stays at 16.
            case 16:
                UnblockInput();
                tutorialPanel.SetActive(false);
                break;
        }
    }
    #endregion
}
