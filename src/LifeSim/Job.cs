using System.Xml.Serialization;
using UnityEngine;

namespace LifeSim
{
	/// <summary>
	/// A job's progress, which is saved, and its data, which the scene sets and the save leaves out.
	/// </summary>
	[System.Serializable]
	public struct Job
	{
		public string label;
		[XmlIgnore]
		public JobData data;
		public double hourlyRate;
		public double experience;
		public double energyRate;
	}

	[System.Serializable]
	public struct JobData
	{
		public SchoolRequirement schoolReq;
		public double expReq;
		public double baseRate;
		public double vitReq;
		public double stamReq;
		public double resReq;
		public double intReq;
		public double chaReq;
		public Sprite icon;
	}

	/// <summary>
	/// An empty majorName means no degree; criminal jobs name "CriminalJob" with credits as their
	/// risk out of 1000.
	/// </summary>
	[System.Serializable]
	public struct SchoolRequirement
	{
		public string majorName;
		public string degreeLevel;
		public double credits;
	}
}
