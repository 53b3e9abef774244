using UnityEngine;

/// <summary>
/// The daily bonus popup; PopupManager.showBonusPopup sets its fields.
/// </summary>
public class BonusPopup : MonoBehaviour {
	public string closedCallback;
	public GameObject callbackTarget;
	public int melonsToGive;
}
