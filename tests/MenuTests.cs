/*
 * Walks the tutorial with Next and Skip, opens and closes menus with their highlights, and checks
 * that the music and direct-deposit options come back from the save after a restart.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void NextWalksTheTutorialToItsEnd()
    {
        string shown = "";
        for (int i = 0; i < 15; i++)
            shown += Do("click Next");
        Assert.Contains("tutorialPanel/tutorialText: This is your business. You don't start off with one, but you can open one for a fee.", shown);
        Assert.Contains("tutorialPanel/progressText: Great!", shown);
        Assert.True(ui.tutorialHighlights[14].gameObject.activeSelf);
        Assert.True(ui.blocker.activeSelf);
        Do("click Next");
        // The last Next closes the panel and the blocker and leaves no yellow highlight.
        Assert.False(ui.tutorialPanel.activeSelf);
        Assert.False(ui.blocker.activeSelf);
        Assert.DoesNotContain(ui.tutorialHighlights, h => h.gameObject.activeSelf && h.color.Equals(Color.yellow));
    }

    [Fact]
    public void SkipLeavesTheTutorialAndItsHighlight()
    {
        Do("click Next", "click Next", "click Next");
        Assert.True(ui.tutorialHighlights[2].gameObject.activeSelf);
        // During the tutorial the bank button is not offered.
        Assert.Contains("(no button OpenBank", Do("click OpenBank"));
        Do("click Skip");
        Assert.False(ui.tutorialPanel.activeSelf);
        Assert.False(ui.tutorialHighlights[2].gameObject.activeSelf);
        Assert.Contains("Bank/bankBalance: Balance: $0", Do("click OpenBank"));
    }

    [Fact]
    public void MenusOpenOneAtATimeWithTheirHighlightsAndClose()
    {
        Playing();
        // Indexes 0, 2 and 11 of menuObjects are the house, bank and fridge.
        Menu house = ui.menuObjects[0], bank = ui.menuObjects[2], fridge = ui.menuObjects[11];
        Assert.True(house.gameObject.activeSelf);
        Do("click OpenFridge", "click OpenBank");
        Assert.True(bank.gameObject.activeSelf && bank.associatedHighlight.activeSelf);
        Assert.False(house.gameObject.activeSelf || house.associatedHighlight.activeSelf);
        // The fridge is still open after the bank has opened and closed the house.
        Assert.True(fridge.gameObject.activeSelf);
        Assert.Contains("Menus/House/Fridge/foodMultText: 1x", Do("click OpenHouse"));
        Do("click CloseFridge");
        Assert.False(fridge.gameObject.activeSelf);
        Do("click CloseHouse");
        Assert.False(house.gameObject.activeSelf || house.associatedHighlight.activeSelf);
        // Direct deposit starts off.
        Assert.Contains("optionsPanel/DDToggle: Direct Deposit: Off", Do("click Options"));
        Assert.True(ui.optionsHighlight.activeSelf);
        Do("click Options");
        // A second Options click closes the panel and its highlight.
        Assert.False(ui.optionsPanel.activeSelf || ui.optionsHighlight.activeSelf);
    }

    [Fact]
    public void MusicAndDirectDepositAreKeptInTheSave()
    {
        Playing();
        string shown = Do("click Options", "click ToggleMusic", "click ToggleDD");
        Assert.Contains("optionsPanel/musicToggle: Music: Off", shown);
        Assert.Contains("optionsPanel/DDToggle: Direct Deposit: On", shown);
        Assert.True(ui.juke.mute);
        Do("wait 1", "click Save");
        // Stamps the save with the present time, so the restart finds no time away.
        SavedAgo(TimeSpan.Zero);

        Start();

        shown = Do("click Options");
        Assert.Contains("optionsPanel/musicToggle: Music: Off", shown);
        Assert.Contains("optionsPanel/DDToggle: Direct Deposit: On", shown);
        Assert.True(ui.juke.mute && master.directDepost);
        Assert.Contains("optionsPanel/musicToggle: Music: On", Do("click ToggleMusic"));
    }
}
