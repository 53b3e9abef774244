/*
 * Shows the device's OpenUDID in an added GUIText and offers two buttons that set the opt-out flag
 * and then show the value returned afterwards.
 */
using UnityEngine;

public class Cshp_Demo_OpenUDID : MonoBehaviour {
Rect area = new Rect(10.0f, 30.0f, Screen.width, 50.0f);
void Start () {
		//Unity 3 specific:
		gameObject.AddComponent("GUIText");
		guiText.text = "My iOS Device's Open UDID:   "+OpenUDID.GetUDID();
	}
	
	void OnGUI() {
		GUILayout.BeginArea(area);
		if( GUILayout.Button( "Set Opt Out, then Get Value" ) ) {
			OpenUDID.setOptOut(true);
			guiText.text = "My iOS Device's Open UDID after opting out:   "+OpenUDID.value();
		}
		if( GUILayout.Button( "Set Dont Opt Out, then Get Value" ) ) {
			OpenUDID.setOptOut(false);
			guiText.text = "My iOS Device's Open UDID after opting in:   "+OpenUDID.value();
		}
		GUILayout.EndArea();
	}
}
