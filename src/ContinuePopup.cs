/*
 * Offers a paid continue with a five-second timer; when the timer finishes, the popup declines on
 * its own. Paying deducts priceMelons, sends yesCallback and closes. Too few melons opens the
 * store and pauses the timer and audio until the store closes.
 */
using UnityEngine;
using System.Collections;

public class ContinuePopup : MonoBehaviour 
{
	public 	string 	yesCallback;
	public	string	noCallback;
	public	GameObject	callbackTarget;
	public 	CCText	requiredMelonsText;
	public	int		priceMelons;

	public	GameObject	saveMeButton;
	public	CCText		saveMeText;

	public	GameObject	timerBarFill;

	public 	int currentMelons;

	private float seconds = 5f;
	private void Start()
	{
		requiredMelonsText.Text = "x" + priceMelons.ToString();

		saveMeText.Font = FontLocalizer.getFont();
		saveMeText.renderer.materials = new Material[]{FontLocalizer.getShadow()};
		saveMeText.Text = Localizer.getString("continue_saveMe");
		InteractionUtils.addObject(this.saveMeButton, "onSaveMePressed", this.gameObject, Utils.getCamera("HudCam"));
		this.audio.Play();

		Hashtable hash = new Hashtable();
		hash.Add("x", 1);
		hash.Add("time", seconds);
		hash.Add("easetype", "linear");
		hash.Add("onComplete", "onTimerFillCompleted");
		hash.Add("onCompleteTarget", this.gameObject);
		// ScaleFrom animates linearly from x = 1 back to the bar's current scale over the five
		// seconds.
		iTween.ScaleFrom(timerBarFill, hash);
	}

	private void onTimerFillCompleted()
	{
		this.audio.Pause();
		onNoPressed();
	}

	private void onSaveMePressed()
	{
		SoundManager.playButton();
		if(Configuration.melons() >= this.priceMelons)
		{
			Configuration.melons(Configuration.melons() - this.priceMelons);
			callbackTarget.SendMessage(this.yesCallback);	
			var parameters = new System.Collections.Generic.Dictionary<string, string>();
			parameters[FlurryEvents.BY_SESSION] = FlurryEvents.USED;
			FlurryAndroid.logEvent(FlurryEvents.SAVE_ME_CLICKED, parameters, false);
			PopupManager.instance.removePopup(gameObject);
		}
		else
		{
			// Snapshot of the balance before the store opens, compared in onStoreClosed to tell
			// whether melons were bought.
			currentMelons = Configuration.melons();
			PopupManager.instance.hudCam = Utils.getCamera("HudCam");
			PopupManager.instance.showStorePopup("onStoreClosed", this.gameObject, true);
			this.audio.Pause();
			iTween.Pause(this.timerBarFill);
		}
	}

	public void onNoPressed()
	{
		SoundManager.playButton();
		callbackTarget.SendMessage(this.noCallback);	
		PopupManager.instance.removePopup(gameObject);
	}

	/// <summary>
	/// Logs whether the balance grew, then resumes the timer and audio; the player still has to
	/// press save again to pay.
	/// </summary>
	private void onStoreClosed()
	{
		var parameters = new System.Collections.Generic.Dictionary<string, string>();
		if(Configuration.melons() > currentMelons)
		{
			parameters[FlurryEvents.BY_SESSION] = FlurryEvents.PURCHASED;
		}
		else
		{
			parameters[FlurryEvents.BY_SESSION] = FlurryEvents.NOT_PURCHASED;
		}
		FlurryAndroid.logEvent(FlurryEvents.SAVE_ME_CLICKED, parameters, false);
		this.audio.Play();
		iTween.Resume(this.timerBarFill);
		// Updates the baseline so a second store visit is compared against the new balance.
		this.currentMelons = Configuration.melons();
	}

	private void OnDestroy () 
	{
		InteractionUtils.removeObject(this.saveMeButton);
	}
}
