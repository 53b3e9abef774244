/*
 * Runs one timed magnet per scene. gotMagnet reads the character's "bonusMagnet" multiplier,
 * stores the callback names and target, and starts a linear iTween value countdown on this object.
 * onMagnetTimerUpdate sends the almost-complete message once, two units before the end.
 * onMagnetTimerComplete sends the complete message and clears hasMagnet. stopMagnet and
 * pauseMagnet act only while hasMagnet is set, and every static method needs instance to have been
 * set by Awake.
 */
using UnityEngine;
using System.Collections;

public class MagnetContoller : MonoBehaviour {
	public static MagnetContoller instance;
	
	/// <summary>
	/// The magnet lasts (BASE + upgrade level * UPDATE) * magnetBonus seconds; for example, upgrade
	/// level 3 with bonus 2 gives (8 + 3*2)*2 = 28 seconds.
	/// </summary>
	public static int BASE_MAGNET_TIME = 8;
	public static int UPDATE_MAGNET_TIME = 2;

	private string completeCallback;
	private string almostCompleteCallback;
	private GameObject callbackTarget;
	private bool almostCompleteCallbackSent ;
	public bool hasMagnet = false;
	/// <summary>
	/// Set from "bonusMagnet"; a value of zero or less falls back to 1.
	/// </summary>
	private int magnetBonus = 1 ;
	void Awake() {
		if (instance) {
			print("Only one instance of the MagnetContoller script in a scene is allowed");
			return;
		} else {
			instance = this;
		}
	}
	public static void stopMagnet() {
		if (instance.hasMagnet) {
			instance.hasMagnet = false;
			instance.almostCompleteCallbackSent = false;
			
			// Stops every tween on this object, so neither callback is sent for the interrupted
			// run.
			iTween.Stop(instance.gameObject);
		}
	}
	
	public static void pauseMagnet(bool status) {
		if (instance.hasMagnet) {
			if (status) {
				iTween.Pause(instance.gameObject, "value");
			} else {
				iTween.Resume(instance.gameObject, "value");
			}
		}
	}
	
	public static void gotMagnet(string complete, string almostComplete, GameObject target) {
		// A call made while a magnet is active is ignored, and the first run keeps its own
		// callbacks and target.
		if (!instance.hasMagnet) {
			
			string charId = Configuration.currentCharacterId();
			Hashtable charInstance = (Hashtable)CharacterData.BUGS_DATA[charId] ;
			if ( (int) charInstance["bonusMagnet"] > 0 )
				instance.magnetBonus = (int) charInstance["bonusMagnet"] ;
			else
				instance.magnetBonus = 1 ;
			instance.almostCompleteCallbackSent = false;
			instance.hasMagnet = true;
			instance.completeCallback = complete;
			instance.almostCompleteCallback = almostComplete;
			instance.callbackTarget = target;
			iTween.ValueTo(instance.gameObject, 
						   new Hashtable() {
								{"name", "magnetCountdown"} ,
								{"from", 1}, 
								{"to", (BASE_MAGNET_TIME + Configuration.upgrade("magnetDuration")*UPDATE_MAGNET_TIME)*instance.magnetBonus },
								{"time", (BASE_MAGNET_TIME + Configuration.upgrade("magnetDuration")*UPDATE_MAGNET_TIME)*instance.magnetBonus },
								{"delay", 0},
								{"easetype", "linear"},
								{"oncomplete", "onMagnetTimerComplete"},
								{"oncompletetarget", instance.gameObject},
								{"onupdate", "onMagnetTimerUpdate"},
								{"onupdatetarget", instance.gameObject}
							  }
						  );
		}
	}
	
	private void onMagnetTimerUpdate(int val) {
		// The check compares against the recomputed duration minus 2, so a 10-second run sends the
		// warning when val equals 8.
		if (val == (BASE_MAGNET_TIME + Configuration.upgrade("magnetDuration")*UPDATE_MAGNET_TIME)*instance.magnetBonus - 2 && !almostCompleteCallbackSent) {	// -2 so this triggers before onCompleteCallback for sure
			callbackTarget.SendMessage(almostCompleteCallback);
			almostCompleteCallbackSent = true;
			
		}
	}
	
	private void onMagnetTimerComplete() {
		callbackTarget.SendMessage(completeCallback);
		// SendMessage runs the receiver straight away, so hasMagnet is still true inside the
		// handler, and a gotMagnet call made there is ignored.
		instance.hasMagnet = false;
	}
}
