/*
 * XmlSerializer writes a major's name and credits, while its data, marked XmlIgnore, stays out of
 * the XML.
 */
using System.Xml.Serialization;
using UnityEngine;

namespace LifeSim
{
	[System.Serializable]
	public struct Major
	{
		public string majorName;
		public double credits;
		[XmlIgnore]
		public MajorData data;
	}

	[System.Serializable]
	public struct MajorData
	{
		public string description;
		public Sprite icon;
		public double intReq;
		public double chaReq;
	}
}
