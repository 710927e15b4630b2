namespace LifeSim
{
	/// <summary>
	/// value is "2".."10", "J", "Q", "K" or "A"; suit indexes PlayingCard.suits, 1 and 3 red.
	/// </summary>
	[System.Serializable]
	public struct PlayingCardValues
	{
		public string value;
		public int suit;
	}
}
