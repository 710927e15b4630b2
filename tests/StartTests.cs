/*
 * Checks that a fresh start shows the tutorial with five distinct stocks, and that a save loads
 * back with its cash and without the tutorial.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void NewGameStartsTheTutorialWithFiveStocksAndASaveLoadsBack()
    {
        Assert.DoesNotContain(Engine.Roots, r => r.name == "Loading");
        Assert.True(ui.tutorialPanel.activeSelf);
        Assert.Equal(5, master.stockMarket.GetCurrentStockList().Select(s => s.ticker).Distinct().Count());
        Playing(1234.5);
        Do("wait 1", "click Options", "click Save");
        SavedAgo(TimeSpan.Zero);

        string shown = Start();

        // The cash text uses thousands separators and drops the trailing zero of 1234.50.
        Assert.Contains("Top/cashText: $1,234.5", shown);
        Assert.False(ui.tutorialPanel.activeSelf);
    }
}
