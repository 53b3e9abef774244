/*
 * Holds one ad provider's settings from the mediation XML: its lowercased name, percent show rate,
 * English-only flag and first-provider flag. It also holds processValue, a count of successful
 * shows that AdsManager uses to compute this provider's share of ads shown. showAd skips
 * non-English systems when englishOnly is set, and otherwise logs an AD_IMPRESSION event to
 * Flurry.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdProviderObject{
	private string adProviderName 	= string.Empty;
	/// <summary>
	/// -1 means "not set"; Initialize rejects an object still holding it.
	/// </summary>
	private int showRate 			= -1;
	private bool englishOnly 		= false;
	private int processValue		= 0;
	private bool firstProvider		= false;



	public string getProviderName(){
		return adProviderName;
	}
	public void setProviderName(string name){
		this.adProviderName = name;
	}
	public bool getEnglishOnly(){
		return this.englishOnly;
	}
	public void setEnglishOnly(bool eonly){
		this.englishOnly = eonly;
	}
	public int getShowRate(){
		return showRate;
	}
	public void setShowRate(int rate){
		this.showRate = rate;
	}
	public int getProcessValue(){
		return this.processValue;
	}
	public void setProcessValue(int pv){
		this.processValue = pv;
	}
	public bool getFirstProvider(){
		return this.firstProvider;
	}
	public void setFirstProvider(bool fprovider){
		this.firstProvider = fprovider;
	}

	//get AdNetwork state from itself
	public AD_STATE getAdState(){
		// Any name other than "nativex" reports NOT_INITIALIZED.
		AD_STATE state = AD_STATE.NOT_INITIALIZED;
		switch(adProviderName){
			case "chartboost":

				break;
			
			case "nativex":
				state = AD_STATE.ERROR_INITIALIZE;
				break;
		}
		return state;
	}





	public void Initialize(){		
		if(adProviderName == string.Empty || showRate == -1){
			throw new System.Exception("wrong object values ''adProviderName'' and ''showRate''!");
		}
	}
	
	
	//show AD of adProviderName set in initialization
    public bool showAd(){
		bool didShow = false;

		Debug.Log("SHOW AD " + adProviderName + ", englishOnly: " + englishOnly + ", Application.systemLanguage: " + Application.systemLanguage);

		if(englishOnly && Application.systemLanguage != SystemLanguage.English){
			// Returning here skips the Flurry event, so calls filtered by language are not logged.
			return false;
 		}

			switch(adProviderName){
				case "chartboost":
					Debug.Log("CHARTBOOST showAd()");
					break;

				case "nativex":
					Debug.Log("NATIVEX showAd()");
					didShow = false;
					break;
			}
		
		// Only a successful show raises processValue, which feeds the provider's share in
		// AdsManager.pidValue.
		if(didShow){
			processValue++;
		}

		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters["Interstitial Called"] = adProviderName;
		// Sent for every call that passes the language check, whether or not an ad showed.
		FlurryAndroid.logEvent(FlurryEvents.AD_IMPRESSION, parameters, false);

        return didShow;
    }//showAd
	
	
	
	
	//duplicate self
	public AdProviderObject DuplicateObject(){
		// Copies all five fields, including processValue, and then validates the copy like a fresh
		// object.
		AdProviderObject aobj = new AdProviderObject();
		aobj.setProviderName(adProviderName);
		aobj.setShowRate(showRate);
		aobj.setEnglishOnly(englishOnly);
		aobj.setFirstProvider(firstProvider);
		aobj.setProcessValue(processValue);
		aobj.Initialize();
		
		return aobj;
	}
	
	
	
}
