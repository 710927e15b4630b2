/*
 * Runs two card games, Casino War and blackjack, on one table of card prefabs, taking bets from
 * master's cash and paying winnings back into it. Button handlers start coroutines that deal with
 * 0.7 s pauses. Player cards go in a bottom row at y -240 and dealer cards in a top row at y 240,
 * stepping 110 units right from x -350. Both games share currentBet, the four-deck currentDeck
 * with its read position currentDeckProgress, and the list of card objects on the table. Every
 * round ends in EndGameWar or EndGameBJ, which pays out, saves and then re-enables the controls.
 * DealCW or DealBlackJack must run first, because NewCW, CWWar and BlackJackHit reuse the bet and
 * deck those set up.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using LifeSim;
using SystemExtensions;

public class Casino : MonoBehaviour
{
	public Master master;
	/// <summary>
	/// The 52 distinct cards that ShuffleDeck copies four times, giving a 208-card currentDeck.
	/// </summary>
	public PlayingCardValues[] cardDeck = new PlayingCardValues[52];
	public GameObject cardPrefab;
	public RectTransform cardsRect;
	List <PlayingCardValues> currentDealerHandBJ = new List <PlayingCardValues> ();
	List <PlayingCardValues> currentHandBJ = new List <PlayingCardValues> ();
	/// <summary>
	/// Index of the next card to deal in currentDeck. Every dealt card advances it, and a fresh
	/// shuffle resets it to 0.
	/// </summary>
	int currentDeckProgress;
	public PlayingCardValues[] currentDeck;
	/// <summary>
	/// Filled by parsing a bet field in DealCW or DealBlackJack. NewCW and CWWar charge this same
	/// amount again.
	/// </summary>
	double currentBet;
	public InputField BJBetAmount;
	public InputField CWBetAmount;
	public Text currentHandTotalBJ;
	public Text currentHandTotalDealerBJ;
	/// <summary>
	/// The current War cards, replaced on each deal and compared by CheckCWHand.
	/// </summary>
	PlayingCardValues currentDealerCardCW;
	PlayingCardValues currentPlayerCardCW;
	int cardsOutCW;
	public GameObject CWButtons;
	public GameObject CWBetPanel;
	public GameObject BJButtons;
	public GameObject BJBetPanel;
	public GameObject casinoBlock;
	public Button BJHitButton;
	public Button BJStandButton;
	public Button CWNewButton;
	public Button CWSurrenderButton;
	public Button CWWarButton;
	public Button CWBackButton;
	/// <summary>
	/// The dealer's second blackjack card, which is dealt flipped and flipped back when the
	/// dealer's hand is revealed.
	/// </summary>
	PlayingCard dealerDownCardBJ;
	/// <summary>
	/// Every card object on the table, so ClearCardTable can destroy them all.
	/// </summary>
	List <GameObject> currentCardInstances = new List <GameObject> ();

	public void DealCWHand ()
	{
		cardsOutCW = 0;
		StartCoroutine (DealCW ());
	}

	/// <summary>
	/// Deals another War hand at the stored bet, without reading the bet field.
	/// </summary>
	public void NewCWHand ()
	{
		cardsOutCW = 0;
		StartCoroutine (NewCW ());
	}

	/// <summary>
	/// Rejects input that does not parse, bets under 5 and bets above master.cash. Otherwise it
	/// deducts the bet, locks the War buttons, shuffles a fresh deck and deals one card each.
	/// </summary>
	IEnumerator DealCW ()
	{
		if (!DoubleExtensions.TryExtendedParse (CWBetAmount.text, ref currentBet))
			master.ui.Message ("Invalid input!", 1);
		else if (currentBet >= 5)
		{
			if (master.cash >= currentBet)
			{
				master.AddCash (-currentBet);
				CWNewButton.interactable = false;
				CWSurrenderButton.interactable = false;
				CWWarButton.interactable = false;
				CWBackButton.interactable = false;
				casinoBlock.SetActive (true);
				CWButtons.SetActive (true);
				CWBetPanel.SetActive (false);
				CWBetAmount.text = string.Empty;
				currentDeckProgress = 0;
				// Every new War session starts from a fresh 208-card shoe at position 0.
				currentDeck = CasinoMethods.ShuffleDeck (cardDeck, 4);

				for (int i = 0; i < 2; i ++)
				{
					yield return new WaitForSeconds (0.7f);
					GameObject card = Instantiate (cardPrefab, cardsRect);
					RectTransform cardRect = card.GetComponent <RectTransform> ();
					PlayingCard c = card.GetComponentInChildren <PlayingCard> ();
					// Pass i = 0 is the player's card (bottom row) and pass i = 1 is the dealer's
					// (top row). Both land at x -350 because (i - 1) is 0 on the dealer pass.
					if (i < 1)
					{
						cardRect.anchoredPosition = new Vector2 (-350 + i * 110, -240);
						// Gives the card a random tilt of up to 12 degrees either way.
						card.transform.localEulerAngles = new Vector3 (0f, 0f, Random.Range (-12f, 12f));
						c.Initialize (currentDeck [currentDeckProgress].value, currentDeck [currentDeckProgress].suit);
						currentPlayerCardCW = c.values;
						currentDeckProgress ++;
					}
					else
					{
						cardRect.anchoredPosition = new Vector2 (-350 + (i - 1) * 110, 240);
						card.transform.localEulerAngles = new Vector3 (0f, 0f, Random.Range (-12f, 12f));
						c.Initialize (currentDeck [currentDeckProgress].value, currentDeck [currentDeckProgress].suit);
						currentDeckProgress ++;
						currentDealerCardCW = c.values;
					}
					currentCardInstances.Add (card);
				}
				
				cardsOutCW ++;
				string currentStanding = CheckCWHand ();
				// A win or a loss settles at once. On a tie only Surrender and War are enabled;
				// New and Back stay locked until EndGameWar.
				if (currentStanding != "Tie")
				{
					StartCoroutine (EndGameWar (currentStanding));
				}
				else
				{
					CWSurrenderButton.interactable = true;
					CWWarButton.interactable = true;
				}
			}
			else
				master.ui.Message ("Not enough cash!", 1);
		}
		else
			master.ui.Message ("Bet at least $5!", 1);
	}

	/// <summary>
	/// Same deal as DealCW but charges the stored currentBet. It first clears the previous cards
	/// and reshuffles only after more than 100 cards have been used.
	/// </summary>
	IEnumerator NewCW ()
	{
		if (master.cash >= currentBet)
		{
			master.AddCash (-currentBet);
			CWNewButton.interactable = false;
			CWSurrenderButton.interactable = false;
			CWWarButton.interactable = false;
			CWBackButton.interactable = false;
			ClearCardTable ();
			// Reshuffling past 100 leaves over 100 of the 208 cards. A hand uses 2 cards and a war
			// uses 5 more, so the index stays inside the shoe.
			if (currentDeckProgress > 100)
			{
				currentDeckProgress = 0;
				currentDeck = CasinoMethods.ShuffleDeck (cardDeck, 4);
			}

			for (int i = 0; i < 2; i ++)
			{
				yield return new WaitForSeconds (0.7f);
				GameObject card = Instantiate (cardPrefab, cardsRect);
				RectTransform cardRect = card.GetComponent <RectTransform> ();
				PlayingCard c = card.GetComponentInChildren <PlayingCard> ();
				if (i < 1)
				{
					cardRect.anchoredPosition = new Vector2 (-350 + i * 110, -240);
					card.transform.localEulerAngles = new Vector3 (0f, 0f, Random.Range (-12f, 12f));
					c.Initialize (currentDeck [currentDeckProgress].value, currentDeck [currentDeckProgress].suit);
					currentPlayerCardCW = c.values;
					currentDeckProgress ++;
				}
				else
				{
					cardRect.anchoredPosition = new Vector2 (-350 + (i - 1) * 110, 240);
					card.transform.localEulerAngles = new Vector3 (0f, 0f, Random.Range (-12f, 12f));
					c.Initialize (currentDeck [currentDeckProgress].value, currentDeck [currentDeckProgress].suit);
					currentDeckProgress ++;
					currentDealerCardCW = c.values;
				}
				currentCardInstances.Add (card);
			}
			
			cardsOutCW ++;
			string currentStanding = CheckCWHand ();
			if (currentStanding != "Tie")
			{
				StartCoroutine (EndGameWar (currentStanding));
			}
			else
			{
				CWSurrenderButton.interactable = true;
				CWWarButton.interactable = true;
			}
		}
		else
			master.ui.Message ("Not enough cash!", 1);
	}

	/// <summary>
	/// War costs a second stake equal to the first, so the player now has 2 × currentBet at risk.
	/// </summary>
	public void CWWar ()
	{
		if (master.cash >= currentBet)
		{
			master.AddCash (-currentBet);
			StartCoroutine (WarDealCW ());
		}
		else
			master.ui.Message ("Not enough cash!\nNeed to double original bet!", 2);
	}

	/// <summary>
	/// Skips three cards unseen, then deals a new player card and a new dealer card into the second
	/// column. A tie on this deal counts as a win for the player.
	/// </summary>
	IEnumerator WarDealCW ()
	{
		CWNewButton.interactable = false;
		CWSurrenderButton.interactable = false;
		CWWarButton.interactable = false;
		CWBackButton.interactable = false;
		if (currentDeckProgress > 100)
		{
			currentDeckProgress = 0;
			currentDeck = CasinoMethods.ShuffleDeck (cardDeck, 4);
		}
		// The three cards are skipped without being shown.
		currentDeckProgress += 3;
		
		for (int i = 0; i < 2; i ++)
		{
			yield return new WaitForSeconds (0.7f);
			GameObject card = Instantiate (cardPrefab, cardsRect);
			RectTransform cardRect = card.GetComponent <RectTransform> ();
			PlayingCard c = card.GetComponentInChildren <PlayingCard> ();
			if (i < 1)
			{
				// For i = 0, (i + 1) × 110 gives x -240. The dealer card also gets -240 through i
				// × 110, so both sit beside the first cards.
				cardRect.anchoredPosition = new Vector2 (-350 + (i + 1) * 110, -240);
				card.transform.localEulerAngles = new Vector3 (0f, 0f, Random.Range (-12f, 12f));
				c.Initialize (currentDeck [currentDeckProgress].value, currentDeck [currentDeckProgress].suit);
				currentPlayerCardCW = c.values;
				currentDeckProgress ++;
			}
			else
			{
				cardRect.anchoredPosition = new Vector2 (-350 + i * 110, 240);
				card.transform.localEulerAngles = new Vector3 (0f, 0f, Random.Range (-12f, 12f));
				c.Initialize (currentDeck [currentDeckProgress].value, currentDeck [currentDeckProgress].suit);
				currentDeckProgress ++;
				currentDealerCardCW = c.values;
			}
			currentCardInstances.Add (card);
		}
		
		cardsOutCW ++;
		string currentStanding = CheckCWHand ();
		if (currentStanding == "Tie" || currentStanding == "Player")
		{
			StartCoroutine (EndGameWar ("WinWar"));
		}
		else
		{
			StartCoroutine (EndGameWar ("LoseWar"));
		}
	}

	public void CWSurrender ()
	{
		CWSurrenderButton.interactable = false;
		CWWarButton.interactable = false;
		StartCoroutine (EndGameWar ("Surrender"));
	}

	public void CWBack ()
	{
		ClearCardTable ();
		casinoBlock.SetActive (false);
		CWButtons.SetActive (false);
		CWBetPanel.SetActive (true);
	}

	/// <summary>
	/// Pays according to condition. "Player" returns 2 × bet, the stake plus an equal win. "WinWar"
	/// returns 3 × bet against the two stakes paid: a bet of 10 costs 20 and returns 30. Dealer,
	/// Surrender and LoseWar pay nothing back.
	/// </summary>
	IEnumerator EndGameWar (string condition)
	{
		// master.directDepost is forced false while AddCash runs here. Its earlier value is
		// restored before Save.
		bool ddState = master.directDepost;
		master.directDepost = false;
		if (condition == "Player")
		{
			master.AddCash (currentBet * 2);
			master.ui.Message ("You win!", 1);
		}
		if (condition == "WinWar")
		{
			master.AddCash ((currentBet * 2) + currentBet);
			master.ui.Message ("You win the war!", 1);
		}
		if (condition == "Dealer")
		{
			master.ui.Message ("You lose!", 1);
		}
		if (condition == "Surrender")
		{
			master.ui.Message ("You surrender!", 1);
		}
		if (condition == "LoseWar")
		{
			master.ui.Message ("You lost the war!", 1);
		}
		master.directDepost = ddState;
		master.Save ();
		// After one second, New and Back are enabled again and the tie choices stay off.
		yield return new WaitForSeconds (1f);
		CWBackButton.interactable = true;
		CWNewButton.interactable = true;
		CWSurrenderButton.interactable = false;
		CWWarButton.interactable = false;
	}

	/// <summary>
	/// Destroys every card object on the table and empties the list, so a new deal starts with an
	/// empty table.
	/// </summary>
	void ClearCardTable ()
	{
		for (int c = 0; c < currentCardInstances.Count; c ++)
		{
			Destroy (currentCardInstances [c]);
		}
		currentCardInstances.Clear ();
	}

	/// <summary>
	/// Compares the two ranks from GetCardValueCW. The higher rank wins and equal ranks tie.
	/// </summary>
	string CheckCWHand ()
	{
		int dCard = GetCardValueCW (currentDealerCardCW);
		int pCard = GetCardValueCW (currentPlayerCardCW);
		if (dCard < pCard)
			return "Player";
		if (dCard > pCard)
			return "Dealer";
		if (dCard == pCard)
			return "Tie";
		return string.Empty;
	}

	public void DealBlackJackHand ()
	{
		StartCoroutine (DealBlackJack ());
	}

	/// <summary>
	/// Validates the bet the same way as DealCW, then shuffles a fresh shoe and deals four cards: i
	/// = 0 and 1 to the player at x -350 and -240, i = 2 and 3 to the dealer. Card 3 is flipped
	/// face down.
	/// </summary>
	IEnumerator DealBlackJack ()
	{
		if (!DoubleExtensions.TryExtendedParse (BJBetAmount.text, ref currentBet))
			master.ui.Message ("Invalid input!", 1);
		else if (currentBet >= 5)
		{
			if (master.cash >= currentBet)
			{
				master.AddCash (-currentBet);
				BJBetAmount.text = string.Empty;
				BJButtons.SetActive (true);
				casinoBlock.SetActive (true);
				BJBetPanel.SetActive (false);
				currentDeckProgress = 0;
				currentDeck = CasinoMethods.ShuffleDeck (cardDeck, 4);
				currentDealerHandBJ.Clear ();
				currentHandBJ.Clear ();
				currentHandTotalBJ.text = "Current:\n0";
				// The dealer total shows "?" until the down card is revealed.
				currentHandTotalDealerBJ.text = "Current:\n?";

				for (int i = 0; i < 4; i ++)
				{
					yield return new WaitForSeconds (0.7f);
					GameObject card = Instantiate (cardPrefab, cardsRect);
					RectTransform cardRect = card.GetComponent <RectTransform> ();
					PlayingCard c = card.GetComponentInChildren <PlayingCard> ();
					if (i < 2)
					{
						cardRect.anchoredPosition = new Vector2 (-350 + i * 110, -240);
						card.transform.localEulerAngles = new Vector3 (0f, 0f, Random.Range (-12f, 12f));
						c.Initialize (currentDeck [currentDeckProgress].value, currentDeck [currentDeckProgress].suit);
						currentHandBJ.Add (c.values);
						currentDeckProgress ++;
						// The player's total is refreshed after each player card.
						currentHandTotalBJ.text = HandTotalString ();
					}
					else
					{
						cardRect.anchoredPosition = new Vector2 (-350 + (i - 2) * 110, 240);
						card.transform.localEulerAngles = new Vector3 (0f, 0f, Random.Range (-12f, 12f));
						c.Initialize (currentDeck [currentDeckProgress].value, currentDeck [currentDeckProgress].suit);
						currentDeckProgress ++;
						currentDealerHandBJ.Add (c.values);
						if (i == 3)
						{
							c.Flip ();
							dealerDownCardBJ = c;
						}
					}
					currentCardInstances.Add (card);
				}
				BJHitButton.interactable = true;
				BJStandButton.interactable = true;

				// CheckBlackJack looks for naturals. When it returns an empty string, no branch
				// runs and play continues with Hit and Stand.
				string check = CheckBlackJack ();
				if (check == "DealerBJ")
				{
					dealerDownCardBJ.Flip ();
					currentHandTotalDealerBJ.text = DealerHandTotalString ();
					StartCoroutine (EndGameBJ ("DealerBJ"));
				}
				if (check == "PlayerBJ")
				{
					// A player natural is settled as "NaturalBJ", which pays 3:2.
					StartCoroutine (EndGameBJ ("NaturalBJ"));
				}
				// Both sides have naturals: the down card is revealed and the stake is returned as
				// a draw.
				if (check == "NatDraw")
				{
					dealerDownCardBJ.Flip ();
					StartCoroutine (EndGameBJ ("Draw"));
				}
			}
			else
				master.ui.Message ("Not enough cash!", 1);
		}
		else
			master.ui.Message ("Bet at least $5!", 1);
	}

	/// <summary>
	/// NaturalBJ returns the stake plus 1.5 × bet, so a bet of 10 returns 25. DealerBust and
	/// PlayerWin return 2 × bet, Draw returns the stake, and losses return nothing. Cash is added
	/// with master.directDepost off, as in EndGameWar.
	/// </summary>
	IEnumerator EndGameBJ (string condition)
	{
		BJHitButton.interactable = false;
		BJStandButton.interactable = false;
		bool ddState = master.directDepost;
		master.directDepost = false;

		if (condition == "NaturalBJ")
		{
			master.AddCash (currentBet + (currentBet * 1.5));
			master.ui.Message ("Natural blackjack! You win!", 1);
		}
		if (condition == "PlayerBJ")
		{
			master.AddCash (currentBet * 2);
			master.ui.Message ("Blackjack! You win!", 1);
		}
		if (condition == "DealerBJ")
		{
			master.ui.Message ("Dealer blackjack! You lose!", 1);
		}
		if (condition == "DealerBust")
		{
			master.AddCash (currentBet * 2);
			master.ui.Message ("Dealer bust! You win!", 1);
		}
		if (condition == "Bust")
		{
			master.ui.Message ("You bust!", 1);
		}
		if (condition == "PlayerWin")
		{
			master.AddCash (currentBet * 2);
			master.ui.Message ("You win!", 1);
		}
		if (condition == "DealerWin")
		{
			master.ui.Message ("Dealer wins!", 1);
		}
		if (condition == "Draw")
		{
			master.AddCash (currentBet);
			master.ui.Message ("Draw!", 1);
		}

		master.directDepost = ddState;
		master.Save ();
		// After 3 s the table is cleared and currentDeck is emptied, so the next blackjack round
		// has to go through DealBlackJack, which reshuffles.
		yield return new WaitForSeconds (3f);
		ClearCardTable ();
		currentDeck = new PlayingCardValues[0];
		BJButtons.SetActive (false);
		casinoBlock.SetActive (false);
		BJBetPanel.SetActive (true);
	}

	/// <summary>
	/// Shows "low/high" when counting an ace as 11 changes the total (A and 6 give "7/17");
	/// otherwise it shows a single number.
	/// </summary>
	string HandTotalString ()
	{
		int handTotalLow = TotalCards (currentHandBJ, false);
		int handTotalHigh = TotalCards (currentHandBJ, true);
		return "Current:\n" + ((handTotalLow != handTotalHigh) ? (handTotalLow + "/" + handTotalHigh) : handTotalHigh.ToString ());
	}

	string DealerHandTotalString ()
	{
		int handTotalLow = TotalCards (currentDealerHandBJ, false);
		int handTotalHigh = TotalCards (currentDealerHandBJ, true);
		return "Current:\n" + ((handTotalLow != handTotalHigh) ? (handTotalLow + "/" + handTotalHigh) : handTotalHigh.ToString ());
	}

	/// <summary>
	/// Deals the next card to the player's next column: the third card goes at -350 + 2 × 110 =
	/// -130. It ends the round when the hand busts.
	/// </summary>
	public void BlackJackHit ()
	{
		GameObject card = Instantiate (cardPrefab, cardsRect);
		RectTransform cardRect = card.GetComponent <RectTransform> ();
		PlayingCard c = card.GetComponentInChildren <PlayingCard> ();
		cardRect.anchoredPosition = new Vector2 (-350 + (currentHandBJ.Count * 110), -240);
		card.transform.localEulerAngles = new Vector3 (0f, 0f, Random.Range (-12f, 12f));
		c.Initialize (currentDeck [currentDeckProgress].value, currentDeck [currentDeckProgress].suit);
		currentHandBJ.Add (c.values);
		currentDeckProgress ++;
		currentHandTotalBJ.text = HandTotalString ();
		currentCardInstances.Add (card);

		// The low total is the smallest the hand can be, so over 21 on it means a bust.
		int handTotal = TotalCards(currentHandBJ, false);
		if (handTotal > 21)
		{
			StartCoroutine (EndGameBJ ("Bust"));
		}
	}

	public void BJStand ()
	{
		BJHitButton.interactable = false;
		BJStandButton.interactable = false;
		StartCoroutine (BlackJackStand ());
	}

	/// <summary>
	/// Reveals the down card, lets the dealer draw, then settles the round.
	/// </summary>
	IEnumerator BlackJackStand ()
	{
		dealerDownCardBJ.Flip ();
		currentHandTotalDealerBJ.text = DealerHandTotalString ();
		// The dealer draws while the low total is under 17, unless a soft total is in 17..21. This
		// means the dealer stands on soft 17.
		while (TotalCards(currentDealerHandBJ, false) < 17 && (TotalCards(currentDealerHandBJ, true) < 17 || TotalCards(currentDealerHandBJ, true) > 21))
		{
			// For example, 10 and 6 total 16 both ways and draw. A, 5 and 10 is 16 low and 26
			// high, so it draws as well.
			yield return new WaitForSeconds (1f);
			GameObject card = Instantiate (cardPrefab, cardsRect);
			RectTransform cardRect = card.GetComponent <RectTransform> ();
			PlayingCard c = card.GetComponentInChildren <PlayingCard> ();
			cardRect.anchoredPosition = new Vector2 (-350 + (currentDealerHandBJ.Count * 110), 240);
			card.transform.localEulerAngles = new Vector3 (0f, 0f, Random.Range (-12f, 12f));
			c.Initialize (currentDeck [currentDeckProgress].value, currentDeck [currentDeckProgress].suit);
			currentDeckProgress ++;
			currentDealerHandBJ.Add (c.values);
			currentCardInstances.Add (card);
			currentHandTotalDealerBJ.text = DealerHandTotalString ();
		}
		int playerTotalLow = TotalCards (currentHandBJ, false);
		int playerTotalHigh = TotalCards (currentHandBJ, true);
		int dealerTotalLow = TotalCards (currentDealerHandBJ, false);
		int dealerTotalHigh = TotalCards (currentDealerHandBJ, true);
		// A 21 on either side beats any total that is not 21. This is checked before bust and
		// comparison, and 21 against 21 falls through to the comparison as a draw.
		if (dealerTotalLow == 21  || dealerTotalHigh == 21)
		{
			if (playerTotalLow != 21 && playerTotalHigh != 21)
			{
				StartCoroutine (EndGameBJ ("DealerWin"));
				yield break;
			}
		}
		if (playerTotalLow == 21 || playerTotalHigh == 21)
		{
			if (dealerTotalLow != 21  && dealerTotalHigh != 21)
			{
				StartCoroutine (EndGameBJ ("PlayerWin"));
				yield break;
			}
		}

		// The high total is never below the low one, so this amounts to the dealer's low total
		// being over 21.
		if (dealerTotalLow > 21 && dealerTotalHigh > 21)
		{
			StartCoroutine (EndGameBJ ("DealerBust"));
		}
		else
		{
			// A high total over 21 falls back to the low total: player A, 9, 5 is 25 high, so it
			// compares as 15.
			if (dealerTotalHigh > 21)
				dealerTotalHigh = dealerTotalLow;
			if (playerTotalHigh > 21)
				playerTotalHigh = playerTotalLow;

			if (playerTotalHigh > dealerTotalHigh)
				StartCoroutine (EndGameBJ ("PlayerWin"));
			if (playerTotalHigh < dealerTotalHigh)
				StartCoroutine (EndGameBJ ("DealerWin"));
			if (playerTotalHigh == dealerTotalHigh)
				StartCoroutine (EndGameBJ ("Draw"));
		}
	}

	/// <summary>
	/// Checks the dealer only when the face-up first card is a 10-value card or an ace. Both having
	/// 21 returns "NatDraw", the dealer alone "DealerBJ", the player alone "PlayerBJ", and
	/// otherwise an empty string. The NatDraw check must come before DealerBJ.
	/// </summary>
	public string CheckBlackJack ()
	{
		bool dealerIsTenVal = currentDealerHandBJ [0].value == "10" || currentDealerHandBJ [0].value == "J" || currentDealerHandBJ[0].value == "Q" || currentDealerHandBJ[0].value == "K" || currentDealerHandBJ[0].value == "A";
		if (dealerIsTenVal)
		{
			if (TotalCards (currentDealerHandBJ, true) == 21 || TotalCards (currentDealerHandBJ, false) == 21)
			{
				if (TotalCards (currentHandBJ, true) == 21 || TotalCards (currentHandBJ, false) == 21)
				{
					return "NatDraw";
				}
			}
		}
		if (dealerIsTenVal)
		{
			if (TotalCards (currentDealerHandBJ, true) == 21 || TotalCards (currentDealerHandBJ, false) == 21)
			{
				return "DealerBJ";
			}
		}
		if (TotalCards (currentHandBJ, true) == 21 || TotalCards (currentHandBJ, false) == 21)
		{
			return "PlayerBJ";
		}
		return string.Empty;
	}

	/// <summary>
	/// With high set, the first ace counts 11 and any other 1, so two aces give 12. Callers
	/// compare the low and high totals.
	/// </summary>
	public int TotalCards (List <PlayingCardValues> input, bool high)
	{
		int final = 0;
		bool aceHigh = false;
		for (int i = 0; i < input.Count; i ++)
		{
			int parse = 0;
			string val = input [i].value;
			// A value that parses as an integer adds itself, J, Q and K add 10, and any other
			// value is scored as an ace.
			if (int.TryParse (val, out parse))
			{
				final += parse;
				continue;
			}
			else if (val == "J" || val == "Q" || val == "K")
			{
				final += 10;
				continue;
			}
			else
			{
				if (high && !aceHigh)
				{
					final += 11;
					aceHigh = true;
				}
				else
					final += 1;
				continue;
			}
		}
		return final;
	}

	/// <summary>
	/// Ranks 2 to 10 by number, then J = 11, Q = 12, K = 13 and A = 14, so the ace ranks highest. A
	/// value that matches none of these stays 0.
	/// </summary>
	int GetCardValueCW (PlayingCardValues card)
	{
		int final = 0;
		if (!int.TryParse (card.value, out final))
		{
			if (card.value == "J")
				final = 11;
			if (card.value == "Q")
				final = 12;
			if (card.value == "K")
				final = 13;
			if (card.value == "A")
				final = 14;
			return final;
		}
		else
			return final;
	}
}
