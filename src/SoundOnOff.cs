/*
 * Toggle icon that stores the sound setting in Configuration, applies it as the global listener
 * volume (1 or 0) and shows the matching icon.
 */
using UnityEngine;

public class SoundOnOff : MonoBehaviour 
{
	public GameObject soundOn;
	public GameObject soundOff;

	void Awake()
	{
		AudioListener.volume = Configuration.soundIsOn() ? 1 : 0;
		updateIcons();
		InteractionUtils.addObject(gameObject, "onIconClick", gameObject, Utils.getCamera("HudCam"));
	}
	
	private void onIconClick()
	{
		// Flips the saved setting first, so the volume and icons read the new value.
		Configuration.soundIsOn(!Configuration.soundIsOn());
		AudioListener.volume = Configuration.soundIsOn() ? 1 : 0;
		updateIcons();
		SoundManager.playButton();
	}

	private void updateIcons()
	{
		if (Configuration.soundIsOn())
		{
			soundOn.SetActive(true);
			soundOff.SetActive(false);
		}
		else {
			soundOn.SetActive(false);
			soundOff.SetActive(true);
		}
	}
	
	private void OnDestroy()
	{
		InteractionUtils.removeObject(gameObject);
	}
}
