/*
 * A stat's current value paired with its maximum, as serializable data.
 */
namespace LifeSim
{
	[System.Serializable]
	public struct Stat
	{
		public double currentValue;
		public double maxValue;
	}
}
