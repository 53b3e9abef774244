/*
 * Receives push registration results and notifications, and reports the device token to a data
 * service once. On a successful registration, the token is posted only while the sent flag is
 * unset. The flag is set only when the post returns without error, so a failed post is retried on
 * a later registration.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using System.Collections.Generic;

public class PushNotificationOperations : MonoBehaviour
{
	#region Internal variables
	
	public static PushNotificationOperations instance;

	#endregion

	void Awake() 
	{
		if(instance)
		{
			print("Only one instance of the PushNotificationOperations script in a scene is allowed");
			return;
		}
		
		instance = this;
	}

		public void remoteRegistrationDidSucceed( string deviceToken )
		{
			print( "(*)(*()*)(*remoteRegistrationDidSucceed with deviceToken: " + deviceToken );
			if(!Configuration.pnTokenSent()) 
			{
				StartCoroutine(sendDataToServer(deviceToken));
			}
		}

		public void remoteRegistrationDidFail( string error )
		{
			print( "()*)(*)*()*remoteRegistrationDidFail : " + error );
		}

		public void remoteNotificationWasReceived( IDictionary notification )
		{
			print( "()*)(*)(*()remoteNotificationWasReceived" );
			// Each payload entry is only printed.
			foreach( DictionaryEntry obj in notification )
			{
				print( obj.Key + " " + obj.Value );
			}
		}
	
	IEnumerator sendDataToServer(string token) 
	{
		print("6tom sme tuk zna4i pra6tame token4e " + token + " kym data collection");
		string platform = "unknown";
		switch(Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
	            platform = "iOS";
				break;
			case RuntimePlatform.Android:
	            platform = "Android";
				break;
		}
		// The hex token is re-encoded as Base64. Platforms other than iOS and Android report
		// "unknown".
		Hashtable ht = new Hashtable {
            {"pnToken", UtilsEx.ConvertHexStringToBase64(token)},
            {"deviceType", SystemInfo.deviceModel},
            {"application", Configuration.BUNDLE_IDENTIFIER},
            {"osVersion", SystemInfo.operatingSystem},
            {"platform", platform},
            {"macAddress", string.Empty},
            {"deviceId", OpenUDID.GetUDID()}
        };
		WWWForm form = new WWWForm();
		Hashtable headers = form.headers;
        headers["Authorization"] = Configuration.SERVICES_AUTHORIZATION;
		// Passing a body makes this a POST of the JSON-encoded table, with the authorization
		// header added to the form's headers.
		WWW w = new WWW (Configuration.DATA_SERVICE_URL, 
                System.Text.Encoding.UTF8.GetBytes (Json.jsonEncode (ht)), 
                headers);
		print(w.url);
		yield return w;
		if (!string.IsNullOrEmpty (w.error)) 
		{
			print ("push" + w.error);
		} 
		else 
		{
			Configuration.pnTokenSent(true);
			print ("nqma error push " + w.text);
		} 
	}

	void OnDestroy()
	{
	}
}
