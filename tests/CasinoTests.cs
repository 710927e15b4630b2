/*
 * Plays blackjack and war against stacked decks, seeding the engine's random where the shuffle
 * picks the outcome, and checks the messages, the cash after each bet and the cards on the table.
 * Deck fills the whole deck with a repeating pattern. DealFromShoe instead replaces the shoe after
 * the deal has begun, so the cards come off in a chosen order. DealerCards counts the dealer's
 * cards by where they sit.
 */
using System.Collections.Generic;
using System.Linq;
using LifeSim;
using UnityEngine;
using Xunit;

public class CasinoTests : GameTest
{
    Casino casino => Object("Game").GetComponent<Casino>();

    /// <summary>
    /// Stacks the 52-card deck with the given values, repeated.
    /// </summary>
    void Deck(params string[] values)
    {
        // The values repeat in turn, so Deck("A", "K") gives A, K, A, K and so on through all 52
        // cards.
        casino.cardDeck = Enumerable.Range(0, 52).Select(i => new PlayingCardValues { value = values[i % values.Length] }).ToArray();
    }

    int DealerCards()
    {
        // A card counts as the dealer's when its anchored y is above zero.
        return Enumerable.Range(0, casino.cardsRect.childCount).Count(i => ((RectTransform)casino.cardsRect.GetChild(i)).anchoredPosition.y > 0);
    }

    /// <summary>
    /// Deals a hand from a shoe stacked in dealing order: the player's two cards, the dealer's
    /// two, then the draws.
    /// </summary>
    void DealFromShoe(params string[] values)
    {
        // The first wait lets any earlier hand clear; the deal then draws from the shoe set on the
        // next line while the last wait runs.
        Do("wait 3", "type BJBetAmount 100", "click Deal");
        casino.currentDeck = values.Select(v => new PlayingCardValues { value = v }).ToArray();
        Do("wait 3");
    }

    [Fact]
    public void BlackjackTakesABetAndSettlesADrawABustAndADealerBust()
    {
        Playing(1000);
        Do("click OpenCasino", "click OpenBlackjack");
        Assert.Contains("Bet at least $5!", Do("type BJBetAmount 4", "click Deal"));
        Assert.Contains("Invalid input!", Do("type BJBetAmount ten", "click Deal"));
        Assert.Contains("Not enough cash!", Do("type BJBetAmount 5000", "click Deal"));
        Deck("10");
        // Hit and stand are pressed before the deal finishes, and the printout reports neither
        // button yet.
        string shown = Do("type BJBetAmount 100", "click Deal", "click BJHitButton", "click BJStandButton", "wait 3");
        Assert.Contains("(no button BJHitButton", shown);
        Assert.Contains("(no button BJStandButton", shown);
        Assert.Contains("Blackjack/currentHandTotalBJ: Current:\\n20", shown);
        Assert.Contains("Blackjack/currentHandTotalDealerBJ: Current:\\n?", shown);
        Assert.Equal(3 * 2, shown.Split('\n').Count(l => l == "Menus/Casino/cardsRect/Card/value: 10"));
        Assert.Equal(900, master.cash);
        Assert.Contains("Draw!", Do("click BJStandButton", "wait 1"));
        Assert.Equal(1000, master.cash);
        Assert.Contains("You bust!", Do("wait 3", "type BJBetAmount 100", "click Deal", "wait 3", "click BJHitButton"));
        Assert.Equal(900, master.cash);
        Deck("8");
        // With all eights both hands hold 16, so the dealer draws a third card to 24 and busts;
        // the win returns 200 on the 100 bet.
        Assert.Contains("Dealer bust! You win!", Do("wait 3", "type BJBetAmount 100", "click Deal", "wait 3", "click BJStandButton", "wait 2"));
        Assert.Equal(3, DealerCards());
        Assert.Equal(1000, master.cash);
    }

    [Fact]
    public void TheDealerDrawsUntilSeventeenOrMoreAndAHigherHandWins()
    {
        Playing(1000);
        Deck("2");
        Do("click OpenCasino", "click OpenBlackjack", "type BJBetAmount 100", "click Deal", "wait 3");
        Assert.Contains("Dealer wins!", Do("click BJStandButton", "wait 8"));
        // The dealer draws 2s from 4 up to 18, nine cards in all, and beats the player's 4.
        Assert.Equal(9, DealerCards());
        Assert.Equal(900, master.cash);
        Deck("A");
        // Two aces show both totals: all low, and with one ace as eleven.
        Assert.Contains("Blackjack/currentHandTotalBJ: Current:\\n2/12", Do("wait 3", "type BJBetAmount 100", "click Deal", "wait 3"));
    }

