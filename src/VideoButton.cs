/*
 * Offers a rewarded video that is live only while an ad is available and no cooldown runs. A
 * completed video gives 20 melons. Completed and incomplete videos both disable the button, start
 * a cooldown shown on the label, and fetch the next ad. The remaining cooldown and a timestamp go
 * to PlayerPrefs on pause and destroy and are reloaded on start and resume, so time away counts.
 * Enabling and disabling register the tap handler and brighten or dim the child meshes by 1.5.
 */
using UnityEngine;

public class VideoButton : MonoBehaviour {

	public CCText labelText;
	public VerticalScroller scroller;
	public GameObject cherriesIndicator;
    public GameObject melonsIndicator;
	/// <summary>
	/// Tracks whether the handler is registered and the children are bright; the early returns keep
	/// the 1.5 scaling from being applied twice in a row.
	/// </summary>
	private bool isEnabled = false;
	private string buttonText;

	private bool timerEnabled = false;
	private double waitingTime = 300f; //5mins
	
    
    void Start()
    {
		Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			// An ad that becomes available does not enable the button during a cooldown;
			// UpdateVideoTimer enables it when the cooldown ends.
			if ( adState.Equals("available") && !timerEnabled ) {
				EnableButton();
			}
			if ( adState.Equals("fetch_failed") ) {
				print ("HeyzapAds - video fetch failed");
			}
			if ( adState.Equals("incentivized_result_complete") ) {
				GiveReward();
				DisableButton();
				
				timerEnabled = true;
				Heyzap.HZIncentivizedAd.Fetch();
			}
			if ( adState.Equals("incentivized_result_incomplete") ) {
				DisableButton();
				//enable a 5 mins timer
				timerEnabled = true;
				Heyzap.HZIncentivizedAd.Fetch();
			}
			if ( adState.Equals("audio_starting") ) {
                //music should be muted forcibly here since the video plays sound of itself disregarding when we intialize AudioListener.volume in any scripts
				AudioListener.volume = 0f;
			}
			if ( adState.Equals("audio_finished") ) {
                //restore music volume
				AudioListener.volume = (Configuration.soundIsOn() ? 1 : 0);
			}
		};
		
