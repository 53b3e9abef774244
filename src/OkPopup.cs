using UnityEngine;

/// <summary>
/// A message with one button; its ok button sends closedCallback to callbackTarget and removes
/// the popup. PopupManager.showOkPopup sets its fields.
/// </summary>
public class OkPopup : MonoBehaviour {
	public string message;
	public string closedCallback;
	public GameObject callbackTarget;
	public CCText textField;
	public GameObject okButton;
	
	void Start() {
		textField.Font = FontLocalizer.getFont();
		textField.renderer.materials = new Material[]{ FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black) };
		textField.Text = message;
		
		InteractionUtils.addObject(okButton, "onOkPressed", this.gameObject, Utils.getCamera("HudCam"));
	}
	
	public void onOkPressed() {
		SoundManager.playButton();
		// Not every opener has a receiver for it (the rewarded video passes its own object).
		callbackTarget.SendMessage(closedCallback, SendMessageOptions.DontRequireReceiver);
		PopupManager.instance.removePopup(this.gameObject);
	}
	
	void OnDestroy() {
		InteractionUtils.removeObject(okButton);
	}
}
