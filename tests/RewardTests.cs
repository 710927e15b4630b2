/*
 * Drives the reward features through the game's command interface and checks both the rendered UI
 * text and the state on master. The features covered are the life reset, the cash shop, ad boosts,
 * Google Play reporting and death. Each test sets up a running game with Playing, sends clicks and
 * waits through Do, and reads the text that Do returns. The Console helper captures what the Play
 * Games calls write to standard output.
 */
using System;
using System.IO;
using GooglePlayGames;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class RewardTests : GameTest
{
    /// <summary>
    /// Swaps Console.Out for a StringWriter while the action runs, then puts the previous writer
    /// back. Output is returned as a string, so tests can assert on calls that print rather than
    /// update the UI.
    /// </summary>
    string Console(Action action)
    {
        TextWriter before = System.Console.Out;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        action();
        System.Console.SetOut(before);
        return output.ToString();
    }

    [Fact]
    public void StatsShowTheLifeAndAResetTradesItForAMultiplier()
    {
        // Starts with 10 trillion cash, which is the lifetime total shown below; the 2-second wait
        // accounts for the play time of 00:00:00:02.
        Playing(1e13);
        string shown = Do("click OpenJobSearch", "click OpenTier1", "click jobButton Dishwasher", "wait 2", "click OpenStats");
        Assert.Contains("Stats/lifetimeCashText: Lifetime Cash\\n$10.00 Trillion", shown);
        Assert.Contains("Stats/playTimeText: Total Play Time: 00:00:00:02", shown);
        Assert.Contains("Stats/vitalityText: Vitality: 0", shown);
        Assert.Contains("Stats/multiplierText: Reset for an additional 300.00 multiplier!", shown);
        Assert.Contains("Are you sure you want to reset all of your progress for an additional 300.00 multiplier?", Do("click ResetLife"));
        shown = Do("click warningButton");
        Assert.Contains("Life reset! Good luck!", shown);
        Assert.Contains("Top/cashText: $0", shown);
        Assert.Contains("Stats/currentMultiplierText: Current Multiplier: 300.00", shown);
        // After the reset the multiplier is 300, and the Dishwasher base of 8 is scaled by
        // multiplier plus one: 8 × 301 = 2408. The cash shop test matches this with 8 × (5 + 1).
        Assert.Equal(8 * 301, master.GetJob("Dishwasher").hourlyRate);
        master.AddCash(1000);
        // Cash is added after the reset, so the barbell upgrade and one workout prove the house
        // still works in the new life.
        Assert.Contains("Progress 1/2.", Do("click OpenHouse", "click OpenFurniture", "click upgradeButton Barbell", "click HouseFurniture Barbell", "wait 1.5"));
    }

    [Fact]
    public void TheCashShopShowsItsAmountsAndGrantsOnlyPaidPurchases()
    {
        Playing();
        string shown = Do("click OpenCashShop");
        Assert.Contains("CashShop/tier1/labelText: $25,000", shown);
        Assert.Contains("CashShop/tier4/descriptionText: $400,000 in-game cash.", shown);
        Assert.Contains("Coming soon!", Do("click ComingSoon"));
        // Until the store reports the purchase as paid, these clicks must leave cash and
        // multiplier at zero.
        Do("click cashtier1", "click mult4");
        Assert.Equal(0, master.cash);
        Assert.Equal(0, master.multiplier);

        PurchasingStore.SetPaid(true);
        Assert.Contains("Thank you for your purchase!", Do("click cashtier2"));
        Assert.Equal(60000, master.cash);
        Assert.Contains("CashShop/tier1/labelText: $25,000", Do("show tier1"));
        Assert.Contains("Your multiplier has increased by\\n5.00!", Do("click mult3"));
        Assert.Equal(5, master.multiplier);
        // The jobless player's rate stays $0, while the Dishwasher rate in the job list already
        // reflects the new multiplier.
        Assert.Contains("Job/curJobDesc/jobRate: $0 / hr", Do("click OpenJob", "show curJobDesc"));
        Assert.Equal(8 * 6, master.GetJob("Dishwasher").hourlyRate);
    }

    [Fact]
    public void AWatchedAdBoostsEarningsForFiveMinutes()
    {
        Playing();
        Do("click OpenJobSearch", "click OpenTier1", "click jobButton Dishwasher", "click OpenJob");
        Assert.Contains("Would you like to watch a short 30 second ad", Do("click adsButton"));
        string shown = Do("click warningButton");
        Assert.Contains("Thank you for your support!\\nEnjoy!", shown);
        // The boost raises the $8 base rate to $12, and the single shift below earns exactly that
        // 12.
        Assert.Contains("Job/curJobDesc/jobRate: $12 / hr", shown);
        Assert.False(ui.adsButton.interactable);
        Do("click Work", "wait 1.5");
        Assert.Equal(12, master.cash);
        shown = Do("wait 300");
        Assert.Contains("Cash boost has ended!", shown);
        // Five minutes later the rate is back to unboosted, and the shift worked earlier has
        // raised it from 8 to 8.08.
        Assert.Contains("Job/curJobDesc/jobRate: $8.08 / hr", shown);
        Assert.True(ui.adsButton.interactable);
    }

    [Theory]
    [InlineData(ShowResult.Skipped, "You skipped the ad.")]
    [InlineData(ShowResult.Failed, "Ad failed. Please try again.")]
    public void AnAdNotWatchedGivesNoBoost(ShowResult result, string message)
    {
        Playing();
        // The ad outcome is forced, so a skipped or failed ad shows its message and must leave
        // boosting off.
        Advertisement.result = result;
        Assert.Contains(message, Do("click adsButton", "click warningButton"));
        Assert.False(master.boosting);
    }

    [Fact]
    public void SignedInMilestonesUnlockAchievementsAndTheLifeScoreIsPosted()
    {
        Assert.True(Object("Game").GetComponent<PlayGamesHandler>().authenticated);
        Playing();
        Do("click OpenJobSearch", "click OpenTier1", "click jobButton Dishwasher");
        master.AddCash(1000);
        Assert.Contains("ACHIEVEMENT_ID_FIRST_JOB", PlayGamesPlatform.Instance.achievements.Keys);
        Assert.Contains("ACHIEVEMENT_ID_THOUSANDAIRE", PlayGamesPlatform.Instance.achievements.Keys);
        // A wait past 30 seconds is what gets the life score posted to the leaderboard.
        Do("wait 31");
        Assert.Contains("LEADERBOARD_ID_LIFE_SCORE", PlayGamesPlatform.Instance.scores.Keys);
        // These buttons print what they open, so the captured output must name the achievement and
        // the leaderboard.
        Assert.Contains("ACHIEVEMENT_ID_THOUSANDAIRE", Console(() => Do("click OpenStats", "click Achievements")));
        Assert.Contains("LEADERBOARD_ID_LIFE_SCORE", Console(() => Do("click Leaderboard")));
    }

    [Fact]
    public void WithoutSignInNothingIsReportedAndTheUiSaysSo()
    {
        // Sign-in is set to fail before Start re-runs the game, so the handler starts
        // unauthenticated.
        PlayGamesPlatform.signInSucceeds = false;
        Start();
        Playing();
        Do("click OpenJobSearch", "click OpenTier1", "click jobButton Dishwasher");
        Assert.Empty(PlayGamesPlatform.Instance.achievements);
        Assert.Contains("You're not connected to Google Play.", Do("click OpenStats", "click Achievements"));
        Assert.Contains("You're not connected to Google Play.", Do("wait 2", "click Leaderboard"));
    }

    [Fact]
    public void DyingHalvesMoneyAndSkillsBehindItsPrompt()
    {
        Playing(1000);
        master.bankBalance = 400;
        master.vitality = 4;
        master.charisma = 3;
        Do("click OpenJobSearch", "click OpenTier1", "click jobButton Dishwasher", "click OpenJob", "click Work", "wait 1.5");
        master.hunger.currentValue = 0;
        master.hp.currentValue = 1;
        string shown = Do("click Work", "wait 1.5");
        Assert.Contains("warningBox/waringTitle: Oh No!", shown);
        // The first shift earns 8 and raises the rate to 8.08, and the second shift earns 8.08
        // before death halves the total: (1000 + 8 + 8.08) × 0.5 = 508.04.
        Assert.Equal(Math.Round((1000 + 8 + 8.08) * 0.5, 2), master.cash);
        Assert.Equal(200, master.bankBalance);
        // Vitality and charisma are halved too: 4 goes to 2, and 3 lands on 2.
        Assert.Equal(2, master.vitality);
        Assert.Equal(2, master.charisma);
        Assert.Equal(0, master.GetJob("Dishwasher").experience);
        // Death also resets job experience and restores hp to 6 of a new maximum of 12, with
        // hunger at 25.
        Assert.Equal(6, master.hp.currentValue);
        Assert.Equal(25, master.hunger.currentValue);
        Assert.Equal(12, master.hp.maxValue);
        Do("click warningButton");
        Assert.False(ui.warningBox.activeSelf);
    }
}
