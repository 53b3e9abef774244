using UnityEngine;
using System.Collections;

/// <summary>
/// Singleton for the drunken hazard: runs its timer, and while it lasts left and right are
/// swapped. Its time comes from the balance data.
/// </summary>
public class DrunkController : MonoBehaviour {
	public static DrunkController instance;
	
	public static int BASE_DRUNK_TIME;
	
	public bool isDrunk = false;
	void Awake() {
		if (instance) {
			print("Only one instance of the DrunkController script in a scene is allowed");
			return;
		} else {
			instance = this;
		}
	}
	public static void stopDrunk() {
		if (instance.isDrunk) {
			instance.isDrunk = false;
			
			iTween.Stop(instance.gameObject);
		}
	}
	
	public static void pauseDrunk(bool status) {
		if (instance.isDrunk) {
			if (status) {
				iTween.Pause(instance.gameObject, "value");
			} else {
				iTween.Resume(instance.gameObject, "value");
			}
		}
	}
	
	/// <summary>
	/// A call while the bug is already drunk is ignored, so the running timer is not extended.
	/// </summary>
	public static void gotDrunk() {
		if (!instance.isDrunk) {
			instance.isDrunk = true;
			// Counts from 1 to the duration in seconds.
			iTween.ValueTo(instance.gameObject, 
						   new Hashtable() {
								{"name", "drunkCountdown"} ,
								{"from", 1}, 
								{"to", BASE_DRUNK_TIME},
								{"time", BASE_DRUNK_TIME},
								{"easetype", "linear"},
								{"oncomplete", "onDrunkTimerComplete"},
								{"oncompletetarget", instance.gameObject}
							  }
						  );
		}
	}
	
	private void onDrunkTimerComplete() {
		instance.isDrunk = false;
	}
}
