/*
 * Settings popup that localizes its labels on Start, wires its close and feedback buttons to the
 * HUD camera, and on close notifies the caller and asks the popup manager to destroy it. Escape
 * closes it only while the settings screen is the last one recorded, which Start sets.
 */
using UnityEngine;

/*
 Popup that contains game setting options like sound on/off
*/
public class SettingsMenuPopup : MonoBehaviour 
{
	// Setings popup callbacks (popup manager)
	public string closedCallback;
	public GameObject callbackTarget;
	
	public GameObject closeButton;
	// Settings button label
	public CCText settingsText;
	// Sound label
	public CCText soundText;
	// Feedback label
	public CCText feedbackText;
	public GameObject feedbackButton;
	// News label
	public CCText newsText;
	public GameObject newsButton;
	// Subscribe label
	public CCText subscribeText;
	public GameObject subscribeButton;

	
	////////////////////////////
	// INITIALIZATION
	private void Start ()
	{
		Configuration.lastScreen(FlurryEvents.SCREEN_SETTINGS);

		// Localize texts
		settingsText.Font = FontLocalizer.getFont();
		// Title-style text uses a shadow plus black outline material, while the sound label gets
		// the smooth material.
		settingsText.renderer.materials = new Material[] {
			FontLocalizer.getShadow(),
			FontLocalizer.getOutline(FontOutlineColor.Black)
		};
		settingsText.Text = Localizer.getString("settings_settings");
		
		soundText.Font = FontLocalizer.getFont();
		soundText.renderer.materials = new Material[] {
			FontLocalizer.getSmooth()
		};
		soundText.Text = Localizer.getString("settings_sound");
		
		feedbackText.Font = FontLocalizer.getFont();
		feedbackText.renderer.materials = new Material[] {
			FontLocalizer.getShadow(),
			FontLocalizer.getOutline(FontOutlineColor.Black)
		};
		feedbackText.Text = Localizer.getString("settingsPopup_feedback");

		
		// Registered buttons are removed again in OnDestroy, so the interaction list drops them
		// when the popup goes away.
		InteractionUtils.addObject(feedbackButton, "onFeedBackPressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(closeButton, "onClosePressed", gameObject, Utils.getCamera("HudCam"));
	}
	
	public void onFeedBackPressed()
	{
		print("onFeedBackPressed");
		SoundManager.playButton();
		
		// Opens a prefilled feedback mail whose body carries the device model, operating system
		// and app version below a marker line.
		EtceteraAndroid.showEmailComposer(
				"support@studio.example", 
				Configuration.APP_NAME + " Feedback", 
				"\n\n\n\n\n\n===== Please don't remove this! =====\nDevice: "+SystemInfo.deviceModel+"\nAndroid version: "+SystemInfo.operatingSystem+"\nApp version: "+Configuration.APP_VERSION+"\n==============================", 
				false);
	}
	
	public void onSubscribePressed()
	{
		print("onSubscribePressed");
		SoundManager.playButton();
		EtceteraAndroid.showCustomWebView("http://www.studio.example/subscribe/mobile/googleplay/turbo-bugs/", true, false);
	}
	
	public void onNewsPressed()
	{
		print("onNewsPressed");
		EtceteraAndroid.showCustomWebView(Configuration.NEWS_URL_GOOGLE, true, false);
	}

	public void onClosePressed()
	{
		SoundManager.playButton();
		// The caller is notified before removePopup destroys this object; callbackTarget and
		// closedCallback must be set, which showSettingsPopup does.
		callbackTarget.SendMessage(closedCallback);
		PopupManager.instance.removePopup(gameObject);
	}
	
	////////////////////////////
	// OTHER
	private void Update()
	{
		// The last-screen check keeps Escape from closing this popup when a later screen has taken
		// over.
		if (Input.GetKeyDown(KeyCode.Escape) && Configuration.lastScreen() == FlurryEvents.SCREEN_SETTINGS) {
			onClosePressed();
		}
	}

	private void OnDestroy()
	{
		InteractionUtils.removeObject(closeButton);
		InteractionUtils.removeObject(feedbackButton);
	}
}
