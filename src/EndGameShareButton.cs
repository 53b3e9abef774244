/*
 * Shows the Android share icon and hides the iOS one when the button starts.
 */
using UnityEngine;

public class EndGameShareButton : MonoBehaviour
{
	#region Static variables
	
	public	GameObject	androidIcon;
	public	GameObject	iosIcon;
	
	#endregion
	
	#region start / update
	void Start(){
		androidIcon.SetActive(true);
		iosIcon.SetActive(false);
	}
	#endregion
}
