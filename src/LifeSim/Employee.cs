/*
 * Serializable value record of an employee's name, cost, severance and effectiveness, all set
 * together by the constructor.
 */
using System.Xml.Serialization;

namespace LifeSim
{
	[System.Serializable]
	public struct Employee
	{
		public string employeeName;
		public double cost;
		public double severance;
		public double effectiveness;

		public Employee (string employeeName, double cost, double severance, double effectiveness)
		{
			this.employeeName = employeeName;
			this.cost = cost;
			this.severance = severance;
			this.effectiveness = effectiveness;
		}
	}
}
