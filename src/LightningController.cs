/*
 * Runs one timed lightning boost per scene. gotLightning starts a linear iTween value countdown on
 * this object, schedules the looping clip to follow the start clip, and stores the callback names
 * and target. While the countdown runs, onLightningTimerUpdate sends the almost-complete message
 * once, near the end, and swaps the loop for the end clip. onLightningTimerComplete then sends the
 * complete message and clears hasLightning. The static methods all go through instance, so an
 * Awake must have set it before any of them is called.
 */
using UnityEngine;
using System.Collections;

public class LightningController : MonoBehaviour {
	/// <summary>
	/// Set by the first Awake to run; the static methods read it without a null check.
	/// </summary>
	public static LightningController instance;
	
	public const int SPEED_CHANGE= 3 ;
	public const int CAMERA_FOV_CHANGE = 30 ;
	
	/// <summary>
	/// The boost lasts (BASE + upgrade level * UPDATE) * flashBonus seconds; for example, upgrade
	/// level 2 with bonus 1 gives (5 + 2*1)*1 = 7 seconds.
	/// </summary>
	public static int BASE_LIGHTNING_TIME = 5;
	public static int UPDATE_LIGHTNING_TIME = 1;
	public static int FILL_TURBO_TIME = 5;
	
	
	public AudioClip flashBeginSound;
	public AudioClip flashLoopSound;
	public AudioClip flashEndSound;
	
	private string completeCallback;
	private string almostCompleteCallback;
	private GameObject callbackTarget;
	/// <summary>
	/// Ensures the warning is sent only once per activation; pauseLightning also reads it to decide
	/// whether the loop clip should resume.
	/// </summary>
	private bool almostCompleteCallbackSent ;
	public bool hasLightning = false;
	
	/// <summary>
	/// Multiplier taken from the character's "bonusFlash" entry; a value of zero or less falls back
	/// to 1.
	/// </summary>
	private int flashBonus = 1 ;
	void Awake() {
		// A second copy only prints a message, so instance keeps pointing at the first one.
		if (instance) {
			print("Only one instance of the LightningController script in a scene is allowed");
			return;
		} else {
			instance = this;
		}
	}
	public static void stopLightning() {
		// Stopping the tween this way means neither callback is sent for the interrupted run.
		if (instance.hasLightning) {
			instance.hasLightning = false;
			instance.almostCompleteCallbackSent = false;
			
			iTween.Stop(instance.gameObject);
			
			instance.audio.Stop();
		}
	}
	
	public static void pauseLightning(bool status) {
		if (instance.hasLightning) {
			if (status) {
				// The "value" filter pauses only the ValueTo tweens on this object.
				iTween.Pause(instance.gameObject, "value");
				instance.audio.Pause();
			} else {
				iTween.Resume(instance.gameObject, "value");
				// After the warning the loop has stopped and only the end sound plays.
				if (!instance.almostCompleteCallbackSent) instance.audio.Play();
			}
		}
	}
	
	public static void gotLightning(string complete, string almostComplete, GameObject target) {
		if (!instance.hasLightning) {
			
			// The loop is scheduled on the audio DSP clock 0.6 s before the start clip ends, so
			// the two clips overlap; a 2.0 s start clip puts the loop at now + 1.4 s.
			double dspTime = AudioSettings.dspTime + instance.flashBeginSound.length - 0.6;
			instance.audio.loop = true;
			instance.audio.clip = instance.flashLoopSound;
			instance.audio.PlayScheduled(dspTime);
			
			instance.audio.PlayOneShot(instance.flashBeginSound, Mathf.Min(AudioListener.volume, 1f));
			
			
			string charId = Configuration.currentCharacterId();
			// If the character has no entry, or "bonusFlash" is not a boxed int, the cast or the
			// indexing throws.
			Hashtable charInstance = (Hashtable)CharacterData.BUGS_DATA[charId] ;
			if ( (int) charInstance["bonusFlash"] > 0 )
				instance.flashBonus = (int) charInstance["bonusFlash"] ;
			else
				instance.flashBonus = 1 ;
			// The flag is cleared before the run starts so that this run can send its own warning.
			instance.almostCompleteCallbackSent = false;
			instance.hasLightning = true;
			instance.completeCallback = complete;
			instance.almostCompleteCallback = almostComplete;
			instance.callbackTarget = target;
			// The value rises from 1 to N over N seconds, so it grows by (N-1)/N per second; for N
			// = 7 it reaches 5 after about 4.7 seconds.
			iTween.ValueTo(instance.gameObject, 
						   new Hashtable() {
								{"name", "lightningCountdown"} ,
								{"from", 1}, 
								{"to", ((BASE_LIGHTNING_TIME + Configuration.upgrade("lightningDuration")*UPDATE_LIGHTNING_TIME )*instance.flashBonus)},
								{"time", (BASE_LIGHTNING_TIME + Configuration.upgrade("lightningDuration")*UPDATE_LIGHTNING_TIME)*instance.flashBonus},
								{"delay", 0},
								{"easetype", "linear"},
								{"oncomplete", "onLightningTimerComplete"},
								{"oncompletetarget", instance.gameObject},
								{"onupdate", "onLightningTimerUpdate"},
								{"onupdatetarget", instance.gameObject}
							  }
						  );
			
			
		}
	}
	
	private void onLightningTimerUpdate(int val) {
		// The target is recomputed on every update, so changing the upgrade level mid-run moves
		// the trigger point; for a 7-second run the warning fires when val equals 5.
		if (val == ((BASE_LIGHTNING_TIME + Configuration.upgrade("lightningDuration")*UPDATE_LIGHTNING_TIME)*instance.flashBonus - 2) && !almostCompleteCallbackSent) {	// -2 so this triggers before onCompleteCallback for sure
			callbackTarget.SendMessage(almostCompleteCallback);
			almostCompleteCallbackSent = true;
			
			instance.audio.Stop();
			instance.audio.PlayOneShot(instance.flashEndSound, Mathf.Min(AudioListener.volume, 1f));
		}
	}
	
	private void onLightningTimerComplete() {
		// almostCompleteCallbackSent stays set until the next gotLightning or stopLightning call.
		callbackTarget.SendMessage(completeCallback);
		instance.hasLightning = false;
		
		instance.audio.Stop();
	}
}
