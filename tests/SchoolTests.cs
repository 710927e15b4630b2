/*
 * Checks school classes and degree progress. SetCredits jumps a major to just below a degree
 * threshold, so a single class crosses it. The tests then read the UI text, effects and Play Games
 * achievements that follow.
 */
using GooglePlayGames;
using LifeSim;
using Xunit;

public class SchoolTests : GameTest
{
    /// <summary>
    /// Writes the edited major back at its index in master.majors, so the list holds the new credit
    /// count.
    /// </summary>
    void SetCredits(string majorName, double credits)
    {
        Major major = master.GetMajor(majorName);
        major.credits = credits;
        master.majors[master.GetMajorIndex(majorName)] = major;
    }

    [Fact]
    public void ClassesCostCashAndEnergyAndEarnCreditsUpToADegree()
    {
        Playing(1000);
        Assert.Contains("School/MajorEntry/majorName: Business ($100/class)", Do("click OpenSchool"));
        // Computer needs 2 intelligence, which a new player lacks.
        Assert.Contains("Need 2 intelligence.", Do("click majorButton Computer", "click Attend"));
        string shown = Do("click CloseSchoolPanel", "click majorButton Business", "click Attend", "wait 1.5");
        // One class costs $100 and one energy and earns one credit.
        Assert.Contains("Top/cashText: $900", shown);
        Assert.Contains("Top/energyText: 9 / 10", shown);
        Assert.Contains("curMajorDesc/credits: 1 credits - Undergrad", shown);
        Assert.True(ui.schoolParticles.GetChild(0).gameObject.activeSelf);
        // Reselecting the current major mid-class must not throw.
        Assert.DoesNotContain("[exception]", Do("click CloseSchoolPanel", "click majorButton Business", "wait 1.5"));
        SetCredits("Business", 99);
        // From 99 credits, one class reaches 100, the Associate's threshold.
        shown = Do("click Attend", "wait 1.5");
        Assert.Contains("You graduated!\\nEarned:\\nAssociate's in Business!", shown);
        Assert.Contains("curMajorDesc/description: Next: Bachelor's - 250 credits", shown);
        Assert.True(ui.fireworks.isPlaying);
        master.cash = 50;
        Assert.Contains("Not enough money!", Do("click Attend"));
        master.cash = 1000;
        master.AddEnergy(-10);
        Assert.Contains("Too tired!", Do("click Attend"));
    }

    [Fact]
    public void EachDegreeLevelUnlocksItsAchievementUpToTheDoctorate()
    {
        Playing(10000);
        Do("click OpenSchool", "click majorButton Business");
        // Each value is one credit short of 100, 250, 500 and 800, so four classes earn all four
        // degrees.
        foreach (double credits in new double[] { 99, 249, 499, 799 })
        {
            SetCredits("Business", credits);
            Do("click Attend", "wait 1.5");
        }
        Assert.Contains("Completed!", Do("show curMajorDesc"));
        foreach (string degree in new[] { "ASSOCIATES", "BACHELORS", "MASTERS", "DOCTORATE" })
            Assert.Contains("ACHIEVEMENT_ID_" + degree, PlayGamesPlatform.Instance.achievements.Keys);
    }
}
