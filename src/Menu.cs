/*
 * Close hides the optional highlight first, then deactivates the menu's own GameObject; dependency
 * and associatedScrollRect are not read here.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    public GameObject dependency;
    public GameObject associatedHighlight;
    public ScrollRect associatedScrollRect;

    public void Close()
    {
        if (associatedHighlight != null)
        {
            associatedHighlight.SetActive(false);
        }
        gameObject.SetActive(false);
    }
}
