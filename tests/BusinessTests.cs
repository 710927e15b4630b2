/*
 * Runs a business through the start's commands: opening it for a fee, hiring, rejecting and firing
 * applicants, its pay each second, and what it earns while the save is old.
 */
using System;
using System.Linq;
using GooglePlayGames;
using Xunit;

public class BusinessTests : GameTest
{
    /// <summary>
    /// Reads the names of one list's employee entries out of a printout, taking the text after the
    /// first ": " on each line whose path holds that list's name.
    /// </summary>
    string[] Names(string shown, string list)
    {
        return shown.Split('\n').Where(l => l.Contains(list + "/EmployeeEntry/employeeName: ")).Select(l => l.Substring(l.IndexOf(": ") + 2)).ToArray();
    }

    [Fact]
    public void ABusinessOpensForAFeeHiresRejectsAndFiresAndPaysEverySecond()
    {
        Playing(1000);
        Assert.Contains("Not enough cash!", Do("click OpenBusiness", "click StartBusiness"));
        master.AddCash(19000);
        string[] applicants = Names(Do("click StartBusiness", "click OpenHire"), "Hire");
        // Opening takes 5,000: 1,000 + 19,000 - 5,000 = 15,000.
        Assert.Equal(15000, master.cash);
        Assert.Equal(3, applicants.Length);
        Assert.Contains("ACHIEVEMENT_ID_BUSINESS", PlayGamesPlatform.Instance.achievements.Keys);
        Assert.Equal(applicants.Skip(1), Names(Do("click Reject " + applicants[0]), "Hire"));
        string shown = Do("click hire " + applicants[1]);
        LifeSim.Employee hired = master.business.employees.Single();
        Assert.Equal(applicants[1], hired.employeeName);
        Assert.Equal(15000 - hired.cost, master.cash, 2);
        Assert.Contains("openPanel/totalSpentText: Total Spent: $" + (5000 + hired.cost).ToString("#,0.##"), shown);
        // Each hire adds five times its effectiveness per second, and a one-second wait adds that
        // amount rounded to cents.
        double perSecond = hired.effectiveness * 5;
        Assert.Contains("openPanel/cashPerSecText: $" + perSecond.ToString("#,0.##") + " / sec", shown);
        double before = master.cash;
        Do("wait 1");
        Assert.Equal(before + Math.Round(perSecond, 2), master.cash, 2);
        Assert.Contains("Staff/EmployeeEntry/employeeCost: Fire: $", Do("click OpenStaff"));
        before = master.cash;
        Do("click Fire " + applicants[1]);
        Assert.Empty(master.business.employees);
        Assert.Equal(before - hired.severance, master.cash, 2);
        Do("click OpenHire", "click Reject");
        // After a reject, a hire and another reject have thinned it, the hire list shows three
        // applicants again.
        Assert.Equal(3, Names(Do("show Hire"), "Hire").Length);
    }

    [Fact]
    public void TheBusinessEarnsAPartOfItsIncomeWhileThePlayerIsAway()
    {
        Playing(20000);
        string[] applicants = Names(Do("click OpenBusiness", "click StartBusiness", "click OpenHire"), "Hire");
        Do("click hire " + applicants[0], "wait 1", "click Options", "click Save");
        double perSecond = master.bus.GetCashPerSec();
        double cash = master.cash;
        SavedAgo(TimeSpan.FromHours(5));

        string shown = Start();

        // Five hours away is paid as one hour only, at 15% of the rate: at $4 a second that is 4 ×
        // 3600 × 0.15 = $2,160.
        double offline = perSecond * 3600 * 0.15;
        Assert.Contains("warningBox/waringTitle: Welcome!", shown);
        Assert.Contains("You earned $" + offline.ToString("#,0.##"), shown);
        Assert.Equal(cash + Math.Round(offline, 2), master.cash, 2);
        Assert.Equal(1, master.business.employees.Count);
    }
}
