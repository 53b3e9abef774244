/*
 * Slides a HUD button in from an x offset with an overshooting ease and registers it for taps on
 * HudCam. A tap calls onChooseBugButton, which only plays the button sound.
 */
using UnityEngine;
using System.Collections;

public class ChooseBugButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject gameObject = this.gameObject;
		
		Hashtable args = new Hashtable();
		args.Add("time", 0.5f);
		args.Add("x", 10);
		args.Add("easeType", "easeOutBack");
		
		iTween.MoveFrom(gameObject, args);
		
		InteractionUtils.addObject(gameObject, "onChooseBugButton", gameObject, Utils.getCamera("HudCam"));
	}
	
	void onChooseBugButton() {
		SoundManager.playButton();
	}
	
	public void onChooseBugPopupClosed() {
	}
	
	void OnDestroy() {
		// Paired with the addObject call in Start.
		InteractionUtils.removeObject(gameObject);
	}
}
