/*
 * Simulates a set of randomly priced stocks and charts the selected one on a graph image. GetNext
 * is the single price step: it moves the price along a random up or down trend and files it into a
 * rolling history of up to 24 hourly and 30 daily prices. MoveAllStocks advances every stock by
 * one step, and DrawLine maps the day, week or month view onto the corners measured in Start.
 * Buying and selling read a share count from the input field, settle cash through Master and write
 * the changed Stock back into its list slot.
 */
using LifeSim;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class StockMarket : MonoBehaviour
{
    public Master master;
    private List<Stock> stocks = new List<Stock>();
    /// <summary>
    /// Index of the stock shown and traded; CycleStocks keeps it inside the list bounds.
    /// </summary>
    private int currentStock;

    public SimpleUILine graphLine;
    public Image stockGraph;
    /// <summary>
    /// Corners of the graph image in its local space, read once in Start; DrawLine maps each price
    /// into this rectangle.
    /// </summary>
    private float xMin;
    private float xMax;
    private float yMin;
    private float yMax;

    public Text timeToggleText;
    public Text tickerText;
    public List<Text> priceTexts = new List<Text>();
    /// <summary>
    /// 0 is the day view of hourly prices, 1 the week view of the last 7 daily prices, 2 the month
    /// view of all 30.
    /// </summary>
    private int timeState;
    public Text currentPrice;
    public InputField stockInput;

    private string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    /// <summary>
    /// Never cleared, so tickers stay unique across ResetStocks calls as well.
    /// </summary>
    private List<string> usedTickers = new List<string>();
    /// <summary>
    /// GetRandomStock draws again while a ticker is in this list or already used.
    /// </summary>
    private List<string> bannedTickers = new List<string>
    {
        "FUK","SHT","ASS","CNT","FUC","STD","PCP","DMT","PIS","DIK","DIC","SEX","TIT","COK","KOK","CUK","VAG","KOC","COC"
    };

    private void Start()
    {
        // GetLocalCorners fills bottom-left, top-left, top-right, bottom-right, so index 0 gives
        // the minimums and index 2 the maximums.
        Vector3[] localCorners = new Vector3[4];
        stockGraph.rectTransform.GetLocalCorners(localCorners);
        xMin = localCorners[0].x;
        xMax = localCorners[2].x;
        yMin = localCorners[0].y;
        yMax = localCorners[2].y;
    }

    public void Initialize(List<Stock> stockList)
    {
        // The caller's list itself is kept, not a copy, so later price moves and trades show up in
        // it too.
        stocks = stockList;
    }

    public void InitialDraw()
    {
        // Drawing waits 0.5 seconds through Invoke; DrawInvoke then charts the current stock and
        // sets its ticker label.
        Invoke("DrawInvoke", 0.5f);
    }

    private void DrawInvoke()
    {
        DrawLine(stocks[currentStock], timeState);
        tickerText.text = stocks[currentStock].ticker;
    }

    public void MoveAllStocks()
    {
        for (int i = 0; i < stocks.Count; i++)
        { 
            // Each result is written back into its slot, and only the selected stock is redrawn
            // afterwards.
            stocks[i] = GetNext(stocks[i]);
        }

        DrawLine(stocks[currentStock], timeState);
    }

    public List<Stock> GetCurrentStockList()
    {
        return stocks;
    }

    public void GenerateNewStocks(int amt)
    {
        // Every new stock is run through 721 price steps by GetRandomStock, so amt stocks cost amt
        // × 721 steps.
        for (int i = 0; i < amt; i++)
        {
            stocks.Add(GetRandomStock());
        }
    }

    public void ToggleTime()
    {
        timeState++;
        if(timeState == 3)
        {
            timeState = 0;
        }

        timeToggleText.text = timeState == 0 ? "1 day" : timeState == 1 ? "1 week" : "1 month";
        DrawLine(stocks[currentStock], timeState);
    }

    public void CycleStocks(int move)
    {
        // An index past either end jumps to the opposite end instead of wrapping by modulo; with 5
        // stocks, index 4 plus 1 gives 0 and index 0 minus 1 gives 4.
        currentStock += move;
        if(currentStock < 0)
        {
            currentStock = stocks.Count - 1;
        }
        if(currentStock > stocks.Count - 1)
        {
            currentStock = 0;
        }
        tickerText.text = stocks[currentStock].ticker;
        DrawLine(stocks[currentStock], timeState);
    }

    public void BuyStock()
    {
        if (stockInput.text != string.Empty)
        {
            Stock stock = stocks[currentStock];
            // Non-numeric or out-of-range input reads as 0.
            long amt = 0;
            long.TryParse(stockInput.text, out amt);
            if (amt > 0)
            {
                // Example: 10 shares at 12.50 cost 125, allowed only when Master holds at least
                // 125 cash.
                if (amt * stock.price <= master.cash)
                {
                    master.AddCash(-amt * stock.price);

                    // sharesOwned is raised before averaging, so sharesOwned − amt below is the
                    // old holding: 10 shares at 20 plus 5 bought at 26 give (200 + 130) / 15 = 22.
                    stock.sharesOwned += amt;

                    // Purchase price is averaged over the shares owned.
                    stock.purchasePrice = (stock.purchasePrice * (stock.sharesOwned - amt) + stock.price * amt) / stock.sharesOwned;

                    // Prices above 0.1 show two decimals and smaller ones three, so 0.045 shows as
                    // 0.045 rather than 0.05.
                    if (stock.price > 0.1f) { currentPrice.text = "Current:\n" + stock.price.ToString("n2") + "\nOwned:\n" + stock.sharesOwned.ToString(); }
                    else { currentPrice.text = "Current:\n" + stock.price.ToString("n3") + "\nOwned:\n" + stock.sharesOwned.ToString(); }

                    stocks[currentStock] = stock;
                }
                else
                {
                    master.ui.Message("Not enough money!", 1);
                }
            }
            else
            {
                master.ui.Message("Please input a value greater than 0.", 1);
            }
        }
        else
        {
            master.ui.Message("Please input a value.", 1);
        }
        // The input is cleared on every path, whether the trade went through or a message was
        // shown.
        stockInput.text = string.Empty;
    }

    public void SellStock()
    {
        if (stockInput.text != string.Empty)
        {
            Stock stock = stocks[currentStock];
            long amt = 0;
            long.TryParse(stockInput.text, out amt);
            if (amt > 0)
            {
                if (amt <= stock.sharesOwned)
                {
                    // Passes the sale proceeds and the cost of the sold shares at the average
                    // price: selling 5 at 30 with an average of 22 passes 150 and 110.
                    master.AddCashFromStockSale(amt * stock.price,amt * stock.purchasePrice);

                    // purchasePrice stays as it is; once all shares are sold, the next purchase
                    // averages with a weight of 0 and takes its own price.
                    stock.sharesOwned -= amt;
                    if (stock.price > 0.1f) { currentPrice.text = "Current:\n" + stock.price.ToString("n2") + "\nOwned:\n" + stock.sharesOwned.ToString(); }
                    else { currentPrice.text = "Current:\n" + stock.price.ToString("n3") + "\nOwned:\n" + stock.sharesOwned.ToString(); }

                    stocks[currentStock] = stock;
                }
                else
                {
                    master.ui.Message("Not enough shares!", 1);
                }
            }
            else
            {
                master.ui.Message("Please input a value greater than 0.", 1);
            }
        }
        else
        {
            master.ui.Message("Please input a value.", 1);
        }
        stockInput.text = string.Empty;
    }

    private void DrawLine(Stock s, int state)
    {
        int count = 0;
        List<float> prices = new List<float>();
        // Bounds come from the current stock; every caller passes that same stock as s.
        float min = FindPriceMin(stocks[currentStock], state);
        float max = FindPriceMax(stocks[currentStock], state);

        if(state == 0)
        {
            // count sets the x spacing, not the number of points, so a day holding 6 hourly prices
            // fills only the first 5/23 of the width.
            count = 24;
            prices = s.hourPrices;
        }
        else if(state == 1)
        {
            count = 7;
            // Indexes 23 to 29 are the last 7 of 30 daily prices; a list shorter than 30 makes
            // GetRange throw.
            prices = s.dayPrices.GetRange(23,7);
        }
        else if(state == 2)
        {
            count = 30;
            prices = s.dayPrices;
        }

        // Pads the range by 5% each way, so 100 to 200 becomes 95 to 210, and a single flat price
        // still gives max above min.
        min = min - (min / 20f);
        max = max + (max / 20f);

        SetChartPrices(min, max);

        if (s.price > 0.1f) { currentPrice.text = "Current:\n" + s.price.ToString("n2") + "\nOwned:\n" + s.sharesOwned.ToString(); }
        else { currentPrice.text = "Current:\n" + s.price.ToString("n3") + "\nOwned:\n" + s.sharesOwned.ToString(); }

        Vector2[] points = new Vector2[prices.Count];
        for(int i = 0; i < prices.Count; i++)
        {
            // Example: with xMin −100, xMax 100 and count 7, point 3 sits at −100 + 3 × 200/6 = 0;
            // a price equal to the padded min lands on yMin, the padded max on yMax.
            points[i] = new Vector2(xMin + i * ((xMax - xMin) / (count - 1)), yMin + (yMax - yMin) * ((prices[i] - min) / (max - min)));
        }

        graphLine.SetPoints(points);
    }

    private void SetChartPrices(float min, float max)
    {
        float value = min;
        // Labels start at min and rise by one step each, so the highest label stays one step under
        // max: 95 to 210 with 5 labels gives 95, 118, 141, 164, 187.
        float inc = (max - min) / priceTexts.Count;

        for(int i = 0; i < priceTexts.Count; i++)
        {
            if(value > 0.1f) { priceTexts[i].text = value.ToString("n2"); }
            else { priceTexts[i].text = value.ToString("n3"); }
            value += inc;
        }
    }

    private float FindPriceMin(Stock s, int state)
    {
        if(state == 0)
        {
            // Min and Max need at least one price; GetNext always leaves at least one in
            // hourPrices.
            return s.hourPrices.Min();
        }
        else if(state == 1)
        {
            return s.dayPrices.GetRange(23,7).Min();
        }
        else if(state == 2)
        {
            return s.dayPrices.Min();
        }
        else
        {
            return 0;
        }
    }

    private float FindPriceMax(Stock s, int state)
    {
        if (state == 0)
        {
            return s.hourPrices.Max();
        }
        else if(state == 1)
        {
            return s.dayPrices.GetRange(23,7).Max();
        }
        else if(state == 2)
        {
            return s.dayPrices.Max();
        }
        else
        {
            return 0;
        }
    }

    private Stock GetRandomStock()
    {
        Stock s = new Stock();

        s.dayPrices = new List<float>();
        s.hourPrices = new List<float>();
        // Unity's float Range includes both ends, so the start price lies between 5 and 500.
        s.price = Random.Range(5f, 500f);
        s.ticker = GetRandomTicker();
        while(usedTickers.Contains(s.ticker) || bannedTickers.Contains(s.ticker))
        {
            s.ticker = GetRandomTicker();
        }
        usedTickers.Add(s.ticker);

        // Tracing the bucketing below, 721 steps leave dayPrices with 30 entries and hourPrices
        // with just 1, started on the last step.
        for (int i = 0; i < (30 * 24) + 1; i++)
        {
            s = GetNext(s);
        }

        return s;
    }

    private string GetRandomTicker()
    {
        // The integer Range excludes its upper bound, so each letter index runs 0 to 25.
        return alphabet[Random.Range(0, alphabet.Length)].ToString() + alphabet[Random.Range(0, alphabet.Length)].ToString() + alphabet[Random.Range(0, alphabet.Length)].ToString();
    }

    private Stock GetNext(Stock s)
    {
        // One draw decides whether a running trend continues or, when none runs, which way the
        // next one goes.
        float rand = Random.value;

        // A running trend continues with probability trendWeight, which falls by up to 0.1 per
        // step so trends die out; a step moves the price by up to about 1/300 of itself, e.g. 200
        // with a draw of 0.6 becomes about 200.40. The step that ends a trend leaves the price
        // unchanged.
        if (s.upTrend || s.downTrend)
        {
            if (rand < s.trendWeight)
            {
                if (s.upTrend)
                {
                    s.price = s.price + Random.value / (300 + Random.value * 2) * s.price;
                    s.trendWeight -= Random.value / 10;
                }
                if (s.downTrend)
                {
                    s.price = s.price - Random.value / (300 + Random.value * 2) * s.price;
                    s.trendWeight -= Random.value / 10;
                }
            }
            else
            {
                if (s.upTrend)
                {
                    s.upTrend = false;
                }
                if (s.downTrend)
                {
                    s.downTrend = false;
                }
            }
        }
        else
        {
            // With no trend, an even chance starts an up or down trend with a larger first move of
            // up to about 1% and a fresh trendWeight between 0 and 1.
            if (rand < 0.5f)
            {
                s.upTrend = true;
                s.price = s.price + Random.value / (100 + Random.value) * s.price;
                s.trendWeight = Random.value;
            }
            else
            {
                s.downTrend = true;
                s.price = s.price - Random.value / (100 + Random.value) * s.price;
                s.trendWeight = Random.value;
            }
        }

        // Once 24 hourly prices are held, the incoming price also becomes a daily price, the
        // oldest of 30 days is dropped, and the hourly list restarts with this price.
        if(s.hourPrices.Count > 23)
        {
            if(s.dayPrices.Count > 29)
            {
                s.dayPrices.RemoveAt(0);
            }
            s.dayPrices.Add(s.price);
            s.hourPrices.Clear();
        }
        s.hourPrices.Add(s.price);
        return s;
    }

    /// <summary>
    /// Replaces the stocks with five new ones; usedTickers is kept, so new tickers still avoid
    /// earlier ones.
    /// </summary>
    public void ResetStocks()
    {
        // Clearing empties the list given to Initialize in place, so the caller's reference sees
        // the five new stocks.
        stocks.Clear();
        GenerateNewStocks(5);
    }
}
