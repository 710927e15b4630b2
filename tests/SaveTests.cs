/*
 * Checks saving and loading end to end through the game's buttons, timers and restarts, reading
 * the save files in the test directory. SavedAgo shifts the stored save time before Start reloads,
 * which covers offline interest and a clock that went backwards. Several tests corrupt, delete or
 * rename the main save and its backup to exercise the recovery paths. Direct calls on SaveManager
 * cover loading from whatever file remains and the byte round trip.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    /// <summary>
    /// The backup sits beside the main save in the same directory.
    /// </summary>
    string BackupPath => Path.Combine(dir, "playerdatabackup.xml");

    [Fact]
    public void TheGameSavesEveryThirtySecondsAndOnItsButtons()
    {
        Playing(10);
        // No save may exist until the 30-second autosave fires, so 29 seconds leaves nothing and
        // 30.1 leaves a file.
        Do("wait 29");
        Assert.False(File.Exists(SavePath));
        Do("wait 1.1");
        Assert.True(File.Exists(SavePath));
        Assert.Contains("Game saved!", Do("click Options", "click Save"));
        Assert.True(File.Exists(BackupPath));
        Assert.Contains("Are you sure you want to save your progress and quit the application?", Do("click SaveAndQuit"));
        // Cash changes between the prompt and the confirmation, so the saved 15 (10 + 5) proves
        // the save is written on confirming, not when the prompt opens.
        master.AddCash(5);
        Do("click warningButton");
        Assert.True(session.Ended);
        Assert.Contains("<cash>15</cash>", File.ReadAllText(SavePath));
        // A normal quit and restart must not trip the clock check.
        Assert.DoesNotContain("cheaterText", Start());
    }

    [Fact]
    public void ResetDataDeletesTheSavesAndQuitsOnlyOnceConfirmed()
    {
        Playing();
        // Clicking ResetData only opens the prompt; the files must survive until warningButton
        // confirms it.
        Do("wait 31", "click Options", "click Save", "click ResetData");
        Assert.True(File.Exists(SavePath));
        Do("click warningButton");
        Assert.False(File.Exists(SavePath) || File.Exists(BackupPath));
        Assert.True(session.Ended);
    }

    [Fact]
    public void EverythingSavedComesBackOnTheNextStart()
    {
        Playing(100000);
        Do("click OpenFurniture", "click upgradeButton Refrigerator", "click upgradeButton Bookshelf", "click upgradeButton Barbell",
            "click OpenStore", "click OpenFood", "click buyButton Apple", "click OpenBooks", "click buyButton Math Book",
            "click OpenHouse", "click HouseFurniture Bookshelf", "click buyButton Math Book", "wait 1.5", "click HouseFurniture Barbell", "wait 1.5",
            "click OpenSchool", "click majorButton Business", "click Attend", "wait 1.5",
            "click OpenJobSearch", "click OpenTier1", "click jobButton Dishwasher", "click OpenJob", "click Work", "wait 1.5",
            "click OpenBusiness", "click StartBusiness", "click OpenHire", "click hire", "click OpenStocks", "type stockInput 3", "click BuyStock",
            "click Options", "click Save");
        var stocks = master.stockMarket.GetCurrentStockList().Select(s => (s.ticker, s.price, s.sharesOwned)).ToList();
        string employee = master.business.employees.Single().employeeName;
        double cash = master.cash;
        // The saved time is set to now, so the restart grants no offline interest that would
        // change the cash checked below.
        SavedAgo(TimeSpan.Zero);

        Start();

        Assert.Equal(cash, master.cash);
        Assert.Equal(1, master.inventory["Food"]["Apple"]);
        Assert.Equal(1, master.bookProgress["Math Book"]);
        Assert.Equal(1, master.GetJob("Dishwasher").experience);
        Assert.Equal(8.08, master.GetJob("Dishwasher").hourlyRate);
        Assert.Equal("Dishwasher", master.currentJob);
        Assert.Equal(1, master.GetMajor("Business").credits);
        Assert.Equal(new[] { 0, 0, 0, 0, -1 }, master.furniture.Take(5).Select(f => f.level));
        Assert.Equal(1, master.furniture.First(f => f.furnitureName == "Barbell").currentProgress);
        Assert.Equal(6, master.energy.currentValue);
        Assert.Equal(employee, master.business.employees.Single().employeeName);
        Assert.Equal(stocks, master.stockMarket.GetCurrentStockList().Select(s => (s.ticker, s.price, s.sharesOwned)));
        Assert.Contains("Bookshelf/ItemEntry/progress: Progress\\n1/5", Do("click HouseFurniture Bookshelf"));
    }

    [Fact]
    public void APlayerAwayEarnsInterestForUpToAnHour()
    {
        Playing(1000);
        Do("wait 1", "click OpenBank", "type bankInput 1000", "click Deposit", "click Options", "click Save");
        SavedAgo(TimeSpan.FromHours(3));

        string shown = Start();

        // Three hours away is capped at one hour. Expected interest compounds 0.15% 120 times on
        // the $1000 deposit and credits 15% of the gain.
        double interest = (1000 * Math.Pow(1.0015, 120) - 1000) * 0.15;
        Assert.Contains("You earned $" + interest.ToString("#,0.##") + " from interest while you were gone!", shown);
        // The message rounds to "#,0.##", while the balance receives the interest floored to whole
        // cents.
        Assert.Equal(1000 + Math.Floor(interest * 100) / 100, master.bankBalance, 2);
        Do("click warningButton");
        Assert.False(ui.warningBox.activeSelf);
    }

    [Fact]
    public void ACorruptSaveOffersAForceLoadOfTheBackup()
    {
        Playing(700);
        Do("wait 1", "click Options", "click Save");
        // The second save, with cash at 800, leaves the earlier 700 save as the backup. Corrupting
        // the main file then makes the force load restore 700.
        master.AddCash(100);
        Do("click Save");
        File.WriteAllText(SavePath, "not a save");

        string shown = Start();

        Assert.Contains("warningBox/waringTitle: Data Error", shown);
        Assert.Contains("Force Load", shown);
        Do("click warningButton");
        Assert.Equal(700, master.cash);
        Assert.False(ui.warningBox.activeSelf);
        // The backup was made before any job was taken, so the restored player is jobless.
        Assert.Contains("Job/curJobDesc/jobName: Jobless!", Do("click OpenJob"));
        Do("wait 30");
        // After the force load, the next autosave rewrites a valid main save from the restored
        // state.
        Assert.Contains("<cash>700</cash>", File.ReadAllText(SavePath));
        // With no backup left, confirming the error must still end with a save file on disk.
        File.Delete(BackupPath);
        File.WriteAllText(SavePath, "not a save");
        Start();
        Do("click warningButton");
        Assert.True(File.Exists(SavePath));
    }

    [Fact]
    public void WithoutTheMainSaveTheNewestOtherSaveLoads()
    {
        Playing(300);
        Do("wait 1", "click Options", "click Save", "click Save");
        File.Delete(SavePath);
        SaveManager save = Object("Game").GetComponent<SaveManager>();
        Assert.Equal(300, save.LoadPlayer().cash);
        // After the backup is renamed, LoadPlayer still finds the only other XML file in the
        // directory.
        File.Move(BackupPath, Path.Combine(dir, "other.xml"));
        Assert.Equal(300, save.LoadPlayer().cash);
    }

    [Fact]
    public void AClockGoneBackStopsPlayAndSaving()
    {
        Playing(50);
        Do("wait 1", "click Options", "click Save");
        // A negative age dates the save an hour in the future, as if the device clock had gone
        // back.
        SavedAgo(TimeSpan.FromHours(-1));
        string saved = File.ReadAllText(SavePath);

        Assert.Contains("cheaterPanel/cheaterText:", Start());

        // The cheater panel hides the game's buttons, and the saved file must stay byte-for-byte
        // unchanged through an autosave interval.
        Assert.Contains("(no button OpenBank", Do("click OpenBank"));
        Do("wait 31");
        Assert.Equal(saved, File.ReadAllText(SavePath));
    }

    [Fact]
    public void PlayerDataTurnsIntoBytesAndBack()
    {
        Playing(42);
        Do("click OpenJobSearch", "click OpenTier1", "click jobButton Dishwasher", "wait 1", "click Options", "click Save");
        SaveManager save = Object("Game").GetComponent<SaveManager>();

        // The player data is turned into bytes and back, and must keep cash, job, job list length
        // and the five stocks.
        PlayerData back = save.GetPlayerDataFromBytes(save.GetPlayerBytes(master.playerData));

        Assert.Equal(42, back.cash);
        Assert.Equal("Dishwasher", back.currentJob);
        Assert.Equal(master.jobs.Count, back.jobs.Count);
        Assert.Equal(5, back.currentStocks.Count);
    }
}
