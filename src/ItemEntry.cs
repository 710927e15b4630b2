/*
 * Holds the UI text, image and buy button for one shop item row.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemEntry : MonoBehaviour
{
	public Text itemName;
	public Button buyButton;
	public Text itemPrice;
	public Text itemDescription;
	public Image itemImage;
	public Text progress;
}
