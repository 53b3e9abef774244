using UnityEngine;

/// <summary>
/// The daily bonus popup: shows the melons given; its close button sends closedCallback to
/// callbackTarget and removes the popup. PopupManager.showBonusPopup sets its fields.
/// </summary>
public class BonusPopup : MonoBehaviour {
	public string closedCallback;
	public GameObject callbackTarget;
	public int melonsToGive;
	public GameObject closeButton;
	public CCText melonsText;
	
	void Start() {
		melonsText.Font = FontLocalizer.getFont();
		melonsText.renderer.materials = new Material[]{ FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black) };
		melonsText.Text = "+" + melonsToGive;
		
		InteractionUtils.addObject(closeButton, "onClosePressed", this.gameObject, Utils.getCamera("HudCam"));
	}
	
	public void onClosePressed() {
		SoundManager.playButton();
		callbackTarget.SendMessage(closedCallback);
		PopupManager.instance.removePopup(this.gameObject);
	}
	
	void OnDestroy() {
		InteractionUtils.removeObject(closeButton);
	}
}
