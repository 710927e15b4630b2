/*
 * Holds the UI text and hire/fire buttons for one employee row.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmployeeEntry : MonoBehaviour
{
	public Text employeeName;
	public Text employeeCost;
	public Text employeeEffectiveness;
	public Button hire;
	public Button fire;
}
