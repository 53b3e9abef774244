/*
 * Shows the melon or cherry icon for the unlock currency and writes the price as plain digits; an
 * unknown currency leaves both icons unchanged.
 */
using UnityEngine;

public class UnlockButton : MonoBehaviour
{
    public GameObject cherryIcon;
    public GameObject melonIcon;
    public CCText priceText;

    public void setupUnlock(string currency, int price){
        switch (currency) {
        case "melons":
            cherryIcon.SetActive(false);
            melonIcon.SetActive(true);
            break;

        case "cherries":
            cherryIcon.SetActive(true);
            melonIcon.SetActive(false);
            break;
        }

        priceText.Text = price.ToString();
    }
}
