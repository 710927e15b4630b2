/*
 * A house's level with its base cost and multiplier, all serializable.
 */
namespace LifeSim
{
	[System.Serializable]
	public struct House
	{
		public int level;
		public double baseCost;
		public double multiplier;
	}
}
