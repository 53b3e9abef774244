using UnityEngine;
using System.Collections;

/// <summary>
/// Singleton that runs the shield timer. While the shield is up a shieldable obstacle does not end
/// the run. Its time comes from the balance data.
/// </summary>
public class ShieldController : MonoBehaviour {
	public static ShieldController instance;
	
	public static int BASE_SHIELD_TIME;
	
	public bool hasShield = false;
	void Awake() {
		if (instance) {
			print("Only one instance of the ShieldController script in a scene is allowed");
			return;
		} else {
			instance = this;
		}
	}
	public static void stopShield() {
		if (instance.hasShield) {
			instance.hasShield = false;
			
			iTween.Stop(instance.gameObject);
		}
	}
	
	public static void pauseShield(bool status) {
		if (instance.hasShield) {
			if (status) {
				iTween.Pause(instance.gameObject, "value");
			} else {
				iTween.Resume(instance.gameObject, "value");
			}
		}
	}
	
	/// <summary>
	/// A call while the shield is already up is ignored, so the running timer is not extended.
	/// </summary>
	public static void gotShield() {
		if (!instance.hasShield) {
			instance.hasShield = true;
			// Counts from 1 to the duration in seconds.
			iTween.ValueTo(instance.gameObject, 
						   new Hashtable() {
								{"name", "shieldCountdown"} ,
								{"from", 1}, 
								{"to", BASE_SHIELD_TIME},
								{"time", BASE_SHIELD_TIME},
								{"easetype", "linear"},
								{"oncomplete", "onShieldTimerComplete"},
								{"oncompletetarget", instance.gameObject}
							  }
						  );
		}
	}
	
	private void onShieldTimerComplete() {
		instance.hasShield = false;
	}
}
