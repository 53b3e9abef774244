/*
 * Loads the ad-mediation XML from a remote URL and turns it into the provider list and options
 * that AdsManager reads. The XML bundled in xmlData is used instead when USING_LOCAL_XML is true,
 * when the request fails, or when the downloaded body fails to parse. parseData builds one
 * AdProviderObject per child of config/adProviders and validates each one with Initialize. It
 * stores the list and the enableAds and numberOfClicks options in AdsManager's static fields, then
 * calls setupAdProviders. loadMediationXML is a coroutine, so it only runs when started with
 * StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class AdMediationLoader : MonoBehaviour {

	private static bool USING_LOCAL_XML = false;
	
	public static AdMediationLoader instance = null;
	
	/**
	* Xml
	*/
	public TextAsset xmlData;

	/**
	* List with the ADs Provider objects
	*/
	public List<AdProviderObject> adProvidersList;
	

	/**
	* Awake
	*/
	void Awake(){
		// A second loader leaves instance pointing at the first one, but it is not destroyed.
		if (instance){
			print("Only one instance of the AdMediationLoader script in a scene is allowed");
			return;
		}
		instance = this;
	}
	
		
	/**
	* Load the AdMediationLoader config xml
	* at the first time it reads from server and save it into singleton class
	*/
	public IEnumerator loadMediationXML()
	{
		if (USING_LOCAL_XML == false)
		{		
			// The culture is joined with '&', so MEDIATION_URL_GOOGLE must already contain a query
			// string.
			string url = Configuration.MEDIATION_URL_GOOGLE + "&culture=" + Configuration.getCountryId(Application.systemLanguage);
								
			WWW www = new WWW(url);
			yield return www;
			if (string.IsNullOrEmpty(www.error))
			{
				print (">>>>>>>>>> AD MEDIATION Loaded following XML\n" + www.text);
				
				// A body that does not parse falls back to the bundled XML too.
				try{
				// Create XmlDocument.
		      XmlDocument xmlDoc = new XmlDocument();
		      // A null resolver stops the parser from fetching external DTDs or entities named in
		      // the downloaded text.
		      xmlDoc.XmlResolver = null;
		      xmlDoc.LoadXml(www.text);	
		      parseData(xmlDoc);
				}catch(System.Exception e){
					Debug.Log("ERROR: " + e.Message);
					// Exceptions thrown inside parseData also land here, so the bundled XML then
					// replaces any partly applied result.
					loadLocalXml();
				}
			}else{
				Debug.Log("ERROR: " + www.error);
				loadLocalXml();
			}
		}else{
			loadLocalXml();
		}
	}//loadMediationXML()
	
	/**
	* Load the local xml file
	*/
	void loadLocalXml(){
		// Create XmlDocument.
      	XmlDocument xmlDoc = new XmlDocument();
      	// This load has no try, so a bundled XML that does not parse throws out of the caller.
      	xmlDoc.LoadXml(xmlData.text);	
		parseData(xmlDoc);
	}
	
	
	//parse the network data set in the xml
	void parseData(XmlDocument xmlDoc){
		print("<AdMediationLoader> =============================== parseData()" + xmlDoc.InnerXml);
		
		//get the ADs Provider names and importance
		adProvidersList = new List<AdProviderObject>();
		// If config/adProviders is absent, networkNode is null and reading ChildNodes throws a
		// NullReferenceException.
		XmlNode networkNode 		= xmlDoc.SelectSingleNode("config/adProviders");
		string adProviderName		= string.Empty;
		int adProviderShowRate		= 0;
		bool adProviderEng			= false;
		bool adProviderFirst		= false;
	
		XmlNodeList contentEntries 	= networkNode.ChildNodes;
		foreach(XmlNode adProviderNode in contentEntries)
		{
			print("adProviderNode: " + adProviderNode.SelectSingleNode("name").InnerText);
			
			// Names are lowercased so that the "chartboost" and "nativex" switches match whatever
			// casing the XML uses.
			adProviderName 			= adProviderNode.SelectSingleNode("name").InnerText.ToLower();
            // percent is required: a missing node throws NullReferenceException, and a non-integer
            // value throws FormatException.
            adProviderShowRate 		= int.Parse(adProviderNode.SelectSingleNode("percent").InnerText);
			if(adProviderNode.SelectSingleNode("englishOnly") != null){
				adProviderEng		= bool.Parse(adProviderNode.SelectSingleNode("englishOnly").InnerText);
			}else{
				adProviderEng		= false;
			}
			if(adProviderNode.SelectSingleNode("firstProvider") != null){
				adProviderFirst		= bool.Parse(adProviderNode.SelectSingleNode("firstProvider").InnerText);
			}else{
				adProviderFirst		= false;
			}
			AdProviderObject theProvider = new AdProviderObject();
			theProvider.setProviderName(adProviderName);
			theProvider.setShowRate(adProviderShowRate);
			theProvider.setEnglishOnly(adProviderEng);
			theProvider.setFirstProvider(adProviderFirst);
			// Throws if the name is empty or percent is -1, and that aborts the whole parse.
			theProvider.Initialize();
			
            adProvidersList.Add(theProvider);
		}
		
		// AdsManager gets this same list object, not a copy.
		AdsManager.AD_PROVIDERS_LIST = adProvidersList;
		
	

		//network enable
		XmlNode optionsNode 		= xmlDoc.SelectSingleNode("config/options");
		// Missing options keep their previous AdsManager values.
		if(optionsNode.SelectSingleNode("enableAds") != null){
				AdsManager.ADS_ENABLED = bool.Parse				(optionsNode.SelectSingleNode("enableAds").InnerText);
		}
		if(optionsNode.SelectSingleNode("numberOfClicks") != null){
				AdsManager.NUMBER_OF_CLICKS = int.Parse			(optionsNode.SelectSingleNode("numberOfClicks").InnerText);
		}
		
		// Runs after the options are read, so it sees the new ADS_ENABLED value.
		setupAdProviders();

	}//parseData
	
	
	
	
	
	//setup AD providers
	private void setupAdProviders(){
		print("<AdMediationLoader> ===================================== setupAdProviders()");
		
		if (AdsManager.ADS_ENABLED){
			string providerName;
			AdProviderObject adProvider;
			for (int i = 0; i < AdsManager.AD_PROVIDERS_LIST.Count; i++){
				adProvider = AdsManager.AD_PROVIDERS_LIST[i];
				providerName = adProvider.getProviderName();
				// Only "nativex" does anything here, and only a log line; "chartboost" and any
				// other name pass through untouched.
				switch(providerName){
					case "chartboost":
						
						break;
					
					case "nativex":
						
						print(providerName + " already initialized");
						
						break;
					
				}
			}			
		}
	}//setupAdProviders
	
	
}//class
