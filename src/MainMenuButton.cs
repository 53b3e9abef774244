/*
 * Slides a HUD button in from the right. On tap it plays the button sound and opens the main menu
 * popup through PopupManager, with onMainMenuPopupClosed as the callback name.
 */
using UnityEngine;
using System.Collections;

public class MainMenuButton : MonoBehaviour {

	// Use this for initialization
	 void Start () {
		GameObject gameObject = this.gameObject;
		
		Hashtable args = new Hashtable();
		args.Add("time", 0.5f);
		args.Add("x", 10f);
		args.Add("easeType", "easeOutBack");
		
		iTween.MoveFrom(gameObject, args);
		
		InteractionUtils.addObject(gameObject, "onMainMenu", gameObject, Utils.getCamera("HudCam"));
	}
	
	public void showMainMenuButton() {
		// Start does not run again when the object is reactivated, so the slide-in plays only the
		// first time.
		this.gameObject.SetActive(true);
	}
	
	void onMainMenu () {
		SoundManager.playButton();
		
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		PopupManager.instance.showMainMenu("onMainMenuPopupClosed", gameObject);
	}
	
	public void onMainMenuPopupClosed () {
	}
	
	public void OnDestroy() {
		InteractionUtils.removeObject(gameObject);
	}
}
