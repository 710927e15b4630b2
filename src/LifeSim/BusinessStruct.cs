/*
 * Serializable per-business record of levels, experience, money totals and employees. multiplier
 * carries [XmlIgnore], so XML serialization leaves it out.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LifeSim
{
	[System.Serializable]
	public struct BusinessStruct
	{
		public double level;
		public double BPLevel;
		public List <Employee> employees;
		public double totalEarned;
		public double exp;
		public double totalBP;
		public double totalSpent;
		[XmlIgnore]
		public double multiplier;

		/// <summary>
		/// Sets the given level, zeroes the other numbers and creates an empty employee list. A
		/// default-constructed struct would have employees set to null instead.
		/// </summary>
		public BusinessStruct (double level)
		{
			this.level = level;
			this.BPLevel = 0;
			this.employees = new List <Employee> ();
			this.totalEarned = 0;
			this.exp  = 0;
			this.totalBP = 0;
			this.totalSpent = 0;
			this.multiplier = 0;
		}
	}
}
