/*
 * Builds a shoe that holds each input card numberOfDecks times in random order, using Unity's
 * Random.
 */
using UnityEngine;

namespace LifeSim
{
	public class CasinoMethods
	{
		public static PlayingCardValues[] ShuffleDeck (PlayingCardValues[] cards, int numberOfDecks)
		{
			// For example, 52 cards × 4 decks gives 208 slots.
			int totalNumCards = cards.Length * numberOfDecks;
			PlayingCardValues[] newDeck = new PlayingCardValues [totalNumCards];
			int[] cardsUsed = new int [cards.Length];
			for (int i = 0; i < totalNumCards; i ++)
			{
				int index = Random.Range (0, cards.Length);
				// A pick of a card that is already used numberOfDecks times is rejected, and i--
				// retries the same slot. Each card therefore ends up exactly numberOfDecks times,
				// though retries grow as the shoe fills.
				if (cardsUsed [index] < numberOfDecks)
				{
					newDeck [i] = cards [index];
					cardsUsed [index] ++;
				}
				else
					i --;
			}
			return newDeck;
		}
	}
}