		Heyzap.HZIncentivizedAd.SetDisplayListener(listener);
		buttonText = Localizer.getString("continue_watchVideo");
		LoadVideoTimerData();
		// LoadVideoTimerData runs first, so a saved cooldown keeps the button off.
		isEnabled = Heyzap.HZIncentivizedAd.IsAvailable() && !timerEnabled;
		if(isEnabled) {
			InteractionUtils.addObject(gameObject, "onVideoButtonPressed", gameObject, Utils.getCamera("HudCam"));
		}
		else {
			// Children start dimmed so that a later EnableButton, which multiplies by 1.5,
			// restores their color.
			for(int i = 0; i < transform.childCount; i++)
			{
				if(transform.GetChild(i).GetComponent<MeshRenderer>() != null) {
					transform.GetChild(i).GetComponent<MeshRenderer>().material.color /= 1.5f;
				}
			}
		}
    }

	void Update(){
		if (timerEnabled) { UpdateVideoTimer(); }
	}
	

	void UpdateVideoTimer(){
		waitingTime -= Time.deltaTime;

		// At zero the cooldown ends, waitingTime is reset for the next run, and the button is
		// enabled only if an ad is ready.
		if( waitingTime <= 0f ){
			waitingTime = 301f;
			timerEnabled = false;
			labelText.Text = buttonText;
			if( Heyzap.HZIncentivizedAd.IsAvailable() ){ EnableButton (); }
		}
		else {
			// The label reads mm:ss with padded seconds: 125.4 seconds shows 02:05, and 300 shows
			// 05:00.
			if ( ((int)waitingTime % 60) < 10)  { 
				labelText.Text = "0" + ((int)(waitingTime/60.0)).ToString () + ":0" + ((int)(waitingTime % 60.0)).ToString ();
			}
			else { labelText.Text = "0" + ((int)(waitingTime/60.0)).ToString () + ":" + ((int)(waitingTime % 60.0)).ToString (); };
		}
	}


	void LoadVideoTimerData(){
		double currentTimestamp = GetTimestamp();
		// Saved wait minus time elapsed since saving. On first run the defaults make the elapsed
		// time huge, and a saved "-1" is always ≤ 0, so no timer starts. A running timer whose wait
		// has passed ends on the next Update.
		double remainingTime = double.Parse (PlayerPrefs.GetString ("previousWaitingTime", "300")) - (currentTimestamp - double.Parse (PlayerPrefs.GetString ("previousTimestamp", "0")));
		print ("loaded waiting time: " + remainingTime);
		if (remainingTime <= 0) {
			labelText.Text = buttonText;
			if (timerEnabled) { waitingTime = 0; }
		}
		else {
			waitingTime = remainingTime;
			timerEnabled = true;
		}
	}

	/// <summary>
	/// Returns seconds since a fixed UTC moment; only differences between calls are used, so that
	/// moment cancels out.
	/// </summary>
	double GetTimestamp(){
		System.DateTime epochStart = new System.DateTime(1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
		return (System.DateTime.UtcNow - epochStart).TotalSeconds;
	}
    
    void EnableButton()
    {
        if(isEnabled) return;

        InteractionUtils.addObject(gameObject, "onVideoButtonPressed", gameObject, Utils.getCamera("HudCam"));
        for(int i = 0; i < transform.childCount; i++)
        {
            if(transform.GetChild(i).GetComponent<MeshRenderer>() != null) {
                transform.GetChild(i).GetComponent<MeshRenderer>().material.color *= 1.5f;
            }
        }
        isEnabled = true;
    }
    
    void DisableButton()
    {
        if(!isEnabled) return;
        
        InteractionUtils.removeObject(gameObject);
        for(int i = 0; i < transform.childCount; i++)
        {
            if(transform.GetChild(i).GetComponent<MeshRenderer>() != null) {
                transform.GetChild(i).GetComponent<MeshRenderer>().material.color /= 1.5f;
            }
        }
        isEnabled = false;
    }
	
	private void GiveReward()
	{
		SoundManager.playBuy();
		UpdateMelonsEffect(20);

		PopupManager.instance.hudCam = TransactionOperations.instance.hudCam;
		string message = Localizer.getString("scratchCard_winMelons",new string[]{"20"});
		PopupManager.instance.showOkPopup(message, "destroyMessagePopupTransactions", this.gameObject);
	}
    
    public void onVideoButtonPressed()
    {
        // Ignores the release that ends a scroll drag, and any tap when no ad is ready.
        if(scroller.isMoved() || Heyzap.HZIncentivizedAd.IsAvailable()==false) return;
        
        SoundManager.playButton();
        
        Heyzap.HZIncentivizedAd.Show();
    }

	void UpdateCherriesEffect(int itemAmount)
	{
		iTween.ShakePosition(cherriesIndicator, iTween.Hash("x",0.1f, "y",0.1f, "z",0.1f, "delay",0.5f, "time",1f, "easetype",iTween.EaseType.linear));
		iTween.ValueTo(gameObject, iTween.Hash("from",Configuration.cherries(), "to",Configuration.cherries()+itemAmount, "time",1f, "delay",0.5f, "easetype",iTween.EaseType.linear, "onupdate","UpdateCherriesText", "onupdatetarget",this.gameObject));
	}
	
	void UpdateCherriesText(int value)
	{
		Configuration.cherries(value);
	}

	void UpdateMelonsEffect(int itemAmount)
	{
		iTween.ShakePosition(melonsIndicator, iTween.Hash("x",0.1f, "y",0.1f, "z",0.1f, "delay",0.5f, "time",1f, "easetype",iTween.EaseType.linear));
		// Tweens the stored melon total from its current value to the current value plus
		// itemAmount over one second after a half-second delay, writing each step into
		// Configuration.
		iTween.ValueTo(gameObject, iTween.Hash("from",Configuration.melons(), "to",Configuration.melons()+itemAmount, "time",1f, "delay",0.5f, "easetype",iTween.EaseType.linear, "onupdate","UpdateMelonsText", "onupdatetarget",this.gameObject));
	}
	
	void UpdateMelonsText(int value)
	{
		Configuration.melons(value);
	}
	
	void OnApplicationPause(bool pauseStatus) 
	{
		print("OnApplicationPause - VideoButton - " + pauseStatus);
		// A running cooldown is saved as it stands; otherwise -1 is saved, which the loader reads
		// as expired.
		if (pauseStatus) {
			if( timerEnabled ){
				PlayerPrefs.SetString("previousWaitingTime", waitingTime.ToString());
			}
			else {
				PlayerPrefs.SetString("previousWaitingTime", "-1");
			}
			
			PlayerPrefs.SetString("previousTimestamp", GetTimestamp().ToString());
		}
		else if( !pauseStatus ){
			// On resume, the time spent paused is subtracted from the saved wait.
			LoadVideoTimerData();
		}
	}
    
    public void OnDestroy()
    {
		// Saves the same way as on pause, so a cooldown survives the object being destroyed.
		if( timerEnabled ){
			PlayerPrefs.SetString("previousWaitingTime", waitingTime.ToString());
		}
		else {
			PlayerPrefs.SetString("previousWaitingTime", "-1");
		}
		
        PlayerPrefs.SetString("previousTimestamp", GetTimestamp().ToString());
        InteractionUtils.removeObject(gameObject);
    }
}
