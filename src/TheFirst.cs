/*
 * Boots the game from an object that survives scene loads. It starts the Heyzap ad SDK with a
 * listener that gates the first interstitial, mutes audio while an ad plays sound, and blocks
 * input while an ad is shown. It then applies frame-rate and volume settings and counts the
 * launch. Next it loads goal, localization, balance and ad-mediation XML one after another, and
 * only after all four finish does it start loading the game scene. On quit it adds this run's time
 * to stored totals, and on pause it logs the last screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * Данный скрипт подгружает все необходимые данные
 */ 
public class TheFirst : MonoBehaviour {
	
	public NextLevelLoader nextLevelLoader;
	
	// Use this for initialization
	IEnumerator Start () {
		
		Heyzap.HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
		DontDestroyOnLoad(gameObject);
		
		Heyzap.HZInterstitialAd.AdDisplayListener  listener = delegate(string adState, string adTag) {
			// Shows the first interstitial at most once per run, and only when ads are not
			// removed, this is not the first launch, and scene index 2 is loaded.
			if ( adState.Equals("available") && ! Configuration.DID_SHOW_FIRST_AD && ! Configuration.adsRemoved() && Configuration.appLaunchCounter() > 1 && Application.loadedLevel == 2)
			{
				Heyzap.HZInterstitialAd.Show();
				Configuration.DID_SHOW_FIRST_AD = true;
			}
			
			if(adState.Equals("audio_starting")) {
				AudioListener.volume = 0;
			} else if(adState.Equals("audio_finished")) {
				// Restores volume from the sound setting rather than to full, so players who
				// turned sound off stay muted.
				AudioListener.volume = Configuration.soundIsOn()? 1 : 0;	
			}
			
			if(adState.Equals("show")) {
				InteractionUtils.interactionDisabled = true;	
			} else if(adState.Equals("hide")) {
				InteractionUtils.interactionDisabled = false;
			} else if(adState.Equals("click"))
			{
				// A click re-enables input the same way a hide does.
				InteractionUtils.interactionDisabled = false;
			}
		};
	
		Heyzap.HZInterstitialAd.SetDisplayListener(listener);
		Heyzap.HZIncentivizedAd.Fetch();
		
		useGUILayout = false;
		
		Application.targetFrameRate = 60;
		
		AudioListener.volume = Configuration.soundIsOn()? 1 : 0;
		
		Configuration.appLaunchCounter( Configuration.appLaunchCounter() + 1 );

		// Загружаем данные о целях
		GoalsOperations goalsOps = GetComponent<GoalsOperations>();
		// Each yield waits for the previous loader to finish. All four loader components must sit
		// on this same object.
		yield return StartCoroutine(goalsOps.loadGoalsDataXML());
		
		// Загружаем данные о локализации
		Localizer localizer = GetComponent<Localizer>();
		yield return StartCoroutine(localizer.loadLocalisationXML());
		
		// Загружаем данные о балансе
		BalanceLoaderOperations balance = GetComponent<BalanceLoaderOperations>();
		yield return StartCoroutine(balance.loadBalanceDataXML());
		
		// Загружаем данные о ad mediation
		AdMediationLoader mediation = GetComponent<AdMediationLoader>();
		yield return StartCoroutine(mediation.loadMediationXML());
		
		// Scene loading starts only after every data loader above has finished.
		nextLevelLoader.startLoading();
	}
	
	void OnApplicationQuit() {
		Configuration.skipTitleAnim(false);
		// realtimeSinceStartup is added to both stored totals at quit, so each run adds its full
		// length.
		Configuration.timePurchase(Configuration.timePurchase() + Time.realtimeSinceStartup);
		Configuration.timeFromFirstStart(Configuration.timeFromFirstStart() + Time.realtimeSinceStartup);
		PlayerPrefs.Save();
	}
	
	public void OnApplicationPause(bool pauseState)
	{
		if(pauseState) {
			Dictionary<string, string> eventData = new Dictionary<string, string>();
			// Records which screen the player was on when the app was paused.
			eventData["Screen"] = Configuration.lastScreen();
			FlurryAndroid.logEvent (FlurryEvents.EXIT_EVENT, eventData, false);
		}
	}
}
