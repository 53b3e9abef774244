using UnityEngine;

/// <summary>
/// A message with one button; PopupManager.showOkPopup sets its fields.
/// </summary>
public class OkPopup : MonoBehaviour {
	public string message;
	public string closedCallback;
	public GameObject callbackTarget;
}
