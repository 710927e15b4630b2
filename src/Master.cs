using System;
using System.Collections.Generic;
using System.Linq;
using SystemExtensions;
using LifeSim;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Master : MonoBehaviour
{
    // References for other scripts
    public UIHandler ui;
    public SaveManager save;
    public Business bus;
    public StockMarket stockMarket;
    public PlayGamesHandler playGames;
    public PlayerData playerData;

    // Variables intended for save data
    public List<Item> items = new List<Item>();
    /// <summary>
    /// Item type → item name → amount owned.
    /// </summary>
    public SerializableDictionary<string, SerializableDictionary<string, double>> inventory =
        new SerializableDictionary<string, SerializableDictionary<string, double>>();
    public SerializableDictionary<string, int> bookProgress = new SerializableDictionary<string, int>();
    public List<Job> jobs = new List<Job>();
    public Dictionary<string, List<Job>> degreeJobDictionary = new Dictionary<string, List<Job>>();
    public List<Major> majors = new List<Major>();
    public List<Furniture> furniture = new List<Furniture>();
    /// <summary>
    /// Name → index in the sorted list, valid only while that list keeps its order.
    /// </summary>
    public Dictionary<string, int> jobDictionary = new Dictionary<string, int>();
    public Dictionary<string, int> itemDictionary = new Dictionary<string, int>();
    public Dictionary<string, int> majorDictionary = new Dictionary<string, int>();
    public Dictionary<string, int> furnitureDictionary = new Dictionary<string, int>();
    public double cash;
    public double bankBalance;
    private DateTime loadStamp = DateTime.MinValue;
    private long sessionSeconds = 0; // Seconds since loading in.
    public long totalSeconds; // Total amount of seconds the save file has existed for.
    public double lifetimeCash;
    private double cashStorePurchasesTotal = 0;
    /// <summary>
    /// The fraction added to base pay: rate = base × (1 + multiplier).
    /// </summary>
    public double multiplier = 0;
    private double highestLifeTimeCash;
    public House house;
    /// <summary>
    /// 1, 10, or -1 for Max.
    /// </summary>
    private int foodMult = 1;
    private int storeMult = 1;
    public BusinessStruct business;
    public Stat hp;
    public Stat energy;
    public Stat hunger;
    public double vitality = 0;
    public double stamina = 0;
    public double resilience = 0;
    public double intelligence = 0;
    public double charisma = 0;
    public double totalExp = 0;
    public double crimeExp = 0;
    public string currentJob = string.Empty;
    private bool busy = false;
    /// <summary>
    /// Index into jobs, or -1 for none.
    /// </summary>
    public int nextJob = -1;
    public bool directDepost = false;
    public bool musicOn = true;
    public List<Job> degreeJobs = new List<Job>();
    public List<Job> criminalJobs = new List<Job>();

    private string currentAction = string.Empty;

    private int secondsSinceLastStockMove;
    /// <summary>
    /// Starts at 270 so the first leaderboard submission comes 30 s into a session rather than 300.
    /// </summary>
    private int secondsSinceLastScoreUpdate = 270;

    public bool hasHPGem = false;
    public bool hasStamGem = false;
    public bool hasResGem = false;
    public bool hasIntGem = false;
    public bool hasChaGem = false;

    public int workTimeReducer = 0;

    // IAP base cash amounts
    private const double tier1BaseCash = 25000;
    private const double tier2BaseCash = 60000;
    private const double tier3BaseCash = 150000;
    private const double tier4BaseCash = 400000;

    /// <summary>
    /// All of the following are for play services checks. Most of these bools
    /// should never go back to false after being set to true, since the game
    /// does not allow going back to a lower degree level.
    /// </summary>
    private bool hasJob = false;
    private bool thousandaire = false;
    private bool fiveFigures = false;
    private bool sixFigures = false;
    private bool millionaire = false;
    private bool billionaire = false;
    private bool trillionaire = false;
    private bool quadrillionaire = false;
    private bool quintillionaire = false;
    private bool decillionaire = false;
    private bool associates = false;
    private bool bachelors = false;
    private bool masters = false;
    private bool doctorate = false;
    private bool hasBusiness = false;

    public bool boosting = false;
    private int currentBoostTime = 0;

    private bool dataCorrupt = false;

    void Start()
    {
        // The prompt goes up before loading. If a step below throws, the rest of Start is skipped
        // and this prompt stays up, with its button offering a backup load.
        ui.Prompt("Data Error", "There appears to have been a problem loading your data. Please press the button to attempt a backup load.", "Force Load");
        ui.warningButton.onClick.RemoveAllListeners();
        ui.warningButton.onClick.AddListener(() => { RestartWithBackup(); });
        
        Initialize();
        Load(false);
        LateInitialize();
        ui.Initialize();
        bus.Initialize();
        stockMarket.InitialDraw();
        if (!dataCorrupt)
        {
            InvokeRepeating("ThirtySecondClock", 30.0f, 30.0f);
            // Load may have opened its own welcome prompt with a different button text; only the
            // load-error prompt is closed.
            if (ui.warningButtonText.text == "Force Load")
            {
                ui.CloseWarning();
            }
        }
    }

    /// <summary>
    /// Reloads from the backup save and reruns the setup that depends on loaded data. Initialize is
    /// not rerun, since the lists stay sorted and their index dictionaries still hold.
    /// </summary>
    private void RestartWithBackup()
    {
        ui.CloseWarning();
        ui.UnloadInitialize();
        Load(true);
        // LateInitialize fills this with Add, which throws on a key already present, so it is
        // emptied first.
        degreeJobDictionary.Clear();
        LateInitialize();
        ui.Initialize();
        bus.Initialize();
        stockMarket.InitialDraw();
        // Cancelled first so the clock is not scheduled twice when Start got as far as starting
        // it.
        CancelInvoke("ThirtySecondClock");
        InvokeRepeating("ThirtySecondClock", 30.0f, 30.0f);
    }

    void Initialize()
    {
        // Sort jobs in order of required exp and then job level requirement
        jobs.Sort((Job j1, Job j2) =>
        {
            int expReqCompare = j1.data.expReq.CompareTo(j2.data.expReq);
            int levelReqCompare = GetCreditRequirement(j1.data.schoolReq.degreeLevel)
            .CompareTo(GetCreditRequirement(j2.data.schoolReq.degreeLevel));
            // The credit requirement of the degree level is the primary key; the exp requirement
            // only orders jobs within one level. A "Crime" level (1000) sorts after every degree
            // level.
            if (levelReqCompare != 0)
            {
                return levelReqCompare;
            }
            return expReqCompare;
        });
        // Sort items in order of price
        items.Sort((Item i1, Item i2) =>
        {
            return i1.data.price.CompareTo(i2.data.price);
        });
        // Sort majors in alphabetical order
        majors.Sort((Major m1, Major m2) =>
        {
            return m1.majorName.CompareTo(m2.majorName);
        });
        // Create the dictionaries
        jobDictionary = ListSorters.GetJobDictionary(jobs);
        itemDictionary = ListSorters.GetItemDictionary(items);
        majorDictionary = ListSorters.GetMajorDictionary(majors);
        furnitureDictionary = ListSorters.GetFurnitureDictionary(furniture);
    }

    void LateInitialize()
    {
        // Create dictionary of majors to their respective jobs
        List<List<Job>> jobLists = ListSorters.DegreeJobs(jobs);
        degreeJobs = jobLists[0];
        for (int i = 0; i < majors.Count; i++)
        {
            degreeJobDictionary.Add(majors[i].majorName, ListSorters.SubjectJobs(degreeJobs, majors[i].majorName));
        }
        criminalJobs = jobLists[1];
        // Set the current hourlyRates of the jobs based on potential multipliers
        for (int i = 0; i < jobs.Count; i++)
        {
            Job o = jobs[i];
            // Raises the rate only up to base × (1 + multiplier); a rate already grown above that
            // through work is kept. Base 10 with multiplier 2 gives a floor of 30. This runs after
            // Load, so the saved multiplier applies.
            if (o.hourlyRate < o.data.baseRate + o.data.baseRate * multiplier)
            {
                o.hourlyRate = o.data.baseRate + o.data.baseRate * multiplier;
                jobs[i] = o;
            }
        }
    }

    public void Test()
    {
        Save();
    }

    void ThirtySecondClock()
    {
        AddProgressToGems();
        AddInterest();
        if (!ui.cheaterPanel.activeSelf)
        {
            Save();
        }
    }

    /// <summary>
    /// Adds a total (level + 1) progress to all of the unlocked gems.
    /// </summary>
    void AddProgressToGems()
    {
        bool gemComplete = false;
        if (hasHPGem)
        {
            Furniture g = GetFurniture("Vitality Gem");
            g.currentProgress += g.level + 1;
            // The threshold is the stat itself (exercise uses stat + 2), so a stat at 0 rises on
            // the first tick. A level 2 gem at vitality 9 gains 3 per 30 s tick and needs 3 ticks.
            if (g.currentProgress >= vitality)
            {
                hp.maxValue += 1;
                vitality += 1;
                ui.Message("You gained 1 vitality!");
                ui.UpdateHP();
                g.currentProgress = 0;
                gemComplete = true;
            }
            // Stored back at its index so the progress is kept.
            furniture[GetFurnitureIndex(g.furnitureName)] = g;
        }
        if (hasStamGem)
        {
            Furniture g = GetFurniture("Stamina Gem");
            g.currentProgress += g.level + 1;
            if (g.currentProgress >= stamina)
            {
                energy.maxValue += 1;
                stamina += 1;
                ui.Message("You gained 1 stamina!");
                ui.UpdateEnergy();
                g.currentProgress = 0;
                gemComplete = true;
            }
            furniture[GetFurnitureIndex(g.furnitureName)] = g;
        }
        if (hasResGem)
        {
            Furniture g = GetFurniture("Resilience Gem");
            g.currentProgress += g.level + 1;
            if (g.currentProgress >= resilience)
            {
                hunger.maxValue += 1;
                resilience += 1;
                ui.Message("You gained 1 resilience!");
                ui.UpdateHunger();
                g.currentProgress = 0;
                gemComplete = true;
            }
            furniture[GetFurnitureIndex(g.furnitureName)] = g;
        }
        if (hasIntGem)
        {
            Furniture g = GetFurniture("Int. Gem");
            g.currentProgress += g.level + 1;
            if (g.currentProgress >= intelligence)
            {
                intelligence += 1;
                ui.Message("You gained 1 intelligence!");
                g.currentProgress = 0;
                gemComplete = true;
            }
            furniture[GetFurnitureIndex(g.furnitureName)] = g;
        }
        if (hasChaGem)
        {
            Furniture g = GetFurniture("Charisma Gem");
            g.currentProgress += g.level + 1;
            if (g.currentProgress >= charisma)
            {
                charisma += 1;
                ui.Message("You gained 1 charisma!");
                g.currentProgress = 0;
                gemComplete = true;
            }
            furniture[GetFurnitureIndex(g.furnitureName)] = g;
        }
        if (gemComplete)
        {
            ui.UpdateSkills();
        }
    }

    /// <summary>
    /// Add an amount of money to the user's on hand cash.
    /// </summary>
    /// <param name="amt">Amount.</param>
    public void AddCash(double amt)
    {
        // Rounded to cents before any use. Only income is added to lifetime cash and its peak.
        amt = Math.Round(amt, 2);
        if (amt > 0)
        {
            lifetimeCash += amt;
            if (lifetimeCash > highestLifeTimeCash)
            {
                highestLifeTimeCash = lifetimeCash;
            }
        }
        // Spending always comes out of on-hand cash; only income is redirected to the bank under
        // direct deposit.
        if (!directDepost || amt < 0)
        {
            cash += amt;
            ui.UpdateCashText();
        }
        else
        {
            AddBankLoad(amt);
        }
        if (ui.cashShopOpen)
        {
            ui.UpdateIAPCashTexts();
        }
        if (ui.statsPanelOpen)
        {
            ui.UpdateMultiplierText();
        }
        // Only the first unearned tier is tested per call, so one large gain unlocks one
        // achievement per call. Going from 0 to 2,000,000 takes four calls to reach millionaire.
        if (playGames.authenticated)
        {
            if (!thousandaire)
            {
                if (lifetimeCash >= 1000)
                {
                    thousandaire = true;
                    playGames.UnlockAchievement("ACHIEVEMENT_ID_THOUSANDAIRE");
                }
            }
            else if (!fiveFigures)
            {
                if (lifetimeCash >= 10000)
                {
                    fiveFigures = true;
                    playGames.UnlockAchievement("ACHIEVEMENT_ID_FIVE_FIGURES");
                }
            }
            else if (!sixFigures)
            {
                if (lifetimeCash >= 100000)
                {
                    sixFigures = true;
                    playGames.UnlockAchievement("ACHIEVEMENT_ID_SIX_FIGURES");
                }
            }
            else if (!millionaire)
            {
                if (lifetimeCash >= 1000000)
                {
                    millionaire = true;
                    playGames.UnlockAchievement("ACHIEVEMENT_ID_MILLIONAIRE");
                }
            }
            else if (!billionaire)
            {
                if (lifetimeCash >= 1000000000)
                {
                    billionaire = true;
                    playGames.UnlockAchievement("ACHIEVEMENT_ID_BILLIONAIRE");
                }
            }
            else if (!trillionaire)
            {
                if (lifetimeCash >= 1000000000000)
                {
                    trillionaire = true;
                    playGames.UnlockAchievement("ACHIEVEMENT_ID_TRILLIONAIRE");
                }
            }
            else if (!quadrillionaire)
            {
                if (lifetimeCash >= 1000000000000000)
                {
                    quadrillionaire = true;
                    playGames.UnlockAchievement("ACHIEVEMENT_ID_QUADRILLIONAIRE");
                }
            }
            else if (!quintillionaire)
            {
                if (lifetimeCash >= 1000000000000000000)
                {
                    quintillionaire = true;
                    playGames.UnlockAchievement("ACHIEVEMENT_ID_QUINTILLIONAIRE");
                }
            }
            else if (!decillionaire)
            {
                // 1e33 is one decillion on the short scale.
                if (lifetimeCash >= 1e33)
                {
                    decillionaire = true;
                    playGames.UnlockAchievement("ACHIEVEMENT_ID_DECILLIONAIRE");
                }
            }
        }
    }

    /// <summary>
    /// Adds a flat amount of cash to the player's on hand cash. Used for IAP.
    /// </summary>
    /// <param name="amt">Amt.</param>
    public void AddCashFromPurchase(double amt)
    {
        amt = Math.Round(amt, 2);
        // Tracked separately so GetCurrentPurchaseCashAmount can leave bought cash out of its
        // scaling.
        cashStorePurchasesTotal += amt;
        lifetimeCash += amt;
        // Always lands in on-hand cash, ignoring direct deposit, and unlocks no achievement.
        cash += amt;
        ui.UpdateCashText();
        // Saved at once so a paid purchase is stored without waiting for the 30 s clock.
        Save();
    }

    /// <summary>
    /// Adds the cash from the sale of a stock. Also adds the cash amount to the life time cash
    /// if the sold price is greater than the bought price.
    /// </summary>
    /// <param name="amt">Amt.</param>
    /// <param name="boughtAmt">Bought amt.</param>
    public void AddCashFromStockSale(double amt, double boughtAmt)
    {
        amt = Math.Round(amt, 2);
        boughtAmt = Math.Round(boughtAmt, 2);
        if (!directDepost || amt < 0)
        {
            cash += amt;
            ui.UpdateCashText();
        }
        else
        {
            AddBankLoad(amt);
        }
        // Only profit counts toward lifetime cash: selling for 150 what was bought for 100 adds
        // 50, and a sale at a loss adds nothing.
        amt -= boughtAmt;
        if (amt > 0)
        {
            lifetimeCash += amt;
        }
        if (ui.cashShopOpen)
        {
            ui.UpdateIAPCashTexts();
        }
    }

    public void AddSecond()
    {
        sessionSeconds++;
        totalSeconds++;
        ui.UpdatePlayTimeText();
        secondsSinceLastStockMove++;
        secondsSinceLastScoreUpdate++;
        // Stocks move every 10 calls.
        if (secondsSinceLastStockMove >= 10) 
        {
            stockMarket.MoveAllStocks();
            secondsSinceLastStockMove = 0;
        }
        if (secondsSinceLastScoreUpdate >= 300)
        {
            // highestLifeTimeCash survives a life reset while lifetimeCash drops to 0. After a
            // reset, no score is sent until this life catches up with the best one.
            if (playGames.authenticated && lifetimeCash >= highestLifeTimeCash)
            {
                playGames.AddScoreToLeaderboard("LEADERBOARD_ID_LIFE_SCORE", CalculateLifeScore());
            }
            secondsSinceLastScoreUpdate = 0;
        }
        if (boosting)
        {
            currentBoostTime++;
            // A boost lasts 300 calls; jobs and business are refreshed as it ends.
            if (currentBoostTime >= 300)
            {
                boosting = false;
                currentBoostTime = 0;
                ui.adsButton.interactable = true;
                if (currentJob != string.Empty)
                {
                    Job job = GetJob(currentJob);
                    if (job.data.schoolReq.majorName != string.Empty)
                    {
                        if (job.data.schoolReq.majorName != "CriminalJob")
                        {
                            ui.UpdateSpecificDegreeJob(currentJob);
                        }
                        else
                        {
                            ui.UpdateSpecificCriminalJob(currentJob);
                        }
                    }
                    else
                    {
                        ui.UpdateSpecificJob(GetJobIndex(currentJob));
                    }
                }
                bus.RefreshBusinessInfo();
                ui.Message("Cash boost has ended!");
            }
        }
    }

    /// <summary>
    /// Used to unlock the business achievement.
    /// </summary>
    public void OpenBusiness()
    {
        if (!hasBusiness)
        {
            hasBusiness = true;
            playGames.UnlockAchievement("ACHIEVEMENT_ID_BUSINESS");
        }
    }

    /// <summary>
    /// Gets the job at a specified job name.
    /// </summary>
    /// <returns>The job.</returns>
    /// <param name="jobName">Job name.</param>
    public Job GetJob(string jobName)
    {
        return jobs[jobDictionary[jobName]];
    }

    /// <summary>
    /// Gets the index of a specified job name.
    /// </summary>
    /// <returns>The index of the job.</returns>
    /// <param name="jobName">Job name.</param>
    public int GetJobIndex(string jobName)
    {
        return jobDictionary[jobName];
    }

    /// <summary>
    /// Attempts to apply for a job. Will check for the corrrect requirements
    /// and give the user the warning messages if any requirements are missing.
    /// </summary>
    /// <param name="jobName">Job name.</param>
    public void ApplyForJob(string jobName)
    {
        if (jobName != currentJob)
        {
            string requirementsMessage = CheckRequirements(jobs[jobDictionary[jobName]]);
            if (requirementsMessage == string.Empty)
            {
                if (!hasJob)
                {
                    hasJob = true;
                    playGames.UnlockAchievement("ACHIEVEMENT_ID_FIRST_JOB");
                }
                if (GetJob(jobName).data.schoolReq.majorName == string.Empty)
                {
                    ui.GetJob(jobDictionary[jobName]);
                }
                else
                {
                    if (GetJob(jobName).data.schoolReq.majorName != "CriminalJob")
                    {
                        ui.GetDegreeJob(jobName);
                    }
                    else
                    {
                        ui.GetCriminalJob(jobName);
                    }
                }
                currentJob = jobName;
                nextJob = GetNextJob();
                ui.Message("You get the job!");
            }
            else
            {
                ui.Message(requirementsMessage, requirementsMessage.CountLines());
            }
        }
        else
        {
            ui.Message("You already have that\njob!", 2);
        }
    }

    /// <summary>
    /// Runs a check to see if the user is tired before either starting
    /// the progress bar in the main panel containing the current job,
    /// or giving the user the message that they're too tired.
    /// </summary>
    public void Work()
    {
        if (currentJob != string.Empty)
        {
            Job job = jobs[jobDictionary[currentJob]];
            if (energy.currentValue >= job.energyRate)
            {
                ui.Work();
            }
            else
            {
                ui.Message("Too tired!");
            }
        }
        else
        {
            ui.Message("You don't have a job!");
        }
    }

    /// <summary>
    /// Completes the progression of the current job. Adds exp and pay before finally
    /// feeding information to ui to update each time the job's progress bar is completed.
    /// </summary>
    public void CompleteWork()
    {
        Job job = jobs[jobDictionary[currentJob]];
        if (job.data.schoolReq.majorName != "CriminalJob")
        {
            job.experience += 1;
            totalExp += 1;
        }
        else
        {
            job.experience += 1;
            crimeExp += 1;
        }

        // nextJob is -1 whenever currentJob is empty, so the lookup of currentJob is only reached
        // while a job is held. The alert fires only for a strictly higher exp requirement whose
        // every requirement is already met.
        if (nextJob != -1 && CheckRequirements(jobs[nextJob]).Length == 0 && jobs[jobDictionary[currentJob]].data.expReq < jobs[nextJob].data.expReq)
        {
            ui.JobAlert();
        }

        double hourlyRate = job.hourlyRate;
        // Criminal jobs yield 70% - 130% of estimated average on freelance jobs
        if (job.data.schoolReq.majorName == "CriminalJob")
        {
            // The spread is 60% of the rate, so pay is uniform between 70% and 130%; a rate of 100
            // pays 70 to 130.
            double randRange = (job.hourlyRate + job.hourlyRate * 0.3) - (job.hourlyRate - job.hourlyRate * 0.3);
            hourlyRate = (job.hourlyRate - job.hourlyRate * 0.3) + UnityEngine.Random.value * randRange;
        }

        if (boosting)
        {
            // A boost pays 150% of the rate.
            AddCash(hourlyRate + hourlyRate * 0.5);
        }
        else
        {
            AddCash(hourlyRate);
        }
        /// Since each tick will be 1 minute, the rate increase will work as if the employee were
        /// getting paid by the hour and working one hour per tick. Reaching about a $5,000 - $10,000
        /// per hr salary is around a thousand hours (~2 months), compared to most jobs that will take
        /// thousands of hours to reach within the $100 - $1,000 per hr range.
        job.hourlyRate += Math.Round((job.data.baseRate + job.data.baseRate * multiplier) / (100 + Math.Pow(job.experience, 1.5)), 2);
        // With base 10, multiplier 0 and experience 100, the raise above is 10 / (100 + 1000) ≈
        // 0.009, rounded to 0.01. Once a raise falls under half a cent it rounds to 0 and the rate
        // stops growing.
        jobs[jobDictionary[currentJob]] = job;

        AddEnergy(-job.energyRate);
        AddHunger(-job.energyRate * 5);

        if (job.data.schoolReq.majorName == string.Empty)
        {
            ui.UpdateSpecificJob(jobDictionary[job.label]);
        }
        else
        {
            if (job.data.schoolReq.majorName != "CriminalJob")
            {
                ui.UpdateSpecificDegreeJob(job.label);
            }
            else
            {
                // Runs before the listing refresh so an arrest reset is shown. The job with its
                // raise is already stored above, so an arrest overwrites it.
                CrimeConsequenceCheck(job);
                ui.UpdateSpecificCriminalJob(job.label);
            }
        }
    }

    /// <summary>
    /// Checks to see if a negative consequence was applied to the player's job
    /// based on the difficulty of the job.
    /// </summary>
    /// <param name="job">Job.</param>
    private void CrimeConsequenceCheck(Job job)
    {
        // Checks 0 - 1000 against the difficulty of the job
        if (UnityEngine.Random.value * 1000 <= job.data.schoolReq.credits)
        {
            /// If applied, a consequence is chosen based on a percentage:
            /// 25% = Moderately harmful 50% health loss
            /// 25% = Lethally harmful 90% health loss
            /// 50% = Arrested
            /// Arrested resets all job progress and job earnings to base.
            float roll = UnityEngine.Random.value;
            // A consequence happens with chance credits / 1000 per completed shift, so 50 credits
            // give 5%.
            if (roll < 0.25f)
            {
                // Both wounds scale with max HP. A stab kills at or under half of max HP, and a
                // shot at or under 90%.
                AddHealth(-(hp.maxValue * 0.5));
                ui.Message("You've been stabbed!");
            }
            else if (roll >= 0.25f && roll < 0.5f)
            {
                AddHealth(-(hp.maxValue * 0.9));
                ui.Message("You've been shot!");
            }
            else if (roll >= 0.5f && roll < 1.0f)
            {
                // Only this job's share of crime exp is removed.
                crimeExp -= job.experience;
                job.experience = 0;
                job.hourlyRate = job.data.baseRate + job.data.baseRate * multiplier;
                // The amount is negative, so it comes off on-hand cash even under direct deposit
                // and leaves lifetime cash alone. The bank balance is untouched.
                AddCash(-cash * 0.5);
                jobs[GetJobIndex(job.label)] = job;
                ui.Prompt("Arrested!", "You've been arrested! Lost half of your on hand cash and all of your current job experience!", "Fine...");
                ui.warningButton.onClick.AddListener(() => { ui.CloseWarning(); });
                Save();
            }
        }
    }

    /// <summary>
    /// Iterates through the job list until finding the next job
    /// with a higher experience requirement. Returns -1 if no job
    /// can be found.
    /// </summary>
    /// <returns>The next job.</returns>
    public int GetNextJob()
    {
        // Cannot simply do index + 1 because the jobs aren't sorted 
        // in order of requirements.
        int i = 0;
        if (jobDictionary.ContainsKey(currentJob))
        {
            i = jobDictionary[currentJob] + 1;
        }
        else
        {
            return -1;
        }
        if (i >= jobs.Count)
        {
            return -1;
        }
        // Skips jobs sharing the current exp requirement and returns the first later index whose
        // requirement differs. That requirement may be lower, since degree level sorts first.
        while (jobs[i].data.expReq == jobs[jobDictionary[currentJob]].data.expReq)
        {
            i++;
            if (i >= jobs.Count)
            {
                return -1;
            }
        }
        return i;
    }

    /// <summary>
    /// Iterates through the job list until finding the next job
    /// with a higher experience requirement. Returns -1 if no job
    /// can be found. Also skips the job after next.
    /// </summary>
    /// <returns>The next job.</returns>
    public int PushNextJob()
    {
        // Cannot simply do index + 1 because the jobs aren't sorted 
        // in order of requirements.
        // Iterates to the next job, but not the job the player currently
        // has applied to.
        int i = 0;
        if (jobDictionary.ContainsKey(currentJob))
        {
            // Starts two past the current index, so the job right after it is never returned.
            i = jobDictionary[currentJob] + 2;
        }
        else
        {
            return -1;
        }
        if (i >= jobs.Count)
        {
            return -1;
        }
        while (jobs[i].data.expReq == jobs[jobDictionary[currentJob]].data.expReq)
        {
            i++;
            if (i >= jobs.Count)
            {
                return -1;
            }
        }
        return i;
    }

    /// <summary>
    /// Checks to see if the user can apply to the given job based on their
    /// degree level, exp level, and skills.
    /// </summary>
    /// <returns>The requirements.</returns>
    /// <param name="job">The selected job.</param>
    private string CheckRequirements(Job job)
    {
        string requirementsMessage = string.Empty;

        string playerMajorLevel = string.Empty;
        if (majorDictionary.ContainsKey(job.data.schoolReq.majorName))
        {
            playerMajorLevel = GetMajorLevel(job.data.schoolReq.majorName);
        }
        // Degree is checked only when the job's major is in the catalogue. "Undergrad" compares as
        // 0 credits.
        if (playerMajorLevel != string.Empty && GetCreditRequirement(playerMajorLevel) < GetCreditRequirement(job.data.schoolReq.degreeLevel))
        {
            requirementsMessage += "Need " + job.data.schoolReq.degreeLevel + "'s in " + job.data.schoolReq.majorName + ".\n";
        }
        if (job.data.schoolReq.majorName != "CriminalJob")
        {
            if (job.data.expReq > totalExp)
            {
                requirementsMessage += "Need " + job.data.expReq.ToString() + " total exp.\n";
            }
        }
        else
        {
            if (job.data.expReq > crimeExp)
            {
                requirementsMessage += "Need " + job.data.expReq.ToString() + " total crime exp.\n";
            }
        }
        if (job.data.vitReq > vitality)
        {
            requirementsMessage += "Need " + job.data.vitReq.ToString() + " vitality.\n";
        }
        if (job.data.stamReq > stamina)
        {
            requirementsMessage += "Need " + job.data.stamReq.ToString() + " stamina.\n";
        }
        if (job.data.resReq > resilience)
        {
            requirementsMessage += "Need " + job.data.resReq.ToString() + " resilience.\n";
        }
        if (job.data.intReq > intelligence)
        {
            requirementsMessage += "Need " + job.data.intReq.ToString() + " intelligence.\n";
        }
        if (job.data.chaReq > charisma)
        {
            requirementsMessage += "Need " + job.data.chaReq.ToString() + " charisma.\n";
        }
        if (requirementsMessage.Length > 0)
        {
            // The trailing newline is dropped so CountLines sees one line per requirement.
            requirementsMessage = requirementsMessage.Substring(0, requirementsMessage.Length - 1);
        }
        return requirementsMessage;
    }

    /// <summary>
    /// Gets the amount of an item type currently owned by the user.
    /// </summary>
    /// <returns>The item of type owned.</returns>
    /// <param name="type">Item type.</param>
    private double GetAmountOfItemTypeOwned(string type)
    {
        if (inventory.ContainsKey(type))
        {
            double total = 0;
            string[] keyArray = inventory[type].Keys.ToArray();
            for (int i = 0; i < keyArray.Length; i++)
            {
                total += inventory[type][keyArray[i]];
            }
            return total;
        }
        return 0;
    }

    /// <summary>
    /// Gets the number of food slots available in the refrigerator.
    /// </summary>
    /// <returns>The fridge slots.</returns>
    private double GetFridgeSlots()
    {
        // Level -1 means not placed and gives 0 slots; a level 2 fridge holds 15 food.
        return (furniture[furnitureDictionary["Refrigerator"]].level + 1) * 5;
    }

    /// <summary>
    /// Gets the number of book slots available in the bookshelf.
    /// </summary>
    /// <returns>The book slots.</returns>
    private double GetBookSlots()
    {
        // A level 2 bookshelf holds 6 books.
        return (furniture[furnitureDictionary["Bookshelf"]].level + 1) * 2;
    }

    /// <summary>
    /// Gets the total house space taken by placing furniture.
    /// </summary>
    /// <returns>The house space taken.</returns>
    public float GetHouseSpaceTaken()
    {
        float spaceTaken = 0;
        for (int i = 0; i < furniture.Count; i++)
        {
            // A level above -1 counts as placed.
            if (furniture[i].level > -1)
            {
                spaceTaken += furniture[i].data.spaceRequirement;
            }
        }
        return spaceTaken;
    }

    /// <summary>
    /// Gets the amount of space required for a furniture object if it were placed. Returns
    /// zero if already placed.
    /// </summary>
    /// <returns>The furniture space required.</returns>
    /// <param name="furnitureName">Furniture name.</param>
    private float GetFurnitureSpaceRequired(string furnitureName)
    {
        Furniture furniture = GetFurniture(furnitureName);
        if (furniture.level > -1)
            return 0;
        return furniture.data.spaceRequirement;
    }

    /// <summary>
    /// Gets the item price multiplied by the store multiplier.
    /// </summary>
    /// <returns>The item price.</returns>
    /// <param name="i">Item.</param>
    public double GetItemPrice(Item i)
    {
        if (storeMult == -1)
        {
            // Max mode prices the whole affordable, storable amount, which may be 0.
            return i.data.price * GetMaxItemBuy(i);
        }
        return i.data.price * storeMult;
    }

    /// <summary>
    /// Calculates the maximum number of an item the user can purchase based on their cash.
    /// Takes into account space requirements for storage.
    /// </summary>
    /// <returns>The max item buy.</returns>
    /// <param name="i">Item.</param>
    private double GetMaxItemBuy(Item i)
    {
        string type = GetItemType(i.label);
        if (type == "Food")
        {
            double maxAmount = Math.Floor(cash / i.data.price);
            double maxBuyable = GetFridgeSlots();
            double foodOwnedAmount = GetAmountOfItemTypeOwned("Food");
            // Caps at free storage: 15 slots with 12 owned allows 3, however much cash there is.
            if (maxAmount + foodOwnedAmount > maxBuyable)
            {
                return maxBuyable - foodOwnedAmount;
            }
            return maxAmount;

        }
        else if (type == "Book")
        {
            double maxAmount = Math.Floor(cash / i.data.price);
            double maxBuyable = GetBookSlots();
            double booksOwnedAmount = GetAmountOfItemTypeOwned("Book");
            if (maxAmount + booksOwnedAmount > maxBuyable)
            {
                return maxBuyable - booksOwnedAmount;
            }
            return maxAmount;
        }
        // Other types have no storage cap here.
        return Math.Floor(cash / i.data.price);
    }

    /// <summary>
    /// Attempts to buy an item at the store multiplier amount. Checks requirements.
    /// Will give error messages on failed buying attempt.
    /// </summary>
    /// <param name="itemName">Item name.</param>
    public void BuyItem(string itemName)
    {
        string itemType = GetItemType(itemName);
        Item item = GetItem(itemName);
        double itemPrice = GetItemPrice(item);
        double amt = storeMult == -1 ? GetMaxItemBuy(item) : storeMult;
        double amountOwned = GetAmountOfItemTypeOwned(itemType);
        double maxAmountStoreable = 0;
        if (itemType == "Food")
        {
            maxAmountStoreable = GetFridgeSlots();
        }
        if (itemType == "Book")
        {
            maxAmountStoreable = GetBookSlots();
        }
        // Luxury items are bought one at a time, up to 100 of each name. The cash check is
        // deferred, since picking an owned car again costs nothing.
        if (itemType == "Luxury")
        {
            amountOwned = AmountOwned(itemName, itemType);
            maxAmountStoreable = 100;
            amt = 1;
            itemPrice = item.data.price;
        }

        if (cash >= itemPrice || itemType == "Luxury")
        {
            // 0 means there is no fridge or bookshelf for Food or Book. Any type other than Food,
            // Book or Luxury also ends here.
            if (maxAmountStoreable != 0)
            {
                // amt > 0 turns down Max mode when nothing can be afforded or stored.
                if (amountOwned + amt <= maxAmountStoreable && amt > 0)
                {
                    if (itemType != "Luxury")
                    {
                        AddCash(-itemPrice);
                        AddItem(itemName, amt);
                        ui.UpdateSpecificStoreListing(itemDictionary[itemName]);
                    }
                    else
                    {
                        if (amountOwned <= 0)
                        {
                            if (cash >= itemPrice)
                            {
                                AddCash(-itemPrice);
                                AddItem(itemName, amt);
                                ui.UpdateSpecificStoreListing(itemDictionary[itemName]);
                                if (item.label.Contains("Car"))
                                {
                                    workTimeReducer = (int)item.data.effectAmount;
                                }
                                ui.Message("Switched car to " + item.label + "!");
                            }
                            else
                            {
                                ui.Message("Not enough cash!");
                            }
                        }
                        else
                        {
                            // Owning a car already just switches to it for free.
                            if (item.label.Contains("Car"))
                            {
                                workTimeReducer = (int)item.data.effectAmount;
                                ui.Message("Switched car to " + item.label + "!");
                            }
                            else
                            {
                                ui.Message("You already have one of those!");
                            }
                        }
                    }
                }
                else
                {
                    ui.Message("Not enough space!");
                }
            }
            else
            {
                ui.Message("Lacking required furniture!");
            }
        }
        else
        {
            ui.Message("Not enough cash!");
        }
    }

    /// <summary>
    /// Adds an item to the user's owned inventory. Adds books to the list
    /// of books for completion progress keeping at the same time.
    /// </summary>
    /// <param name="itemName">Item name.</param>
    /// <param name="amt">Amount.</param>
    private void AddItem(string itemName, double amt)
    {
        string itemType = GetItemType(itemName);
        if (inventory.ContainsKey(itemType))
        {
            if (inventory[itemType].ContainsKey(itemName))
            {
                inventory[itemType][itemName] += amt;
                ui.UpdateSpecificInventoryItem(itemType, itemName);
            }
            else
            {
                inventory[itemType].Add(itemName, amt);
                // bookProgress holds a key for each owned book name, added with the first copy and
                // removed with the last.
                if (itemType == "Book")
                {
                    bookProgress.Add(itemName, 0);
                }
                ui.UpdateInventory(itemType);
            }
        }
        else
        {
            inventory.Add(itemType, new SerializableDictionary<string, double>());
            inventory[itemType].Add(itemName, amt);
            if (itemType == "Book")
            {
                bookProgress.Add(itemName, 0);
            }
            ui.UpdateInventory(itemType);
        }
    }

    /// <summary>
    /// Removes an item from the user's owned inventory. Removes books from the list
    /// of boo for completion progress keeping at the same time. Updates the item
    /// stat in the store to allow purchase of the item if previously locked out
    /// due to storage lack of space.
    /// </summary>
    /// <param name="itemName">Item name.</param>
    /// <param name="amt">Amount.</param>
    private void RemoveItem(string itemName, double amt)
    {
        string itemType = GetItemType(itemName);
        // The item must be owned; a missing key throws.
        inventory[itemType][itemName] -= amt;
        if (inventory[itemType][itemName] <= 0)
        {
            inventory[itemType].Remove(itemName);
            if (itemType == "Book")
            {
                bookProgress.Remove(itemName);
            }
            ui.UpdateInventory(itemType);
            // A type with no items left is removed, so inventory never keeps an empty type.
            if (inventory[itemType].Keys.Count == 0)
            {
                inventory.Remove(itemType);
                ui.UpdateInventory(itemType);
            }
        }
        else
        {
            ui.UpdateSpecificInventoryItem(itemType, itemName);
        }
        ui.UpdateSpecificStoreListing(itemDictionary[itemName]);
    }

    /// <summary>
    /// Cycles the store multiplier between 1x, 10x, and Max.
    /// </summary>
    /// <returns>The store multiplier.</returns>
    public string CycleStoreMult()
    {
        if (storeMult == 1)
        {
            storeMult = 10;
        }
        else if (storeMult == 10)
        {
            storeMult = -1;
        }
        else if (storeMult == -1)
        {
            storeMult = 1;
        }
        // -1 is the sentinel for Max.
        return storeMult == -1 ? "Max" : storeMult.ToString() + "x";
    }

    /// <summary>
    /// Resets the store multiplier to 1x.
    /// </summary>
    /// <returns>The store multiplier.</returns>
    public string ResetStoreMult()
    {
        storeMult = 1;
        return "1x";
    }

    /// <summary>
    /// Uses an item based on the parameters of the type of item.
    /// </summary>
    /// <param name="itemName">Item name.</param>
    /// <param name="itemType">Item type.</param>
    public void UseItem(string itemName, string itemType)
    {
        if (itemType == "Food")
        {
            Eat(itemName);
        }
        if (itemType == "Book")
        {
            Read(itemName);
        }
    }

    /// <summary>
    /// Gets the string name of item type based on the item name.
    /// </summary>
    /// <returns>The item type.</returns>
    /// <param name="itemName">Item name.</param>
    public string GetItemType(string itemName)
    {
        Item i = items[itemDictionary[itemName]];
        // The enum name is the string compared elsewhere: "Food", "Book" and "Luxury".
        return i.data.type.ToString();
    }

    /// <summary>
    /// This is used to create an array of unique item names for compatibility
    /// with the update inventory script in UIHandler.
    /// </summary>
    /// <returns>The all inventory items of type.</returns>
    /// <param name="type">Type.</param>
    public Item[] GetAllInventoryItemsOfType(string type)
    {
        if (!inventory.ContainsKey(type))
        {
            // Returns null rather than an empty array when nothing of the type is owned.
            return null;
        }
        if (inventory[type].Keys.Count == 0)
        {
            return null;
        }
        Item[] all = new Item[inventory[type].Keys.Count];
        string[] keyArray = inventory[type].Keys.ToArray();
        for (int i = 0; i < keyArray.Length; i++)
        {
            all[i] = items[itemDictionary[keyArray[i]]];
        }
        return all;
    }

    /// <summary>
    /// Gets the amount of an item owned in the user's inventory.
    /// </summary>
    /// <returns>The owned.</returns>
    /// <param name="itemName">Item name.</param>
    /// <param name="type">Type.</param>
    public double AmountOwned(string itemName, string type)
    {
        if (inventory.ContainsKey(type) && inventory[type].ContainsKey(itemName))
        {
            return inventory[type][itemName];
        }
        return 0;
    }

    /// <summary>
    /// Gets the item at a specific name.
    /// </summary>
    /// <returns>The item.</returns>
    /// <param name="itemName">Item name.</param>
    public Item GetItem(string itemName)
    {
        return items[itemDictionary[itemName]];
    }

    /// <summary>
    /// Gets the book progress.
    /// </summary>
    /// <returns>The book progress.</returns>
    /// <param name="bookName">Book name.</param>
    public int GetBookProgress(string bookName)
    {
        return bookProgress[bookName];
    }

    /// <summary>
    /// Starts the sleep loop if the user's energy isn't maxed.
    /// </summary>
    public void Sleep()
    {
        // busy is set only by Sleep and Eat; reading, exercise and classes never set it.
        if (!busy)
        {
            if (energy.currentValue < energy.maxValue)
            {
                busy = true;
                ui.StartProgress("Sleep");
            }
            else
            {
                ui.Message("You're wide awake!", 1);
            }
        }
    }

    /// <summary>
    /// Completes the sleep at the end of the progress bar. Increases energy and decreases
    /// hunger based on the quality of bed the user has.
    /// </summary>
    public void CompleteSleep()
    {
        // Gives bed level + 1 energy for twice that in hunger. A level 2 bed gives 3 energy for 6
        // hunger; level -1 gives nothing.
        int energyAmt = GetFurniture("Bed").level + 1;
        AddEnergy(energyAmt);
        AddHunger(-(energyAmt * 2));
        busy = false;
    }

    /// <summary>
    /// Starts the eating loop if the user is not maxed out on health or hunger and
    /// still has the food in their inventory.
    /// </summary>
    /// <param name="food">Food.</param>
    public void Eat(string food)
    {
        if (!busy)
        {
            bool eatCondition = false;
            bool healthCondition = false;
            if (hp.currentValue < hp.maxValue)
            {
                healthCondition = true;
                // currentAction holds the effect and the food name joined by '&' and is split in
                // CompleteEat, so item names must not contain '&'.
                currentAction = "EatHP&" + food;
            }
            else
            {
                currentAction = "EatHunger&" + food;
            }
            if (hunger.currentValue < hunger.maxValue || healthCondition)
            {
                eatCondition = true;
            }
            if (eatCondition)
            {
                busy = true;
                ui.StartProgress("Eat");
            }
            else
            {
                ui.Message("You don't need that.");
                currentAction = string.Empty;
            }
        }
    }

    /// <summary>
    /// Completes the eating at the end of the progress bar. Uses up the amount
    /// of food indicated by FoodMult. Healing food will heal based on the amount
    /// of food eaten.
    /// </summary>
    public void CompleteEat()
    {
        Item item = items[itemDictionary[currentAction.Split('&')[1]]];
        string effect = currentAction.Split('&')[0];
        double maxFood = GetMaxFood(item.label);
        if (maxFood == 0)
        {
            // At least one item is eaten even at full hunger (healing only), so the removal below
            // is never 0.
            maxFood = 1;
        }
        // Max eats as many as fill hunger, and 10x drops to that number when fewer than 10 are
        // needed; otherwise 1 or 10 are eaten. Hunger at 15 of 50 with food worth 10 needs 4, so
        // with 6 owned both Max and 10x eat 4.
        double foodMultTotal = foodMult == -1 ? maxFood : foodMult == 10 && maxFood < 10 ? maxFood : foodMult;
        double effectAmount = item.data.effectAmount * foodMultTotal;

        if (effect == "EatHP")
        {
            // Healing is a tenth of the hunger restored, rounded up, so 40 hunger heals 4.
            AddHealth(Math.Ceiling(effectAmount / 10));
            AddHunger(effectAmount);
        }
        if (effect == "EatHunger")
        {
            AddHunger(effectAmount);
        }
        RemoveItem(item.label, foodMultTotal);
        currentAction = string.Empty;
        busy = false;
    }

    /// <summary>
    /// Starts the reading loop. Cannot be busy and cannot be tired.
    /// </summary>
    /// <param name="book">Book.</param>
    public void Read(string book)
    {
        if (!busy)
        {
            // Energy is only checked here; one point is taken at completion.
            if (energy.currentValue >= 1)
            {
                currentAction = book;
                ui.StartProgress("Read");
            }
            else
            {
                ui.Message("Too tired!");
            }
        }
    }

    /// <summary>
    /// Completes the reading at the end of the progress bar. It's not a complete book until
    /// progress equals the complete progress of the book, which progresses once every loop,
    /// so intelligence takes priority over charisma. Completing books increases intelligence
    /// or charisma. Progress on books carries over if the book is not consumed.
    /// </summary>
    public void CompleteRead()
    {
        Item item = GetItem(currentAction);
        // Counts one session; the book is used up only when the count reaches completeProgress.
        bookProgress[currentAction] += 1;
        if (bookProgress[currentAction] >= item.data.completeProgress)
        {
			// Any skill type other than Intelligence raises charisma.
			if (item.data.skillType == ItemSkillType.Intelligence)
            {
                intelligence += item.data.effectAmount;
                ui.Message("Gained " + item.data.effectAmount.ToString() + " intelligence!");
            }
            else
            {
                charisma += item.data.effectAmount;
                ui.Message("Gained " + item.data.effectAmount.ToString() + " charisma!");
            }
            if (nextJob != -1 && CheckRequirements(jobs[nextJob]).Length == 0 && jobs[jobDictionary[currentJob]].data.expReq < jobs[nextJob].data.expReq)
            {
                ui.JobAlert();
            }
            bus.RefreshBusinessInfo();
            // Reset before removal so remaining copies start fresh; the last copy's entry is
            // removed with it.
            bookProgress[currentAction] = 0;
            RemoveItem(currentAction, 1);
        }
        // The type comes from the catalogue, so this works after the last copy is removed.
        string type = GetItemType(currentAction);
        if (inventory.ContainsKey(type))
        {
            if (inventory[type].ContainsKey(currentAction))
            {
                ui.UpdateSpecificInventoryItem("Book", currentAction);
            }
        }
        ui.UpdateSkills();
        AddEnergy(-1);
        currentAction = string.Empty;
    }

    /// <summary>
    /// Starts the exercise loop. Cannot be busy or tired.
    /// </summary>
    /// <param name="eq">Equipment / furniture.</param>
    public void Exercise(string eq)
    {
        if (!busy)
        {
            if (energy.currentValue >= 1)
            {
                currentAction = eq;
                ui.StartProgress("Exercise");
            }
            else
            {
                ui.Message("Too tired!");
            }
        }
    }

    /// <summary>
    /// Completes the exercise progress bar loop. Eqipment progress adds the total of
    /// equipment level + 1. Progress carries over until the skill is increased. Each
    /// skill requires (skill + 2) progress. Exercising increases hunger above even
    /// reading.
    /// </summary>
    public void CompleteExercise()
    {
        Furniture furniture = GetFurniture(currentAction);
        furniture.currentProgress += furniture.level + 1;
        // Needs skill + 2 progress, and each session adds level + 1. Vitality 5 with a level 1
        // barbell needs 7 progress at 2 per session, so 4 sessions. Unknown equipment has skill 0.
        double skill = GetSkill(currentAction) + 2;
        if (furniture.currentProgress >= skill)
        {
            if (currentAction == "Barbell")
            {
                vitality += 1;
                hp.maxValue += 1;
                ui.Message("Gained 1 vitality!");
                ui.UpdateHP();
            }
            if (currentAction == "Speed Bag")
            {
                stamina += 1;
                energy.maxValue += 1;
                ui.Message("Gained 1 stamina!");
                ui.UpdateEnergy();
            }
            if (currentAction == "Punching Bag")
            {
                resilience += 1;
                // Adds 5 hunger per resilience point, matching the 50 + resilience × 5 rule in
                // Die.
                hunger.maxValue += 5;
                ui.Message("Gained 1 resilience!");
                ui.UpdateHunger();
            }
            if (nextJob != -1 && CheckRequirements(jobs[nextJob]).Length == 0 && jobs[jobDictionary[currentJob]].data.expReq < jobs[nextJob].data.expReq)
            {
                ui.JobAlert();
            }
            furniture.currentProgress = 0;
        }
        else
        {
            ui.Message("Progress " + furniture.currentProgress.ToString() + "/" + skill.ToString() + ".");
        }
        // Stored even when no skill rose, so partial progress carries over.
        this.furniture[GetFurnitureIndex(currentAction)] = furniture;
        ui.UpdateSkills();
        AddEnergy(-1);
        AddHunger(-5);
        currentAction = string.Empty;
    }

    /// <summary>
    /// Gets a user's skill based on the equipment being used. Used for
    /// calculations of progress needed to complete a specified skill.
    /// </summary>
    /// <returns>The skill.</returns>
    /// <param name="eq">Equipment / furniture.</param>
    public double GetSkill(string eq)
    {
        if (eq == "Barbell")
        {
            return vitality;
        }
        if (eq == "Speed Bag")
        {
            return stamina;
        }
        if (eq == "Punching Bag")
        {
            return resilience;
        }
        return 0;
    }

    /// <summary>
    /// Gets the max food, which is the amount of food in the user's inventory
    /// compared to how many food items it takes to completely fill their hunger bar.
    /// </summary>
    /// <returns>The max food.</returns>
    /// <param name="itemName">Item name.</param>
    public double GetMaxFood(string itemName)
    {
        Item item = items[itemDictionary[itemName]];
        double hungerPerFood = item.data.effectAmount;
        // Computes ceil((max − current) / hunger per food), capped at the amount owned.
        double foodNeeded = Math.Ceiling((hunger.maxValue - hunger.currentValue) / hungerPerFood);
        if (foodNeeded >= AmountOwned(itemName, GetItemType(itemName)))
        {
            return AmountOwned(itemName, GetItemType(itemName));
        }
        return foodNeeded;
    }

    /// <summary>
    /// Cycles the food multiplier through 1x, 10x, and Max.
    /// </summary>
    /// <returns>The food mult.</returns>
    public string CycleFoodMult()
    {
        if (foodMult == 1)
        {
            foodMult = 10;
        }
        else if (foodMult == 10)
        {
            foodMult = -1;
        }
        else if (foodMult == -1)
        {
            foodMult = 1;
        }
        return foodMult == -1 ? "Max" : foodMult.ToString() + "x";
    }

    /// <summary>
    /// Gets the major at the specified major name.
    /// </summary>
    /// <returns>The major.</returns>
    /// <param name="majorName">Major name.</param>
    public Major GetMajor(string majorName)
    {
        return majors[majorDictionary[majorName]];
    }

    /// <summary>
    /// Gets the index of a specified major.
    /// </summary>
    /// <returns>The index of the major.</returns>
    /// <param name="majorName">Major name.</param>
    public int GetMajorIndex(string majorName)
    {
        return majorDictionary[majorName];
    }

    /// <summary>
    /// Gets the current major level based on the progress in credits of the
    /// given major.
    /// </summary>
    /// <returns>The major level.</returns>
    /// <param name="majorName">Major name.</param>
    public string GetMajorLevel(string majorName)
    {
        Major m = GetMajor(majorName);
        // Thresholds of 100, 250, 500 and 800 credits match GetCreditRequirement.
        if (m.credits >= 100 && m.credits < 250)
        {
            return "Associate";
        }
        if (m.credits >= 250 && m.credits < 500)
        {
            return "Bachelor";
        }
        if (m.credits >= 500 && m.credits < 800)
        {
            return "Master";
        }
        if (m.credits >= 800)
        {
            return "Doctor";
        }
        return "Undergrad";
    }

    /// <summary>
    /// Gets the major level as a double to display with difficulty integers.
    /// </summary>
    /// <returns>The major level number.</returns>
    /// <param name="majorName">Major name.</param>
    public double GetMajorLevelNum(string majorName)
    {
        // Class cost / 50 − 1 maps 100 to 1, 150 to 2 and so on up to 300 to 5.
        return Math.Round((GetCostOfClass(majorName) / 50) - 1, 0);
    }

    /// <summary>
    /// Gets the credit requirement based on a specified degree level.
    /// </summary>
    /// <returns>The credit requirement.</returns>
    /// <param name="level">Degree level.</param>
    public int GetCreditRequirement(string level)
    {
        if (level == string.Empty)
        {
            return 0;
        }
        if (level == "Associate")
        {
            return 100;
        }
        if (level == "Bachelor")
        {
            return 250;
        }
        if (level == "Master")
        {
            return 500;
        }
        if (level == "Doctor")
        {
            return 800;
        }
        if (level == "Crime")
        {
            return 1000;
        }
        // "Undergrad" and unknown levels need 0 credits.
        return 0;
    }

    /// <summary>
    /// Gets the next level based on the current level.
    /// </summary>
    /// <returns>The next major level.</returns>
    /// <param name="majorName">Major name.</param>
    public string GetNextMajorLevel(string majorName)
    {
        string current = GetMajorLevel(majorName);
        if (current == "Undergrad")
        {
            return "Associate";
        }
        if (current == "Associate")
        {
            return "Bachelor";
        }
        if (current == "Bachelor")
        {
            return "Master";
        }
        if (current == "Master")
        {
            return "Doctor";
        }
        if (current == "Doctor")
        {
            return string.Empty;
        }
        return string.Empty;
    }

    /// <summary>
    /// Gets the cost of a class based on the current level.
    /// </summary>
    /// <returns>The cost of class.</returns>
    /// <param name="majorName">Major name.</param>
    public double GetCostOfClass(string majorName)
    {
        string current = GetMajorLevel(majorName);
        if (current == "Undergrad")
        {
            return 100;
        }
        if (current == "Associate")
        {
            return 150;
        }
        if (current == "Bachelor")
        {
            return 200;
        }
        if (current == "Master")
        {
            return 250;
        }
        if (current == "Doctor")
        {
            return 300;
        }
        return 0;
    }

    /// <summary>
    /// Gets the energy cost of class based on the current level.
    /// </summary>
    /// <returns>The energy cost of class.</returns>
    /// <param name="majorName">Major name.</param>
    public double GetEnergyCostOfClass(string majorName)
    {
        string current = GetMajorLevel(majorName);
        if (current == "Undergrad")
        {
            return 1;
        }
        if (current == "Associate")
        {
            return 2;
        }
        if (current == "Bachelor")
        {
            return 3;
        }
        if (current == "Master")
        {
            return 3;
        }
        if (current == "Doctor")
        {
            return 4;
        }
        return 0;
    }

    /// <summary>
    /// Gets the requirement string that will be used in a popup. The intelligence
    /// and charisma requirements of the major scale with the current degree level.
    /// </summary>
    /// <returns>The school requirement string.</returns>
    /// <param name="majorName">Major name.</param>
    private string GetSchoolRequirementString(string majorName)
    {
        Major m = GetMajor(majorName);
        string requirementsMessage = string.Empty;
        // GetMajorLevelNum runs from 1 for Undergrad to 5 for Doctor. With intReq 3, Bachelor (3)
        // asks for 9 intelligence.
        double intRequired = GetMajorLevelNum(majorName) * m.data.intReq;
        double chaRequired = GetMajorLevelNum(majorName) * m.data.chaReq;
        if (intelligence < intRequired)
        {
            requirementsMessage += "Need " + intRequired.ToString() + " intelligence.\n";
        }
        if (charisma < chaRequired)
        {
            requirementsMessage += "Need " + chaRequired.ToString() + " charisma.\n";
        }
        if (requirementsMessage.Length > 0)
        {
            requirementsMessage = requirementsMessage.Substring(0, requirementsMessage.Length - 1);
        }
        return requirementsMessage;
    }

    /// <summary>
    /// Main school function that checks for the required money, cash,
    /// requirements certain education levels need, or gives the user an 
    /// error message if they don't.
    /// </summary>
    /// <param name="majorName">Major name.</param>
    public void AttendClass(string majorName)
    {
        double amt = GetCostOfClass(majorName);
        string message = GetSchoolRequirementString(majorName);
        if (message == string.Empty)
        {
            if (cash >= amt)
            {
                double energyCost = GetEnergyCostOfClass(majorName);
                if (energy.currentValue >= energyCost)
                {
                    currentAction = majorName;
                    ui.AttendClass();
                }
                else
                {
                    ui.Message("Too tired!");
                } 
            }
            else
            {
                ui.Message("Not enough money!");
            }
        }
        else
        {
            ui.Message(message, message.CountLines());
        }
    }

    /// <summary>
    /// Completes the current class progress bar loop.
    /// </summary>
    public void CompleteClass()
    {
        double eCost = GetEnergyCostOfClass(currentAction);
        double amt = GetCostOfClass(currentAction);
        Major major = GetMajor(currentAction);
        // The level before the credit, compared afterwards to detect graduation.
        string current = GetMajorLevel(currentAction);
        AddEnergy(-eCost);
        AddHunger(-eCost * 5);
        major.credits += 1;
        AddCash(-amt);
        // Stored before GetMajorLevel below re-reads the list. Otherwise the new credit would not
        // count and no graduation would be seen.
        majors[majorDictionary[currentAction]] = major;
        string majorLevel = GetMajorLevel(currentAction);
        if (majorLevel != current)
        {
            // Only the first unearned degree achievement is tested per graduation.
            if (!associates)
            {
                if (majorLevel.Contains("ssociat"))
                {
                    associates = true;
                    playGames.UnlockAchievement("ACHIEVEMENT_ID_ASSOCIATES");
                }
            }
            else if (!bachelors)
            {
                if (majorLevel.Contains("achelor"))
                {
                    bachelors = true;
                    playGames.UnlockAchievement("ACHIEVEMENT_ID_BACHELORS");
                }
            }
            else if (!masters)
            {
                if (majorLevel.Contains("aster"))
                {
                    masters = true;
                    playGames.UnlockAchievement("ACHIEVEMENT_ID_MASTERS");
                }
            }
            else if (!doctorate)
            {
                if (majorLevel.Contains("octor"))
                {
                    doctorate = true;
                    playGames.UnlockAchievement("ACHIEVEMENT_ID_DOCTORATE");
                }
            }
            ui.Message("You graduated!\nEarned:\n" + majorLevel + "'s in " + major.majorName + "!", 3);
            ui.Fireworks();
        }
        else
        {
            ui.PushSchoolParticle();
        }
        ui.UpdateSpecificMajor(majorDictionary[currentAction]);
        currentAction = string.Empty;
    }

    private void AddInterest()
    {
        // 0.15% per 30 s tick, floored to cents: 10,000 earns 15.00, and balances under about 6.67
        // earn nothing. The interest goes to the bank only; lifetimeCash is not raised here.
        double rawInterest = bankBalance * 0.0015;
        double interestAdded = Math.Round(Math.Floor(rawInterest * 100) / 100, 2);
        bankBalance += interestAdded;
        ui.UpdateBankNoClear();
    }

    /// <summary>
    /// Moves money from user's cash to bank account.
    /// </summary>
    /// <param name="amt">Amt.</param>
    private void AddToBankBalance(double amt)
    {
        bankBalance += amt;
        cash -= amt;
        ui.UpdateCashText();
        ui.UpdateBank();
    }

    /// <summary>
    /// Adds money to the bank balance amount without altering
    /// cash. This is used for direct deposit and offline interest;
    /// callers add to lifetime cash themselves.
    /// </summary>
    /// <param name="amt">Amt.</param>
    private void AddBankLoad(double amt)
    {
        // Floored to whole cents, so 12.349 adds 12.34. Lifetime cash is left to the caller.
        double roundedAmt = Math.Round(Math.Floor(amt * 100) / 100, 2);
        bankBalance += roundedAmt;
        ui.UpdateBankNoClear();
    }

    /// <summary>
    /// Gets the user inputted amount for the bank, and checks to see if
    /// is larger than zero and if the user has the cash to handle the transaction.
    /// </summary>
    public void Deposit()
    {
        string enteredAmt = ui.GetBankInputAmount();
        double amt = 0;
        if (enteredAmt.TryExtendedParse(ref amt))
        {
            // Truncated to cents first, so inputs under 0.01 count as 0 and are rejected.
            double roundedAmt = Math.Round(Math.Floor(amt * 100) / 100, 2);
            if (roundedAmt > 0)
            {
                if (cash >= roundedAmt)
                {
                    AddToBankBalance(roundedAmt);
                }
                else
                {
                    ui.Message("Not enough cash!");
                }
            }
            else
            {
                ui.Message("Invalid input.");
            }
        }
        else
        {
            ui.Message("Invalid input.");
        }
    }

    /// <summary>
    /// Gets the user inputted amount for the bank, and checks to see if
    /// is larger than zero and if the user has enough in their bank account.
    /// </summary>
    public void Withdraw()
    {
        string enteredAmt = ui.GetBankInputAmount();
        double amt = 0;
        if (enteredAmt.TryExtendedParse(ref amt))
        {
            double roundedAmt = Math.Round(Math.Floor(amt * 100) / 100, 2);
            if (roundedAmt > 0)
            {
                if (bankBalance >= roundedAmt)
                {
                    // A negative amount moves money from the bank to cash.
                    AddToBankBalance(-roundedAmt);
                }
                else
                {
                    ui.Message("Not enough in account.");
                }
            }
            else
            {
                ui.Message("Invalid input.");
            }
        }
        else
        {
            ui.Message("Invalid input.");
        }
    }
    
    private Furniture GetFurniture(string furnitureName)
    {
        return furniture[furnitureDictionary[furnitureName]];
    }

    private int GetFurnitureIndex(string furnitureName)
    {
        return furnitureDictionary[furnitureName];
    }

    public double GetFurnitureUpgradeCost(string furnitureName)
    {
        Furniture f = GetFurniture(furnitureName);
        // baseCost × multiplier^(level + 1). Base 100 with multiplier 1.5 costs 100 at level -1
        // and 150 at level 0.
        return f.data.baseCost * Math.Pow(f.data.multiplier, f.level + 1);
    }

    private bool EnoughSpaceForFurniture(string furnitureName)
    {
        float houseSize = ui.GetHouseSize();
        float furnitureSpaceRequired = GetFurnitureSpaceRequired(furnitureName);
        float currentHouseSpaceTaken = GetHouseSpaceTaken();
        // Placed furniture needs no extra space, so only the first placement is checked against
        // the free area.
        return houseSize - currentHouseSpaceTaken >= furnitureSpaceRequired;
    }

    public void UpgradeFurniture(string furnitureName)
    {
        double amt = GetFurnitureUpgradeCost(furnitureName);
        Furniture f = GetFurniture(furnitureName);
        if (cash >= amt)
        {
            if (EnoughSpaceForFurniture(furnitureName))
            {
                AddCash(-amt);
                f.level += 1;
                furniture[furnitureDictionary[furnitureName]] = f;
                ui.UpdateSpecificFurniture(furnitureDictionary[furnitureName]);
                SetGemFlag(furnitureName);
            }
            else
            {
                ui.Message("Not enough space!\nExpand your house!", 2);
            }
        }
        else
        {
            ui.Message("Not enough cash!");
        }
    }

    /// <summary>
    /// Sets the flag of an owned gem piece, so its bonus progress is added.
    /// </summary>
    public void SetGemFlag(string furnitureName)
    {
        // OR-assigned, so a flag once set stays set here.
        hasHPGem |= furnitureName == "Vitality Gem";
        hasStamGem |= furnitureName == "Stamina Gem";
        hasResGem |= furnitureName == "Resilience Gem";
        hasIntGem |= furnitureName == "Int. Gem";
        hasChaGem |= furnitureName == "Charisma Gem";
    }

    public double GetHouseUpgradeCost()
    {
        // base × multiplier^level, so level 0 costs the base.
        return house.baseCost * Math.Pow(house.multiplier, house.level);
    }

    public void UpgradeHouse()
    {
        double amt = GetHouseUpgradeCost();
        if (cash >= amt)
        {
            AddCash(-amt);
            house.level += 1;
            ui.UpdateExpandCost();
            ui.UpdateHouseRect();
        }
        else
        {
            ui.Message("Not enough cash!");
        }
    }


    /// <summary>
    /// Increases energy by the amount and updates the UI.
    /// </summary>
    /// <param name="amt">Amt.</param>
    public void AddEnergy(double amt)
    {
        energy.currentValue += amt;
        if (energy.currentValue > energy.maxValue)
        {
            energy.currentValue = energy.maxValue;
        }
        ui.UpdateEnergy();
    }

    /// <summary>
    /// Increases hunger by the amount and updates the UI. Takes damage
    /// if negative by 1 health per 5 hunger points overdrawn.
    /// </summary>
    /// <param name="amt">Amt.</param>
    public void AddHunger(double amt)
    {
        hunger.currentValue += amt;
        if (hunger.currentValue > hunger.maxValue)
        {
            hunger.currentValue = hunger.maxValue;
        }
        if (hunger.currentValue < 0)
        {
            // Overdrawn hunger becomes damage at 1 HP per 5 points, floored toward more damage: -7
            // gives 2 damage and -1 gives 1.
            double damage = Math.Floor(hunger.currentValue / 5);
            hunger.currentValue = 0;
            AddHealth(damage);
        }
        ui.UpdateHunger();
    }

    /// <summary>
    /// Increased health by the amount and updates the UI. Kills the player if
    /// they reach zero.
    /// </summary>
    /// <param name="amt">Amt.</param>
    public void AddHealth(double amt)
    {
        hp.currentValue += amt;
        if (hp.currentValue > hp.maxValue)
        {
            hp.currentValue = hp.maxValue;
        }
        // Die restores HP to half before the UI update below.
        if (hp.currentValue <= 0)
        {
            Die();
        }
        ui.UpdateHP();
    }

    /// <summary>
    /// Kills the player. Forces save after.
    /// </summary>
    void Die()
    {
        cash = Math.Round(cash * 0.5, 2);
        bankBalance = Math.Round(bankBalance * 0.5, 2);
        if (jobDictionary.ContainsKey(currentJob))
        {
            Job job = jobs[jobDictionary[currentJob]];
            if (job.data.schoolReq.majorName != "CriminalJob")
            {
                // totalExp spans all jobs; only the current job's share is taken away.
                totalExp -= job.experience;
                job.experience = 0;
            }
            else
            {
                crimeExp -= job.experience;
                job.experience = 0;
            }
            job.hourlyRate = job.data.baseRate + job.data.baseRate * multiplier;
            jobs[jobDictionary[currentJob]] = job;
            if (job.data.schoolReq.majorName == string.Empty)
            {
                ui.UpdateSpecificJob(jobDictionary[job.label]);
            }
            else
            {
                if (job.data.schoolReq.majorName != "CriminalJob")
                {
                    ui.UpdateSpecificDegreeJob(job.label);
                }
                else
                {
                    ui.UpdateSpecificCriminalJob(job.label);
                }
            }
        }
        // Math.Round sends halves to even: 5 becomes 2.5 and then 2, while 3 becomes 1.5 and then
        // 2.
        vitality = Math.Round(vitality * 0.5, 0);
        stamina = Math.Round(stamina * 0.5, 0);
        resilience = Math.Round(resilience * 0.5, 0);
        charisma = Math.Round(charisma * 0.5, 0);
        intelligence = Math.Round(intelligence * 0.5, 0);
        if (vitality < 0)
        {
            vitality = 0;
        }
        if (stamina < 0)
        {
            stamina = 0;
        }
        if (resilience < 0)
        {
            resilience = 0;
        }
        if (charisma < 0)
        {
            charisma = 0;
        }
        if (intelligence < 0)
        {
            intelligence = 0;
        }
        // Max values are rebuilt from the halved skills using the bases the reset uses (10, 10,
        // 50), plus 5 hunger per resilience. Current values start at half, so vitality 4 becomes 2
        // and HP is 6 of 12.
        hp.maxValue = 10 + vitality;
        energy.maxValue = 10 + stamina;
        hunger.maxValue = 50 + resilience * 5;
        hp.currentValue = Math.Round(hp.maxValue * 0.5, 0);
        energy.currentValue = Math.Round(energy.maxValue * 0.5, 0);
        hunger.currentValue = Math.Round(hunger.maxValue * 0.5, 0);
        ui.UpdateBank();
        ui.UpdateCashText();
        ui.UpdateAllStats();
        ui.UpdateSkills();
        ui.Prompt("Oh No!", "You've died! You've lost half of all your money and skill points! Lost all of your current job's experience! Be more careful next time!", "Fine...");
        ui.warningButton.onClick.AddListener(() => { ui.CloseWarning(); });
        Save();
    }

    private void UpdatePlayerData()
    {
        // The saved time is the load time plus the session seconds counted by AddSecond, not the
        // wall clock at save. Changing the device clock after loading does not move it.
        if (loadStamp == DateTime.MinValue)
        {
            loadStamp = DateTime.UtcNow.AddSeconds(-sessionSeconds);
        }

        playerData.timeStamp = loadStamp.AddSeconds(sessionSeconds).ToString("o");
        playerData.totalSeconds = totalSeconds;
        playerData.foodMult = foodMult;
        playerData.storeMult = storeMult;
        playerData.cash = cash;
        playerData.bankBalance = bankBalance;
        playerData.lifetimeCash = lifetimeCash;
        playerData.cashStorePurchasesTotal = cashStorePurchasesTotal;
        playerData.highestLifeTimeCash = highestLifeTimeCash;
        playerData.multiplier = multiplier;
        playerData.house = house;
        playerData.business = business;
        playerData.totalExp = totalExp;
        playerData.crimeExp = crimeExp;
        playerData.inventory = inventory;
        playerData.bookProgress = bookProgress;
        playerData.currentJob = currentJob;
        playerData.jobs = jobs;
        playerData.majors = majors;
        playerData.furniture = furniture;
        playerData.hp = hp;
        playerData.energy = energy;
        playerData.hunger = hunger;
        playerData.vitality = vitality;
        playerData.stamina = stamina;
        playerData.resilience = resilience;
        playerData.intelligence = intelligence;
        playerData.charisma = charisma;
        playerData.currentStocks = stockMarket.GetCurrentStockList();
        playerData.musicOn = musicOn;
        playerData.directDepost = directDepost;
        playerData.workTimeReduction = workTimeReducer;
        playerData.hasJob = hasJob;
        playerData.thousandaire = thousandaire;
        playerData.fiveFigures = fiveFigures;
        playerData.sixFigures = sixFigures;
        playerData.millionaire = millionaire;
        playerData.billionaire = billionaire;
        playerData.trillionaire = trillionaire;
        playerData.quadrillionaire = quadrillionaire;
        playerData.quintillionaire = quintillionaire;
        playerData.decillionaire = decillionaire;
        playerData.associates = associates;
        playerData.bachelors = bachelors;
        playerData.masters = masters;
        playerData.doctorate = doctorate;
        playerData.hasBusiness = hasBusiness;
        playerData.boosting = boosting;
        playerData.currentBoostTime = currentBoostTime;
    }

    public void Save()
    {
        UpdatePlayerData();
        save.SavePlayer(playerData);
    }

    private void Load(bool fromBackup)
    {
        if (save.DataExists())
        {
            if (!fromBackup)
            {
                playerData = save.LoadPlayer();
            }
            else
            {
                playerData = save.LoadPlayerBackup();
            }
            totalSeconds = playerData.totalSeconds;

            DateTime lastSaveStamp = DateTime.MinValue;
            // An unreadable stamp counts as saved just now, which yields no offline earnings.
            // Round-trip parsing matches the "o" format written on save.
            if (!DateTime.TryParse(playerData.timeStamp, null, System.Globalization.DateTimeStyles.RoundtripKind, out lastSaveStamp))
            {
                lastSaveStamp = DateTime.UtcNow;
                playerData.timeStamp = lastSaveStamp.ToString("o");
            }
            loadStamp = DateTime.UtcNow.AddSeconds(-sessionSeconds);
            long elapsedSeconds = (long)(DateTime.UtcNow - lastSaveStamp).TotalSeconds;
            if (elapsedSeconds < 0)
            {
                ui.Cheater();
            }
            // Offline time is capped at one hour, so five hours away counts as 3600 s. A save
            // stamp in the future makes this negative, and a negative value earns nothing below.
            elapsedSeconds = elapsedSeconds > 3600 ? 3600 : elapsedSeconds;
            // The saved value must be 1, 10 or -1. The loop ends only once a button press brings
            // the cycle to the saved value.
            while (foodMult != playerData.foodMult)
            {
                ui.FoodMultButton();
            }
            while (storeMult != playerData.storeMult)
            {
                ui.StoreMultButton();
            }
            cash = playerData.cash;
            bankBalance = playerData.bankBalance;
            lifetimeCash = playerData.lifetimeCash;
            cashStorePurchasesTotal = playerData.cashStorePurchasesTotal;
            highestLifeTimeCash = playerData.highestLifeTimeCash;
            multiplier = playerData.multiplier;
            // Toggling relies on direct deposit starting off, as the field defaults.
            if (playerData.directDepost)
            {
                ui.ToggleDD();
            }
            house.level = playerData.house.level;
            business = playerData.business;
            bus.combinedEmployeeEffectiveness = bus.GetCombinedEffectiveness();
            inventory = playerData.inventory;
            bookProgress = playerData.bookProgress;
            totalExp = playerData.totalExp;
            crimeExp = playerData.crimeExp;
            currentJob = playerData.currentJob;
            // Only saved jobs whose label is still in the catalogue are restored, and only their
            // rate, experience and energy rate. Every other field comes from the catalogue.
            for (int i = 0; i < playerData.jobs.Count; i++)
            {
                if (jobDictionary.ContainsKey(playerData.jobs[i].label))
                {
                    Job j = GetJob(playerData.jobs[i].label);
                    j.hourlyRate = playerData.jobs[i].hourlyRate;
                    j.experience = playerData.jobs[i].experience;
                    j.energyRate = playerData.jobs[i].energyRate;
                    jobs[GetJobIndex(j.label)] = j;
                }
            }
            for (int i = 0; i < playerData.majors.Count; i++)
            {
                if (majorDictionary.ContainsKey(playerData.majors[i].majorName))
                {
                    Major m = GetMajor(playerData.majors[i].majorName);
                    m.credits = playerData.majors[i].credits;
                    majors[GetMajorIndex(m.majorName)] = m;
                }
            }
            // Furniture likewise keeps only level, position and progress from the save.
            for (int i = 0; i < playerData.furniture.Count; i++)
            {
                if (furnitureDictionary.ContainsKey(playerData.furniture[i].furnitureName))
                {
                    Furniture f = GetFurniture(playerData.furniture[i].furnitureName);
                    f.level = playerData.furniture[i].level;
                    f.xPosition = playerData.furniture[i].xPosition;
                    f.currentProgress = playerData.furniture[i].currentProgress;
                    furniture[GetFurnitureIndex(f.furnitureName)] = f;
                }
            }
            hp = playerData.hp;
            energy = playerData.energy;
            hunger = playerData.hunger;
            vitality = playerData.vitality;
            stamina = playerData.stamina;
            resilience = playerData.resilience;
            intelligence = playerData.intelligence;
            charisma = playerData.charisma;
            hasJob = playerData.hasJob;
            thousandaire = playerData.thousandaire;
            fiveFigures = playerData.fiveFigures;
            sixFigures = playerData.sixFigures;
            millionaire = playerData.millionaire;
            billionaire = playerData.billionaire;
            trillionaire = playerData.trillionaire;
            quadrillionaire = playerData.quadrillionaire;
            quintillionaire = playerData.quintillionaire;
            decillionaire = playerData.decillionaire;
            associates = playerData.associates;
            bachelors = playerData.bachelors;
            masters = playerData.masters;
            doctorate = playerData.doctorate;
            hasBusiness = playerData.hasBusiness;
            boosting = playerData.boosting;
            currentBoostTime = playerData.currentBoostTime;
            if (boosting)
            {
                ui.adsButton.interactable = false;
            }
            // Runs after the bank balance, business and jobs are restored, so earnings use the
            // saved values.
            if (elapsedSeconds > 0)
            {
                // Counts 30-second periods to match the online interest tick; 3600 s gives 120
                // periods.
                int minutes = Mathf.FloorToInt(elapsedSeconds / 30.0f);
                // The business pays 15% of its per-second rate while the player is away.
                double bizCash = bus.GetCashPerSec() * elapsedSeconds * 0.15;
                // Offline interest compounds 0.15% per period and pays 15% of the growth. For
                // example, 10,000 grows about 1,971 over 120 periods, so about 296 is paid.
                double interestCash = (bankBalance * Math.Pow(1.0015, minutes) - bankBalance) * 0.15;
                // Business cash goes through AddCash, so it follows direct deposit and counts
                // toward lifetime cash. Interest goes straight to the bank, so lifetimeCash is
                // raised by hand.
                AddCash(bizCash);
                business.totalEarned += bizCash;
                AddBankLoad(interestCash);
                lifetimeCash += interestCash;
                if (bizCash > 0)
                {
                    ui.Prompt("Welcome!", "You earned $" + bizCash.MakeString() + " from your business and $" + interestCash.MakeString() + " from interest while you were gone!", "Great!");
                }
                else if (interestCash > 0)
                {
                    ui.Prompt("Welcome!", "You earned $" + interestCash.MakeString() + " from interest while you were gone!", "Great!");
                }
                ui.warningButton.onClick.AddListener(() => { ui.CloseWarning(); });
            }
            if (playerData.currentStocks.Count > 0)
            {
                stockMarket.Initialize(playerData.currentStocks);
            }
            else
            {
                stockMarket.GenerateNewStocks(5);
            }
            // Recomputed after currentJob and jobs are restored.
            nextJob = GetNextJob();
            musicOn = playerData.musicOn;
            if (!musicOn)
            {
                ui.ToggleMusic();
            }
            workTimeReducer = playerData.workTimeReduction;
        }
        else
        {
            stockMarket.GenerateNewStocks(5);
        }
    }

    public void SaveButton()
    {
        Save();
        ui.Message("Game saved!");
    }

    public void SaveAndQuitButton()
    {
        ui.Prompt("Warning!", "Are you sure you want to save your progress and quit the application?", "Confirm");
        ui.warningButton.onClick.AddListener(()=> { SaveAndQuit (); });
    }

    public void ResetDataButton()
    {
        ui.Prompt("Warning!", "This will delete ALL of you save data (including in-app purchases) and exit the application. Are you absolutely sure this is what you want?", "Confirm");
        ui.warningButton.onClick.AddListener(() => { ResetData (); });
    }

    private void SaveAndQuit()
    {
        Save();
        Application.Quit();
    }

    public void ResetData()
    {
        save.DeleteData();
        Application.Quit();
    }

    public string GetPlayTimeString()
    {
        TimeSpan time = TimeSpan.FromSeconds(totalSeconds);
        // Days are padded to two digits but not capped.
        return string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D2}", time.Days, time.Hours, time.Minutes, time.Seconds);
    }

    /// <summary>
    /// Gets the current purchase cash amount based on the user's lifetime cash
    /// total. Each cash store tier has a fixed amount the player starts with. The
    /// per purchase cash amount increases based on lifetime cash earned outside
    /// of the cash store.
    /// </summary>
    /// <returns>The current purchase cash amount.</returns>
    /// <param name="tier">Tier.</param>
    public double GetCurrentPurchaseCashAmount(int tier)
    {
        if (tier == 1)
        {
            // Scales with cash earned outside the store. With 250,000 earned, tier 1 pays 25,000 ×
            // (1 + 2) = 75,000. After a life reset both totals are 0, so each tier pays its base.
            return tier1BaseCash * (1 + (lifetimeCash - cashStorePurchasesTotal) / 125000.0);
        }
        if (tier == 2)
        {
            return tier2BaseCash * (1 + (lifetimeCash - cashStorePurchasesTotal) / 125000.0);
        }
        if (tier == 3)
        {
            return tier3BaseCash * (1 + (lifetimeCash - cashStorePurchasesTotal) / 125000.0);
        }
        if (tier == 4)
        {
            return tier4BaseCash * (1 + (lifetimeCash - cashStorePurchasesTotal) / 125000.0);
        }
        return 0;
    }

    /// <summary>
    /// Used to check what product was purchased.
    /// </summary>
    /// <param name="product">Product.</param>
    public void PurchaseProduct(Product product)
    {
        if (product != null)
        {
            ui.Message("Thank you for your purchase!");
            switch (product.definition.id)
            {
                case "cashtier1":
                    {
                        AddCashFromPurchase(GetCurrentPurchaseCashAmount(1));
                        break;
                    }
                case "cashtier2":
                    {
                        AddCashFromPurchase(GetCurrentPurchaseCashAmount(2));
                        break;
                    }
                case "cashtier3":
                    {
                        AddCashFromPurchase(GetCurrentPurchaseCashAmount(3));
                        break;
                    }
                case "cashtier4":
                    {
                        AddCashFromPurchase(GetCurrentPurchaseCashAmount(4));
                        break;
                    }
                case "mult1":
                    {
                        PurchaseMultiplier(1);
                        break;
                    }
                case "mult2":
                    {
                        PurchaseMultiplier(2); 
                        break;
                    }
                case "mult3":
                    {
                        // mult3 adds 5 and mult4 adds 10.
                        PurchaseMultiplier(5);
                        break;
                    }
                case "mult4":
                    {
                        PurchaseMultiplier(10);
                        break;
                    }
                default:
                    {
                        Debug.Log(string.Format("Unrecognized productId \"{0}\"", product.definition.id));
                        break;
                    }
            }
        }
    }

    private void PurchaseMultiplier(double mult)
    {
        // Every job's rate becomes base × (1 + multiplier), dropping raises earned through work.
        // Base 10 with multiplier 0 goes to 30 after buying 2.
        multiplier += mult;
        for (int i = 0; i < jobs.Count; i++)
        {
            Job j = jobs[i];
            j.hourlyRate = j.data.baseRate + j.data.baseRate * multiplier;
            jobs[GetJobIndex(j.label)] = j;
        }
        bus.RefreshBusinessInfo();
        ui.UpdateCurrentMultText();
        ui.UpdateAllJobs();
        if (currentJob != string.Empty)
        {
            Job job = GetJob(currentJob);
            if (job.data.schoolReq.majorName != string.Empty)
            {
                if (job.data.schoolReq.majorName != "CriminalJob")
                {
                    ui.UpdateSpecificDegreeJob(currentJob);
                }
                else
                {
                    ui.UpdateSpecificCriminalJob(currentJob);
                }
            }
            else
            {
                ui.UpdateSpecificJob(GetJobIndex(currentJob));
            }
        }
        ui.Message("Your multiplier has increased by\n" + mult.ToString("n2") + "!", 2);
        Save();
    }

    /// <summary>
    /// Gets the multiplier gained from a life reset, based on lifetime cash.
    /// </summary>
    /// <returns>The multiplier.</returns>
    public double GetMultiplier()
    {
        // 300 × √(lifetimeCash / 10^13): 10^13 gives 300 and 10^11 gives 30.
        double ratio = 300 * Math.Sqrt(lifetimeCash / 10000000000000);
        ratio = Math.Round(ratio, 2);
        if (ratio < 0) // This should never happen, but just for safe keeping against broken game mechanics.
        {
            return 0;
        }
        return ratio;
    }

    /// <summary>
    /// Used to submit to life reset leaderboard.
    /// </summary>
    /// <returns>The life score.</returns>
    public long CalculateLifeScore()
    {
        // Lifetime cash of 1,000,000 scores about 697; around 10 or less scores 0.
        long points = (long)Math.Round(Math.Pow(Math.Pow(lifetimeCash / 1e34, 0.0275) * 10000, 1.05) - 1766);
        if (points < 0)
        {
            return 0;
        }
        return points;
    }

    public void ResetLife()
    {
        // Added before clearing, so the reset job rates include the new multiplier.
        multiplier += GetMultiplier();
        ClearAllProgressBesidesMultiplier();
        ui.UpdateMultiplierText();
        ui.Message("Life reset! Good luck!");
        ui.warningBox.SetActive(false);
    }

    /// <summary>
    /// Resets all but multiplier back to base values. Lasting differences are achievements
    /// as well as anything being tracked by Google Play Services. This allows the player to
    /// only progress as fast as in-game methods will allow them to increase said cash progress.
    /// </summary>
    void ClearAllProgressBesidesMultiplier()
    {
        // highestLifeTimeCash and the achievement flags are kept across the reset.
        cash = 0;
        bankBalance = 0;
        lifetimeCash = 0;
        cashStorePurchasesTotal = 0;
        house.level = 0;
        business.exp = 0;
        business.employees.Clear();
        business.BPLevel = 0;
        business.level = 0;
        business.totalBP = 0;
        business.totalEarned = 0;
        business.totalSpent = 0;
        bus.ResetInitialize();
        totalExp = 0;
        crimeExp = 0;
        inventory = new SerializableDictionary<string, SerializableDictionary<string, double>>();
        bookProgress = new SerializableDictionary<string, int>();
        currentJob = string.Empty;
        nextJob = -1;
        for (int i = 0; i < jobs.Count; i++)
        {
            Job j = jobs[i];
            j.hourlyRate = j.data.baseRate + j.data.baseRate * multiplier;
            j.experience = 0;
            jobs[GetJobIndex(j.label)] = j;
        }
        for (int i = 0; i < majors.Count; i++)
        {
            Major m = majors[i];
            m.credits = 0;
            majors[GetMajorIndex(m.majorName)] = m;
        }
        for (int i = 0; i < furniture.Count; i++)
        {
            Furniture f = furniture[i];
            f.level = f.data.baseLevel;
            f.xPosition = 0;
            f.currentProgress = 0;
            furniture[GetFurnitureIndex(f.furnitureName)] = f;
        }
        stockMarket.ResetStocks();
        // These base values match the Die formulas with every skill at 0.
        hp.currentValue = 10;
        hp.maxValue = 10;
        energy.currentValue = 10;
        energy.maxValue = 10;
        hunger.currentValue = 50;
        hunger.maxValue = 50;
        vitality = 0;
        stamina = 0;
        resilience = 0;
        intelligence = 0;
        charisma = 0;
        workTimeReducer = 0;
        ui.ResetInitialize();
        Save();
    }

    public void CashBoost()
    {
        if (!boosting)
        {
            boosting = true;
            ui.adsButton.interactable = false;
            if (currentJob != string.Empty)
            {
                Job job = GetJob(currentJob);
                if (job.data.schoolReq.majorName != string.Empty)
                {
                    if (job.data.schoolReq.majorName != "CriminalJob")
                    {
                        ui.UpdateSpecificDegreeJob(currentJob);
                    }
                    else
                    {
                        ui.UpdateSpecificCriminalJob(currentJob);
                    }
                }
                else
                {
                    ui.UpdateSpecificJob(GetJobIndex(currentJob));
                }
            }
            bus.RefreshBusinessInfo();
        }
        else
        {
            // A boost already running is restarted at full length rather than stacked.
            currentBoostTime = 0;
        }
        ui.Message("Thank you for your support!\nEnjoy!", 2);
    }

    /// <summary>
    /// Shows the ad to gain the cash boost reward.
    /// </summary>
    public void ShowRewardAd()
    {
        // Nothing happens when no ad is ready.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    /// <summary>
    /// Handles the result of the reward ad. A finished ad while already boosting
    /// restarts the boost time.
    /// </summary>
    /// <param name="result">Result.</param>
    public void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {
                    CashBoost();
                    break;
                }
            case ShowResult.Skipped:
                {
                    ui.Message("You skipped the ad.");
                    break;
                }
            case ShowResult.Failed:
                {
                    ui.Message("Ad failed. Please try again.");
                    break;
                }
        }
    }
}
