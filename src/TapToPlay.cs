/*
 * Runs the title screen's tap-to-play prompt. It applies the localized font, materials and text,
 * then either snaps the prompt to the center or slides it there, and afterwards pulses it forever
 * with two scale tweens that call each other through completion callbacks. The first tap switches
 * to gameplay music and tells the title and level scripts to start their animations. It also logs
 * to analytics whether sound is on.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class TapToPlay : MonoBehaviour {
	
	public CCText tapToPlayText;
	public LevelController levelController;
	public TitleMain titleMainScript;
	
	/// <summary>
	/// Set on the first tap and never cleared, so the start sequence runs once per instance and
	/// later taps do nothing.
	/// </summary>
	private bool playPressed = false;
	
	// Use this for initialization
	void Start () {
		tapToPlayText.Font = FontLocalizer.getFont();
		tapToPlayText.renderer.materials = new Material[] { FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black) };
		
		tapToPlayText.Text = Localizer.getString("tapToPlay");
		
		InteractionUtils.addObject(gameObject, "onTapToPlay", gameObject, Utils.getCamera("HudCam"));
	}
	
    public void onTapToPlay() {
		if(! playPressed) {
			playPressed = true;
			BackgroundMusic.instance.startPlayMusic();
			titleMainScript.disableHud();
			titleMainScript.playMagnifierAnimation();

			levelController.playBeginLevelCameraAnim();
			
			Dictionary<string, string> eventData = new Dictionary<string, string>();
			
			// While the unique flag is unset, the sound state is logged under BY_UNIQUE and the
			// flag is then set. Every later time it goes under BY_SESSION, so each event carries
			// exactly one of the two keys.
			if(! Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.SOUND_ENABLED)) {
				eventData[FlurryEvents.BY_UNIQUE] = Configuration.soundIsOn()? FlurryEvents.YES : FlurryEvents.NO;
				Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.SOUND_ENABLED, true);
			} else {
				eventData[FlurryEvents.BY_SESSION] = Configuration.soundIsOn()? FlurryEvents.YES : FlurryEvents.NO;
			}
			
			FlurryAndroid.logEvent (FlurryEvents.SOUND_ENABLED, eventData, false);
		}
    }
	
	public void startTapToPlayAnim (bool showNow) {
		if (showNow) {
			// Snaps x to 0 and keeps y and z, which is the same target the animated branch moves
			// to.
			transform.position = new Vector3(0, gameObject.transform.position.y, gameObject.transform.position.z);			
			startScaleUp();
		} else {
			// anim move
			GameObject gameObject = this.gameObject;
			
			Hashtable args = new Hashtable();
			args.Add("x", 0);
			args.Add("time", 1);
			args.Add("easetype", "easeOutQuint");
			// When the slide ends, iTween calls onTapToPlayComplete by name and the pulse begins.
			args.Add("onComplete", "onTapToPlayComplete");
			args.Add("onCompleteTarget", gameObject);
			
			iTween.MoveTo(gameObject, args);
		}
	}
	
	private void onTapToPlayComplete() {
		
		startScaleUp();
	}
	
	private void startScaleUp() {
		GameObject gameObject = this.gameObject;
		
		Hashtable args = new Hashtable();
		// Targets are read from the current scale when each tween starts. From a scale of 1 this
		// shrinks to 0.8, and startScaleDown grows it back to 1.
		args.Add("x", gameObject.transform.localScale.x - 0.2f);
		args.Add("y", gameObject.transform.localScale.y - 0.2f);
		args.Add("z", gameObject.transform.localScale.z - 0.2f);
		args.Add("time", 1);
		// easeInBack first pulls slightly outward before shrinking, and easeOutElastic overshoots
		// on the way back.
		args.Add("easetype", "easeInBack");
		args.Add("onComplete", "onScaledUp");
		args.Add("onCompleteTarget", gameObject);
		
		iTween.ScaleTo(gameObject, args);
	}
	
	private void onScaledUp() {
		startScaleDown();
	}
	
	private void startScaleDown() {
		GameObject gameObject = this.gameObject;
		
		Hashtable args = new Hashtable();
		args.Add("x", gameObject.transform.localScale.x + 0.2f);
		args.Add("y", gameObject.transform.localScale.y + 0.2f);
		args.Add("z", gameObject.transform.localScale.z + 0.2f);
		args.Add("time", 1);
		args.Add("easetype", "easeOutElastic");
		args.Add("onComplete", "onScaledDown");
		args.Add("onCompleteTarget", gameObject);
		
		iTween.ScaleTo(gameObject, args);
	}
	
	private void onScaledDown() {
		startScaleUp();
	}
	
	public void OnDestroy() {
		// Paired with the addObject call in Start.
		InteractionUtils.removeObject(gameObject);
	}
}
