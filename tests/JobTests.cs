/*
 * Plays the job search and work: the tier, degree and criminal lists with their requirements, a
 * shift's pay, raise, energy and hunger, the alert for the next job, and a criminal shift's pay
 * and consequences under set seeds.
 */
using System.Linq;
using LifeSim;
using UnityEngine;
using Xunit;

public class JobTests : GameTest
{
    [Fact]
    public void JobSearchListsTheTiersDegreeAndCriminalJobsAndTellsTheRequirements()
    {
        Playing();
        Assert.Contains("Need 250 total exp.\\nNeed 2 intelligence.", Do("click OpenJobSearch", "click OpenTier2", "click jobButton Clerk"));
        Assert.Contains("Tier3/JobEntry/jobName: Manager", Do("click OpenTier3"));
        Assert.Contains("You get the job!", Do("click OpenTier1", "click jobButton Dishwasher"));
        Assert.Contains("You already have that\\njob!", Do("click jobButton Dishwasher"));
        Assert.Contains("Degree/JobEntry/jobName: Office Assistant", Do("click OpenDegree"));
        // Picking option 1 in the degree drop-down swaps the list to that option's jobs.
        Assert.Contains("Degree/JobEntry/jobName: IT Support", Do("pick degreeJobDropDown 1"));
        Assert.DoesNotContain("Office Assistant", Do("show Degree"));
        Assert.Contains("Need Associate's in Computer Science.", Do("click jobButton IT Support"));
        Assert.Contains("curJobDesc/jobRate: $10.5 to 19.5 / hr", Do("click OpenCrime", "click jobButton Pickpocket", "click OpenJob"));
    }

    [Fact]
    public void WorkPaysRaisesTheRateAndCostsEnergyAndHunger()
    {
        Playing();
        Assert.Contains("You don't have a job!", Do("click OpenJob", "click Work"));
        Do("click OpenJobSearch", "click OpenTier1", "click jobButton Dishwasher", "click OpenJob");
        // While a shift runs the Work button is not offered, so the second click finds none.
        Assert.Contains("(no button Work", Do("click Work", "click Work"));
        string shown = Do("wait 1.5");
        Assert.Contains("Top/cashText: $8\n", shown);
        Assert.Contains("Top/energyText: 9 / 10", shown);
        Assert.Contains("Top/hungerText: 45 / 50", shown);
        // One shift pays $8 and leaves the rate at 8.08.
        Assert.Contains("curJobDesc/jobRate: $8.08 / hr", shown);
        Assert.Contains("curJobDesc/jobExp: Exp: 1 / Total: 1", shown);
        Assert.True(ui.cashParticles.GetChild(0).gameObject.activeSelf);
        // Leaving for another menu and coming back while the cash particles play must not throw.
        Assert.DoesNotContain("[exception]", Do("click OpenStore", "click OpenJob", "wait 1.5"));
        Assert.False(ui.cashParticles.GetChild(0).gameObject.activeSelf);
        master.AddEnergy(-9);
        // From 9 energy, taking 9 leaves 0, and work is refused.
        Assert.Contains("Too tired!", Do("click Work"));
    }

    [Fact]
    public void TheNextJobAlertShowsOnceItsRequirementsAreMetAndJobSearchClearsIt()
    {
        Playing();
        Do("click OpenJobSearch", "click OpenTier1", "click jobButton Dishwasher", "click OpenJob");
        master.totalExp = 48;
        Do("click Work", "wait 1.5");
        Assert.False(ui.nextJobAlert.activeSelf);
        Do("click Work", "wait 1.5");
        // Total exp of 48 plus one per shift reaches 50 on the second shift, the first time the
        // alert shows.
        Assert.True(ui.nextJobAlert.activeSelf);
        Do("click OpenJobSearch");
        Assert.False(ui.nextJobAlert.activeSelf);
        Assert.Equal("Waiter", master.jobs[master.nextJob].label);
    }

    /// <summary>
    /// The criminal job's risk is raised to 1000 so that every shift has a consequence, and the
    /// stand-in's random is seeded for each one.
    /// </summary>
    [Theory]
    [InlineData(2, "You've been stabbed!")]
    [InlineData(1, "You've been shot!")]
    [InlineData(0, "Arrested!")]
    public void CrimePaysWithinItsRangeAndCanEndStabbedShotOrArrested(int seed, string consequence)
    {
        Playing(100);
        int index = master.jobDictionary["Pickpocket"];
        Job pickpocket = master.jobs[index];
        pickpocket.data.schoolReq.credits = 1000;
        // Experience of 5 lets the arrest case show that an arrest resets it to 0.
        pickpocket.experience = 5;
        master.jobs[index] = pickpocket;
        Do("click OpenJobSearch", "click OpenCrime", "click jobButton Pickpocket", "click OpenJob", "click Work");
        // The seed is set after Work is clicked and before the shift's wait, so it decides that
        // shift's roll.
        UnityEngine.Random.InitState(seed);
        string shown = Do("wait 1.5");
        Assert.Contains(consequence, shown);
        // A stab leaves 5 hp and a shot leaves 1.
        if (consequence == "You've been stabbed!")
            Assert.Equal(5, master.hp.currentValue);
        if (consequence == "You've been shot!")
            Assert.Equal(1, master.hp.currentValue);
        if (consequence == "Arrested!")
        {
            Assert.Equal(0, master.GetJob("Pickpocket").experience);
            // An arrest halves the cash after pay: (100 + 10.5) / 2 = 55.25 at the lowest pay and
            // (100 + 19.5) / 2 = 59.75 at the highest.
            Assert.InRange(master.cash, (100 + 10.5) / 2, (100 + 19.5) / 2);
        }
        else
            Assert.InRange(master.cash, 100 + 10.5, 100 + 19.5);
    }
}
