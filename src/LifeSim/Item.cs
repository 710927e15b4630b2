using UnityEngine;

namespace LifeSim
{
	[System.Serializable]
	public struct Item
	{
		public string label;
		public ItemData data;
	}

	[System.Serializable]
	public struct ItemData
	{
		/// <summary>
		/// The names are the inventory's keys and the store's tabs, in UIHandler's types order.
		/// </summary>
		public enum Type
		{
			Food,
			Book,
			Luxury
		}

		public Type type;
		public double price;
		public Sprite icon;
		public string description;
		public double effectAmount;
		public int completeProgress;
		public ItemSkillType skillType;
	}

	public enum ItemSkillType
	{
		Intelligence,
		Charisma
	}
}
