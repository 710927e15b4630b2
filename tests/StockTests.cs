/*
 * Checks the stock market's chart, its timed price updates and buying and selling from the chart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StockTests : GameTest
{
    /// <summary>
    /// Counts only the children named "Segment", since the chart has other children.
    /// </summary>
    int Segments()
    {
        Transform chart = master.stockMarket.stockGraph.transform;
        return Enumerable.Range(0, chart.childCount).Count(i => chart.GetChild(i).name == "Segment");
    }

    [Fact]
    public void StocksMoveEveryTenSecondsAndTradeFromTheirChart()
    {
        Playing(100000);
        var stocks = master.stockMarket.GetCurrentStockList();
        Do("click OpenStocks", "wait 1");
        int hours = stocks[0].hourPrices.Count;
        // The chart draws one segment between each pair of adjacent points, so N prices give N − 1
        // segments.
        Assert.Equal(stocks[0].hourPrices.Count - 1, Segments());
        Do("wait 10");
        Assert.NotEqual(hours, stocks[0].hourPrices.Count);
        Assert.Contains("Stocks/timeToggleText: 1 week", Do("click ToggleTime"));
        // One week draws 6 segments, for 7 points, and one month draws 29, for 30 points.
        Assert.Equal(6, Segments());
        Assert.Contains("Stocks/timeToggleText: 1 month", Do("click ToggleTime"));
        Assert.Equal(29, Segments());
        Assert.Contains("Stocks/tickerText: " + stocks[1].ticker, Do("click NextStock"));
        // Stepping back twice from index 1 wraps around to the last of the five stocks.
        Assert.Contains("Stocks/tickerText: " + stocks[4].ticker, Do("click PrevStock", "click PrevStock"));
        Assert.Contains("Please input a value.", Do("click BuyStock"));
        Assert.Contains("Please input a value greater than 0.", Do("type stockInput 0", "click BuyStock"));
        Assert.Contains("Not enough money!", Do("type stockInput 100000", "click BuyStock"));
        Assert.Contains("Owned:\\n10", Do("type stockInput 10", "click BuyStock"));
        // The cost of the 10 shares is rounded to cents before it is subtracted.
        Assert.Equal(100000 - System.Math.Round(10 * stocks[4].price, 2), master.cash, 2);
        Assert.Contains("Not enough shares!", Do("type stockInput 11", "click SellStock"));
        // Selling 11 of 10 shares is refused, and selling 4 leaves 6.
        Assert.Contains("Owned:\\n6", Do("type stockInput 4", "click SellStock"));
    }
}
