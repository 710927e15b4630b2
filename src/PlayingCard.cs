/*
 * Initialize records the value and suit, puts that suit's sprite on every suit image and the value
 * on every label, colouring labels red for suits 1 and 3. Flip toggles the card back, so two calls
 * restore the first face.
 */
using UnityEngine;
using UnityEngine.UI;
using LifeSim;

public class PlayingCard : MonoBehaviour
{
    public Sprite[] suits;
    public Color red;
    public PlayingCardValues values;
    public Text[] cardValueText;
    public Image[] cardSuitImgs;
    public GameObject cardBack;

    public void Initialize (string value, int suit)
    {
        values.value = value;
        values.suit = suit;
        for(int i = 0; i < cardSuitImgs.Length; i++)
        {
            cardSuitImgs[i].sprite = suits[values.suit];

        }

        for(int i = 0; i < cardValueText.Length; i++)
        {
            cardValueText[i].text = values.value;
            if(values.suit == 1 || values.suit == 3) //DIAMONDS || HEARTS
            {
                cardValueText[i].color = red;
            }
        }
    }

    public void Flip()
    {
        cardBack.SetActive(!cardBack.activeSelf);
    }

    
}
