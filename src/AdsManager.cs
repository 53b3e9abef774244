/*
 * Decides whether to show an interstitial and which provider serves it. showAd checks ADS_ENABLED
 * and Configuration.adsRemoved, counts unforced calls in Configuration.adOccurrence, and acts only
 * on every NUMBER_OF_CLICKS-th call. chooseAdNetworkAndShowAd first tries a provider flagged
 * firstProvider, until DID_SHOW_FIRST_AD is set. It then scores every provider with pidValue,
 * comparing its target percent with its share of ads shown, and tries them from the highest score
 * down until one shows. AD_PROVIDERS_LIST must be set before an ad is chosen; err and I_err keep
 * per-provider history between calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdsManager : MonoBehaviour {
	
	/// <summary>
	/// Used as a modulus below; 1 (an ad on every call) until the mediation XML names a count.
	/// </summary>
	public static int NUMBER_OF_CLICKS = 1;
	/// <summary>
	/// Stays false unless the mediation XML sets enableAds, so no ads show before then.
	/// </summary>
	public static bool ADS_ENABLED = false;
	/// <summary>
	/// Null until the mediation loader assigns it; choosing an ad before then throws a
	/// NullReferenceException.
	/// </summary>
	public static List<AdProviderObject> AD_PROVIDERS_LIST;
	/// <summary>
	/// Static, so once set the first-provider step is skipped for the rest of the app run, even
	/// with a new manager.
	/// </summary>
	public static bool DID_SHOW_FIRST_AD = false;	
	
	public static int ADS_TAPPED = 0;
	public static int ADS_CLOSED = 0;
	
	public static AdsManager instance;


	/**
	* AdProviders Errors, kept per provider name
	*/
	private Dictionary<string, float> err 	= new Dictionary<string, float>();
	/// <summary>
	/// Running sum of each provider's earlier errors; it is weighted 0 in pidValue.
	/// </summary>
	private Dictionary<string, float> I_err 	= new Dictionary<string, float>();

	/**
	* globalProcessValue
	*/
	private float globalProcessValue= 0f;
	
	
	void Awake(){
		if (instance){
			print("Only one instance of the AdsManager script in a scene is allowed");
			return;
		}
		instance = this;
	}
	
	
	
	//return AdsManager.globalProcessValue
	public float getAdsShown(){
		// Counts ads shown through this manager; pidValue divides each provider's count by it.
		return globalProcessValue;
	}
	
	
	//public: show AD
	public void showAd(){
		// A normal call counts toward NUMBER_OF_CLICKS and respects removed ads.
		showAd(false, false);
	}//showAd (public)


	//showAd()
	public void showAd(bool forceAd, bool ignoreAdsRemoved){
		print("ADS_ENABLED: " + ADS_ENABLED + ", adsRemoved: " + Configuration.adsRemoved());
		if(!ADS_ENABLED){
			return;
		}

		if(!ignoreAdsRemoved && Configuration.adsRemoved()){
			return;
		}


		if(!forceAd){
			// With NUMBER_OF_CLICKS 3, the 3rd, 6th and 9th calls show an ad; a value of 0 makes
			// the modulus throw DivideByZeroException.
			Configuration.adOccurrence(Configuration.adOccurrence() + 1);
			if(Configuration.adOccurrence() % NUMBER_OF_CLICKS == 0){
				chooseAdNetworkAndShowAd();
			}
		}else{
			chooseAdNetworkAndShowAd();
		}
	}//showAd()


	//show ad, scan ad provider by name and show it
	private void chooseAdNetworkAndShowAd(){
		print("chooseAdNetworkAndShowAd()");	
		bool didShow = false;
		int i 			= 0;
		// Placeholder index that the max search below always overwrites while scores remain.
		int chosenIndex = 100000000;

		/**
		* show first AD
		*/ 
		AdProviderObject firstProvider 	= null;
		if(!DID_SHOW_FIRST_AD){
			for(i=0; i<AD_PROVIDERS_LIST.Count; i++){
				if(AD_PROVIDERS_LIST[i].getFirstProvider()){
					firstProvider = AD_PROVIDERS_LIST[i];
					break;
				}
			}
			// With no flagged provider, the first-ad step is marked done and never tried again.
			if(firstProvider == null){
				DID_SHOW_FIRST_AD = true;
			}
		
			if(firstProvider != null){
				print("first ad provider: " + firstProvider.getProviderName() + ", getAdState: " + firstProvider.getAdState());
				
				// Success: a cached ad shows and returns, and a failed show falls through to
				// ranking. Error states end the first-ad step and also fall through. Either
				// initialize state returns without any ad and retries the first provider on the
				// next call.
				switch (firstProvider.getAdState()){
					case AD_STATE.SUCCESS_CACHED	:
						didShow 			= firstProvider.showAd();
						DID_SHOW_FIRST_AD 	= true;
						if(didShow){
							globalProcessValue++;
							return;
						}
						break;
						
					case AD_STATE.ERROR_CACHED	:
						didShow 			= false;
						DID_SHOW_FIRST_AD 	= true;											
						break;
						
					case AD_STATE.ERROR_INITIALIZE	:
						didShow 			= false;
						DID_SHOW_FIRST_AD 	= true;
						break;
						
					case AD_STATE.SUCCESS_INITIALIZE:
						didShow 			= false;
						DID_SHOW_FIRST_AD 	= false;
						return;
						
					case AD_STATE.NOT_INITIALIZED	:
						didShow 			= false;
						DID_SHOW_FIRST_AD 	= false;
						return;
				}
			}
		}//if DID_SHOW_FIRST_AD
		
		/**
		* END show first AD
		*/
				
				
		
		float showValue;			
		/**
		* prepare PID values
		*/
		List<AdProviderObject> aux_ADS_PROVIDERS_LIST = new List<AdProviderObject>();
		// pidValues and aux_ADS_PROVIDERS_LIST are parallel, so entries are added and removed at
		// the same index to keep them aligned.
		List<float> pidValues = new List<float>();
		
		
		print("PID values [");	
		for(i=0; i<AD_PROVIDERS_LIST.Count;i++){
			AdProviderObject adProvider = AD_PROVIDERS_LIST[i];
			// The copies only supply names; the show goes through the original object, so its
			// processValue is what grows.
			aux_ADS_PROVIDERS_LIST.Add(adProvider.DuplicateObject());
			
			// A 0% provider gets a very low score, so it is tried last but still tried when every
			// other provider fails.
			if(adProvider.getShowRate() == 0){
				showValue = -100000000f;     
			}else{
				showValue = pidValue(adProvider.getProviderName(), adProvider.getShowRate(), adProvider.getProcessValue());
			}
       		pidValues.Add(showValue);
			
			print("\t\t" + i + ". adNetwork[" + adProvider.getProviderName() + "]: " + showValue + ", (showRate: " + adProvider.getShowRate() + ", processValue: " + adProvider.getProcessValue() + ")");
		}
		print("]");
		print(string.Empty);


		/**
		* PID values
		*/
		while(didShow == false){
			// On ties the first matching index wins. With an empty provider list no index matches,
			// and the lookup below throws.
			float maxValue = Mathf.Max(pidValues.ToArray());
			for(i=0; i<pidValues.Count; i++){
				if(maxValue == pidValues[i]){
					chosenIndex = i;
					break;
				}
			}
	
			print("choosen PID: " + maxValue  + ", adNetwork[" + aux_ADS_PROVIDERS_LIST[chosenIndex].getProviderName() + "]");	
			print("\t1. pidValues: " + pidValues.Count + ", adProvidersList: " + aux_ADS_PROVIDERS_LIST.Count);
      		pidValues.RemoveAt(chosenIndex);
			didShow = showAdFromNetwork(aux_ADS_PROVIDERS_LIST[chosenIndex].getProviderName());
			// Read before the RemoveAt below, because after it chosenIndex points at a different
			// provider.
			string provider = aux_ADS_PROVIDERS_LIST[chosenIndex].getProviderName();
       		aux_ADS_PROVIDERS_LIST.RemoveAt(chosenIndex);
			print("\t2. pidValues: " + pidValues.Count + ", adProvidersList: " + aux_ADS_PROVIDERS_LIST.Count);
			
			if(didShow){
				globalProcessValue++;

				Dictionary<string, string> parameters = new Dictionary<string, string>();
				parameters["Screen"] = Configuration.lastScreen();
				parameters["Interstitial Displayed"] = provider;
				FlurryAndroid.logEvent(FlurryEvents.AD_IMPRESSION, parameters, false);

				break;
			}else{
				print("\t\t>Has no AD available, will try another network...");
				// Stops once every provider has been tried without an ad showing.
				if(pidValues.Count == 0){
					break;
				}
			}			
		}

		print(string.Empty);
		print("====================");
		print(string.Empty);
	}//chooseAdNetworkAndShowAd()
	
	
	//showAd from NETWORK by provider name
	private bool showAdFromNetwork(string name){
		int i=0;
		bool shown = false;
		for(i=0; i<AD_PROVIDERS_LIST.Count; i++){
			if(AD_PROVIDERS_LIST[i].getProviderName() == name){
				shown = AD_PROVIDERS_LIST[i].showAd();
				break;
			}			
		}		
		
		return shown;
	}//showAdFromNetwork
	
		
	//calculate PID value
	private float pidValue(string provider, float showRate, float processValue){
		float last_err, I_err;
		// TryGetValue leaves 0 for a provider not seen before, so its first derivative term is
		// just err.
		this.err.TryGetValue(provider, out last_err);
		this.I_err.TryGetValue(provider, out I_err);

		// The provider's share of the ads shown, in percent: rate 40, processValue 2,
		// globalProcessValue 10 gives err = 40 - 20 = 20. Before any ad the share is 0.
		float err = showRate - (globalProcessValue > 0f ? processValue / globalProcessValue * 100f : 0f);
		this.err[provider] = err;
		
		float P 	= err;
		// Adds the previous error, not the current one, to the running sum.
		this.I_err[provider] = I_err += last_err;
		float D 	= err - last_err;
		
		// Example: err 20 and last_err 10 give 0.1*20 + 0.02*(20-10) = 2.2; the integral term adds
		// nothing.
		return 0.1f * P + 0.0f * I_err + 0.02f * D;
	}
	
	
	
	
}
