/*
 * Sends a one-time device report to the data service. Start launches the upload unless
 * Configuration records it as done. The coroutine posts a JSON body with the device model, bundle
 * id, OS, platform and an OpenUDID identifier.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class CollectData : MonoBehaviour {


    public CollectData() {
    }

    void Start() {
        if (!Configuration.dataCollected()) {
            StartCoroutine(sendDataToServer());
        }
    }

    IEnumerator sendDataToServer() {
        string platform = "unknown";
        switch (Application.platform) {
            case RuntimePlatform.IPhonePlayer :
                platform = "iOS";
                break;
            case RuntimePlatform.Android:
                platform = "google";
                break;
        }
        
	    string udid = OpenUdidAndroid.getOpenUDID();
        Hashtable ht = new Hashtable();
        ht.Add("deviceType", SystemInfo.deviceModel);
        ht.Add("application", Configuration.BUNDLE_IDENTIFIER);
        ht.Add("osVersion", SystemInfo.operatingSystem);
        ht.Add("platform", platform);
        ht.Add("macAddress", string.Empty);
        ht.Add("deviceId", udid);

        WWWForm form = new WWWForm();
        Hashtable headers = form.headers;
        headers["Authorization"] = Configuration.SERVICES_AUTHORIZATION;
        // Passing a body makes WWW send a POST. The headers come from a WWWForm, with
        // Authorization added.
        WWW w = new WWW(Configuration.DATA_SERVICE_URL , System.Text.Encoding.UTF8.GetBytes(Json.jsonEncode(ht)), headers);
        yield return w;
        // The collected flag is set only on success, so a failed request is tried again on the
        // next Start.
        if(!string.IsNullOrEmpty(w.error)) {
            print("collect data " + w.error);
        } else {
            Configuration.dataCollected(true);
            print("nqma error collect data " + w.text);
        }
    }
	
}
