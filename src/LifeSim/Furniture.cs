using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

namespace LifeSim
{
	/// <summary>
	/// A level of -1 means not owned. The data holds art and scene objects, so the save leaves it out.
	/// </summary>
	[System.Serializable]
	public struct Furniture
	{
		public string furnitureName;
		public int level;
		public float xPosition;
		public double currentProgress;
		[XmlIgnore]
		public FurnitureData data;
	}

	[System.Serializable]
	public struct FurnitureData
	{
		public bool isLuxury;
		public bool isEquipment;
		public double baseCost;
		public double multiplier;
		public float spaceRequirement;
		public int baseLevel;
		public int entryIndex;
		public bool presentInScene;
		public Image graphic;
		public List <Sprite> graphics;
		public Sprite icon;
	}
}
