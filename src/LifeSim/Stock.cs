using System.Collections.Generic;

namespace LifeSim
{
	/// <summary>
	/// hourPrices holds the current day's hourly prices and dayPrices up to 30 daily closes.
	/// </summary>
	[System.Serializable]
	public struct Stock
	{
		public string ticker;
		public float price;
		public long sharesOwned;
		public float purchasePrice;
		public List <float> hourPrices;
		public List <float> dayPrices;
		public bool upTrend;
		public bool downTrend;
		public float trendWeight;
	}
}
