/*
 * Plays the bank through the start's commands: deposits and withdrawals typed as text, interest
 * over time and direct deposit of wages. It then checks how amounts are written with scale names
 * and read back from text.
 */
using SystemExtensions;
using Xunit;

public class BankTests : GameTest
{
    [Fact]
    public void TheBankTakesDepositsAndWithdrawalsPaysInterestAndTakesDirectDeposits()
    {
        Playing(1000);
        Do("click OpenBank");
        Assert.Contains("Invalid input.", Do("type bankInput lots", "click Deposit"));
        Assert.Contains("Invalid input.", Do("type bankInput -5", "click Deposit"));
        Assert.Contains("Not enough cash!", Do("type bankInput 2000", "click Deposit"));
        string shown = Do("type bankInput 1,000", "click Deposit");
        Assert.Contains("Bank/bankBalance: Balance: $1,000", shown);
        Assert.Contains("Top/cashText: $0", shown);
        Assert.Contains("Not enough in account.", Do("type bankInput 2 million", "click Withdraw"));
        // The 1,000 deposit earns 1.5 over 30 seconds, so the balance reads 1,001.5.
        Assert.Contains("Bank/bankBalance: Balance: $1,001.5", Do("wait 30"));
        Assert.Contains("Top/cashText: $500", Do("type bankInput 500", "click Withdraw"));
        // Deposits and withdrawals move cash without adding to lifetimeCash, which still holds
        // only the 1,000 given by Playing.
        Assert.Equal(1000, master.lifetimeCash);
        Do("click Options", "click ToggleDD", "click Options", "click OpenJobSearch", "click OpenTier1", "click jobButton Dishwasher", "click OpenJob", "click Work", "wait 1.5");
        // With direct deposit on, the shift's $8 goes to the bank: 1,001.5 - 500 + 8 = 509.5,
        // while cash stays at 500 and lifetimeCash still rises by 8.
        Assert.Equal(509.5, master.bankBalance);
        Assert.Equal(500, master.cash);
        Assert.Equal(1008, master.lifetimeCash);
    }

    [Fact]
    public void AmountsAreWrittenAndReadWithTheirScaleNames()
    {
        Assert.Equal("1,234.5", 1234.5.MakeString());
        Assert.Equal("10", 10.0.MakeString());
        Assert.Equal("999,999.99", 999999.99.MakeString());
        Assert.Equal("1.50 Million", 1.5e6.MakeString());
        // Rounding to two places carries 999,999,999.999 up to the next scale name.
        Assert.Equal("1.00 Billion", 999999999.999.MakeString());
        Assert.Equal("1.00 Decillion", 1e33.MakeString());
        Assert.Equal("1.00 Undecillion", 1e36.MakeString());
        double value = 7;
        Assert.True("2.5 million".TryExtendedParse(ref value));
        Assert.Equal(2500000, value);
        Assert.True(" 1,000 ".TryExtendedParse(ref value));
        Assert.Equal(1000, value);
        foreach (string bad in new[] { "", "five", "5 bucks", "1 million dollars" })
            Assert.False(bad.TryExtendedParse(ref value));
        // A failed parse leaves the value as it was, here the 1,000 from the last good parse.
        Assert.Equal(1000, value);
    }
}
