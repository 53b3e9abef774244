/*
 * Drops a HUD button in from above with a bounce, spins its coin object around y in an endless
 * loop, and registers taps that play the button sound. The spin is started on enable and stopped
 * on disable and destroy, so it follows the object's active state.
 */
using UnityEngine;
using System.Collections;

public class CoinButton : MonoBehaviour {

	public GameObject coinObject;

	// Use this for initialization
	void Start () {
		GameObject gameObject = this.gameObject;
		
		Hashtable args = new Hashtable();
		args.Add("time", 0.5f);
		args.Add("y", 10f);
		args.Add("easeType", "easeOutBounce");
		
		iTween.MoveFrom(gameObject, args);
		
		rotateCoin ();
		
		InteractionUtils.addObject(gameObject, "onCoinButton", gameObject, Utils.getCamera("HudCam"));
	}
	
	void onCoinButton() {
		SoundManager.playButton();
	}
	
	public void onCoinPopupClosed() {
	}
	
	private void rotateCoin () {
		Hashtable args = new Hashtable();
		args.Add("time", 3f);
		// RotateBy treats y 1 as one full turn, so the coin spins once every three seconds.
		args.Add("y", 1);
		args.Add("easeType", "linear");
		args.Add("loopType", "loop");
		
		iTween.RotateBy(coinObject, args);
	}
	
	void OnEnable () {
		rotateCoin();
	}	
	
	void OnDisable () {
		// Stops the loop so that OnEnable can start a fresh one later.
		iTween.Stop(coinObject);
	}
	
	void OnDestroy() {
		iTween.Stop(coinObject);
		InteractionUtils.removeObject(gameObject);
	}	
}
