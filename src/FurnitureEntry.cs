/*
 * Holds the UI text, image and upgrade button for one furniture row.
 */
using UnityEngine;
using UnityEngine.UI;

public class FurnitureEntry : MonoBehaviour
{
	public Text furnitureName;
	public Button upgradeButton;
	public Text level;
	public Text upgradeCost;
	public Image furnitureImage;
}
