using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The texts of one cash tier in the cash shop, filled by UIHandler.UpdateIAPCashTexts.
/// </summary>
public class InAppPurchase : MonoBehaviour
{
    public Text labelText;
    public Text descriptionText;
}