    [Fact]
    public void OneAceCountsElevenSoTheDealerStandsOnASoftSeventeen()
    {
        Playing(1000);
        Do("click OpenCasino", "click OpenBlackjack");
        DealFromShoe("10", "10", "A", "6", "5", "5", "5");
        Assert.Contains("You win!", Do("click BJStandButton", "wait 2"));
        // The dealer's ace and 6 make 17 and stand on two cards, and the player's 20 wins.
        Assert.Equal(2, DealerCards());
        Assert.Equal(1100, master.cash);
        DealFromShoe("A", "A", "10", "10", "9");
        // The drawn 9 gives ace, ace, 9: 11 low, or 21 with one ace high.
        Assert.Contains("Blackjack/currentHandTotalBJ: Current:\\n11/21", Do("click BJHitButton"));
        Assert.Contains("You win!", Do("click BJStandButton", "wait 2"));
        Assert.Equal(1200, master.cash);
    }

    [Theory]
    [InlineData(0, "Natural blackjack! You win!", 1150)]
    [InlineData(2, "Draw!", 1000)]
    [InlineData(6, "Dealer blackjack! You lose!", 900)]
    public void NaturalsSettleAtOnce(int seed, string message, double cash)
    {
        Playing(1000);
        Deck("A", "K");
        Do("click OpenCasino", "click OpenBlackjack", "type BJBetAmount 100");
        // The seed fixes how the A/K deck is shuffled, and so which side is dealt a natural.
        Random.InitState(seed);
        Assert.Contains(message, Do("click Deal", "wait 3"));
        // A player's natural pays 3 to 2: the 100 back plus 150 makes 1,150.
        Assert.Equal(cash, master.cash);
        Assert.False(casino.BJHitButton.interactable);
    }

    [Fact]
    public void TotalsCountAcesLowAndHigh()
    {
        List<PlayingCardValues> hand = new[] { "A", "6", "K" }.Select(v => new PlayingCardValues { value = v }).ToList();
        Assert.Equal(17, casino.TotalCards(hand, false));
        Assert.Equal(27, casino.TotalCards(hand, true));
        // Only one of two aces counts as eleven: 11 + 1 = 12.
        Assert.Equal(12, casino.TotalCards(new[] { "A", "A" }.Select(v => new PlayingCardValues { value = v }).ToList(), true));
    }

    [Theory]
    [InlineData(1, "You win!", 1100)]
    [InlineData(0, "You lose!", 900)]
    public void WarPaysTheHigherCardWithTheAceHigh(int seed, string message, double cash)
    {
        Playing(1000);
        Deck("A", "2");
        Do("click OpenCasino", "click OpenWar", "type CWBetAmount 100");
        Random.InitState(seed);
        Assert.Contains(message, Do("click DealWar", "wait 2"));
        Assert.Equal(cash, master.cash);
    }

    [Fact]
    public void AWarTieGoesToWarOrIsSurrenderedAndBackClearsTheTable()
    {
        Playing(1000);
        Deck("7");
        Do("click OpenCasino", "click OpenWar");
        Assert.Contains("Bet at least $5!", Do("type CWBetAmount 1", "click DealWar"));
        Do("type CWBetAmount 10", "click DealWar", "wait 2");
        Assert.Equal(990, master.cash);
        Assert.True(casino.CWWarButton.interactable);
        Assert.Contains("You win the war!", Do("click CWWarButton", "wait 2"));
        // All sevens always tie; going to war from 990 ends at 1,010, ten above the start.
        Assert.Equal(1010, master.cash);
        Assert.Contains("You surrender!", Do("wait 1", "click CWNewButton", "wait 2", "click CWSurrenderButton"));
        // Surrendering the next tie ends at 1,000, 10 below the 1,010 before that hand.
        Assert.Equal(1000, master.cash);
        master.cash = 5;
        // With 5 cash, a new hand at the 10 bet is refused.
        Assert.Contains("Not enough cash!", Do("wait 1", "click CWNewButton"));
        Do("click CWBackButton");
        Assert.True(casino.CWBetPanel.activeSelf);
        Assert.Equal(0, casino.cardsRect.childCount);
    }
}
