/*
 * Shows the flash or magnet icon for the bonus type and writes the multiplier as "x" plus the
 * number; other types leave both icons as they were.
 */
using UnityEngine;

public class BonusGroup : MonoBehaviour {
    public GameObject flashIcon;
    public GameObject magnetIcon;
    public CCText bonusText;

    public void setupBonus(string type, int bonus){
		switch (type) {
		case "bonusMagnet":
			flashIcon.SetActive(false);
			magnetIcon.SetActive(true);
			break;

		case "bonusFlash":
			flashIcon.SetActive(true);
			magnetIcon.SetActive(false);
			break;
		}

		bonusText.Text = "x" + bonus.ToString();
	}
}
