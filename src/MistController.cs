/*
 * Applies a timed fog effect by writing RenderSettings through iTween onupdate handlers. gotMist
 * starts an 11-second countdown plus three one-second tweens that pull the fog start and end
 * distances in and fade the fog colour toward MIST_COLOR. When the countdown completes,
 * onMistTimerComplete sends the complete message, clears hasMist and runs three tweens back to the
 * default distances and colour. stopMist instead snaps RenderSettings straight to the defaults and
 * stops the tweens on this object. pauseMist pauses or resumes all value tweens on the object
 * together.
 */
using UnityEngine;
using System.Collections;

public class MistController : MonoBehaviour {
	public static MistController instance;
	
	/// <summary>
	/// The countdown runs from 1 to 11 over 11 seconds.
	/// </summary>
	public static int BASE_MIST_TIME = 11;

	/// <summary>
	/// These defaults are restored by both stopMist and onMistTimerComplete.
	/// </summary>
	private int DEFAULT_END_MIST = 10;
	private int DEFAULT_START_MIST = 8;
	
	private int END_MIST = 4;
	/// <summary>
	/// Nothing here assigns this field, so it holds 0 and gotMist moves the fog start distance to
	/// 0.
	/// </summary>
	private int START_MIST ;
	
	/// <summary>
	/// The Color32 values convert implicitly to Color for use with Color.Lerp.
	/// </summary>
	private Color DEFAULT_FOG_COLOR = new Color32(143,205,236,255);
	private Color MIST_COLOR = new Color32(230, 240, 255, 255);
	
	private string completeCallback;
	private GameObject callbackTarget;
	public bool hasMist = false;
	void Awake() {
		if (instance) {
			print("Only one instance of the MistController script in a scene is allowed");
			return;
		} else {
			instance = this;
		}
	}
	public static void stopMist() {
		if (instance.hasMist) {
			instance.hasMist = false;
			// Sets the defaults at once, with no fade.
			RenderSettings.fogColor = instance.DEFAULT_FOG_COLOR;
			RenderSettings.fogStartDistance = instance.DEFAULT_START_MIST;
			RenderSettings.fogEndDistance = instance.DEFAULT_END_MIST;
			
			iTween.Stop(instance.gameObject);
		}
	}
	
	public static void pauseMist(bool status) {
		if (instance.hasMist) {
			if (status) {
				iTween.Pause(instance.gameObject, "value");
			} else {
				iTween.Resume(instance.gameObject, "value");
			}
		}
	}
	
	public static void gotMist(string complete, GameObject target) {
		
   		// A call made while mist is active is ignored.
   		if (!instance.hasMist) {
			
			instance.hasMist = true;
			instance.completeCallback = complete;
			instance.callbackTarget = target;
			
			//timer for the mist
			iTween.ValueTo(instance.gameObject, 
						   new Hashtable() {
								{"name", "mistCountdown"} ,
								{"from", 1}, 
								{"to", BASE_MIST_TIME},
								{"time", BASE_MIST_TIME},
								{"easetype", "linear"},
								{"oncomplete", "onMistTimerComplete"},
								{"oncompletetarget", instance.gameObject},
								{"onupdate", "onMistTimerUpdate"},
								{"onupdatetarget", instance.gameObject}
							  }
						  );
			
			// The end distance waits 1 s before moving, while the start distance and colour begin
			// at once, so the start drops to 0 during the first second and the end moves to 4
			// during the next.
			iTween.ValueTo(instance.gameObject,
						   new Hashtable() {
							{"from", RenderSettings.fogEndDistance},
							{"to", instance.END_MIST},
							{"time", 1f},
							{"easetype", "linear"},
			 				{"delay", 1f},
							{"onupdate", "onMistEndDistanceUpdate"},
							{"onupdatetarget", instance.gameObject}
				 			}
					    );

			// "from" reads the current fog value, so a fade that starts mid-restore continues from
			// wherever the fog is.
			iTween.ValueTo(instance.gameObject,
						   new Hashtable() {
							{"from", RenderSettings.fogStartDistance},
							{"to", instance.START_MIST},
							{"time", 1f},
							{"easetype", "linear"},
			 				{"onupdate", "onMistStartDistanceUpdate"},
					    	{"onupdatetarget", instance.gameObject}
				 			}
					    );
			//chaging the color
			
			iTween.ValueTo(instance.gameObject,
						   new Hashtable() {
							{"from", 0f},
							{"to", 1f},
							{"time", 1f},
							{"easetype", "linear"},
			 				{"onupdate", "onMistColorUpdate"},
					    	{"onupdatetarget", instance.gameObject}
				 			}
					    );
			
		}  
	}
	
	private void onMistEndDistanceUpdate (float val) {
		RenderSettings.fogEndDistance = val;
	}
	
	private void onMistStartDistanceUpdate (float val) {
		RenderSettings.fogStartDistance = val;
	}
	
	/// <summary>
	/// val runs from 0 to 1; for example, 0.5 gives the colour halfway between the default and the
	/// mist colour.
	/// </summary>
	private void onMistColorUpdate(float val) {
		RenderSettings.fogColor = Color.Lerp(DEFAULT_FOG_COLOR, MIST_COLOR, val);
	}
	
	private void onMistTimerUpdate(int val) {
	}
	
	private void onMistTimerComplete() {
		callbackTarget.SendMessage(completeCallback);
		// hasMist is cleared here, so stopMist and pauseMist no longer affect the restore tweens
		// that follow.
		instance.hasMist = false;
		
		// The restore runs in the reverse order: the end distance moves first and the start
		// distance waits 1 s.
		iTween.ValueTo(instance.gameObject,
						   new Hashtable() {
							{"from", RenderSettings.fogEndDistance},
							{"to", instance.DEFAULT_END_MIST},
							{"time", 1f},
							{"easetype", "linear"},
			 				{"onupdate", "onMistEndDistanceUpdate"},
							{"onupdatetarget", instance.gameObject}
				 			}
					    );

		iTween.ValueTo(instance.gameObject,
						   new Hashtable() {
							{"from", RenderSettings.fogStartDistance},
							{"to", instance.DEFAULT_START_MIST},
							{"time", 1f},
							{"delay", 1f},
							{"easetype", "linear"},
			 				{"onupdate", "onMistStartDistanceUpdate"},
					    	{"onupdatetarget", instance.gameObject}
				 			}
					    );
		//chaging the color
		
		iTween.ValueTo(instance.gameObject,
						   new Hashtable() {
							{"from", 1f},
							{"to", 0f},
							{"time", 1f},
							{"easetype", "linear"},
			 				{"onupdate", "onMistColorUpdate"},
					    	{"onupdatetarget", instance.gameObject}
				 			}
					    );

		
	}
}
