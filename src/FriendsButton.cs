/*
 * Slides a HUD button in from the left. On tap it plays the button sound and opens the friends
 * popup, naming onFriendsPopupClosed on this object as the callback.
 */
using UnityEngine;
using System.Collections;

public class FriendsButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject gameObject = this.gameObject;
		
		Hashtable args = new Hashtable();
		args.Add("time", 0.5f);
		args.Add("x", -10f);
		args.Add("easeType", "easeOutBack");
		
		iTween.MoveFrom(gameObject, args);
		
		InteractionUtils.addObject(gameObject, "onFriendsButton", gameObject, Utils.getCamera("HudCam"));
	}
	
	void onFriendsButton() {
		SoundManager.playButton();
		
		// The camera is assigned right before each show, so the popup uses the HudCam found at tap
		// time.
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		PopupManager.instance.showFriendsPopup("onFriendsPopupClosed", gameObject);
	}
	
	public void onFriendsPopupClosed() {
	}
	
	void OnDestroy() {
		InteractionUtils.removeObject(gameObject);
	}
}
