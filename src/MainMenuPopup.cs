/*
 * Drives the main menu popup. Start localizes every label, counts locked characters, binds each
 * button to a handler on this object through the HudCam camera and shows the selected character. A
 * button either closes the menu, leaves for the hero scene, shares, or opens a child popup through
 * PopupManager, passing the name of one of the onXClosed methods so the child can call back here.
 * Those callbacks set the menu screen marker again and replay MenuAnimation so the buttons slide
 * back in. The marker kept in Configuration.lastScreen also gates the Escape key in Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MainMenuPopup : MonoBehaviour
{

	/// <summary>
	/// Sent with SendMessage to callbackTarget when the menu closes or hands off to the hero scene,
	/// so both must be set before either of those buttons is pressed.
	/// </summary>
	public string closedCallback;				// Message to send when closing popup
	public GameObject callbackTarget;			// Object to send the message to

	public GameObject closeButton;
	public GameObject buyFruitsButton;
	public GameObject shareButton;
	public GameObject settingsButton;
	public GameObject goalsButton;
	public GameObject statisticsButton;
	public GameObject chooseHeroButton;

	public CCText charName;
	public GameObject bug1;
	public GameObject bug2;
	public GameObject bug3;

	public CCText menuText;
	public CCText tapToChangeText;
	public CCText buyFruitsText;
	public CCText shareText;
	public CCText settingsText;
	public CCText goalsText;
	public CCText statisticsText;

	public CCText lockedCountText;
	/// <summary>
	/// Pulses while at least one character is still locked; calcLockedCount drives it, and a local
	/// variable there shares this name, hence this.lockedCount.
	/// </summary>
	public PulsingPopup lockedCount;

	public LevelGroup levelGroup;


	// Use this for initialization
	void Start ()
	{		
		// Marks the menu as the current screen; Update only reacts to Escape while this marker
		// stays unchanged.
		Configuration.lastScreen(FlurryEvents.SCREEN_MENU);
		
		// TITLE BIT
		menuText.Font				= FontLocalizer.getFont();
		menuText.renderer.materials	= new Material[] { FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black) };
		menuText.Text				= Localizer.getString("mainMenu_menu");
		
		// TAP TO CHANGE
		tapToChangeText.Font				= FontLocalizer.getFont();
		tapToChangeText.renderer.materials	= new Material[] { FontLocalizer.getSmooth() };
		tapToChangeText.Text				= Localizer.getString("mainMenu_tapToChange");
		
		// BUY FRUITS
		buyFruitsText.Font						= FontLocalizer.getFont();
		buyFruitsText.renderer.materials		= new Material[] { FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.White) };
		buyFruitsText.Text						= Localizer.getString("mainMenu_buyFruits");
		
		// SHARE
		shareText.Font							= FontLocalizer.getFont();
		shareText.renderer.materials			= new Material[] { FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.White) };
		shareText.Text							= Localizer.getString("mainMenu_share");
		
		// SETTINGS
		settingsText.Font						= FontLocalizer.getFont();
		settingsText.renderer.materials			= new Material[] { FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.White) };
		settingsText.Text						= Localizer.getString("mainMenu_settings");
		
		// GOALS
		goalsText.Font							= FontLocalizer.getFont();
		goalsText.renderer.materials			= new Material[] { FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.White) };
		goalsText.Text							= Localizer.getString("mainMenu_goals");
		
		// STATISTICS
		statisticsText.Font						= FontLocalizer.getFont();
		statisticsText.renderer.materials		= new Material[] { FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.White) };
		statisticsText.Text						= Localizer.getString("mainMenu_statistics");

		// CHARACTERS
		calcLockedCount();


		// Each binding names a public method on this object by string; OnDestroy unbinds the same
		// seven buttons, so a new button must be added in both places.
		InteractionUtils.addObject(closeButton, "onClosePressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(settingsButton, "onSettingsPressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(statisticsButton, "onStatisticsPressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(buyFruitsButton, "onStorePressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(chooseHeroButton, "onChooseHeroPressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(goalsButton, "onGoalsPressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(shareButton, "onSharePressed", gameObject, Utils.getCamera("HudCam"));
		
		createCharacter();

	}
	
	#region CHARACTER STUFF
	/// <summary>
	/// Looks the current character id up in BUGS_DATA and shows the matching one of the three bug
	/// objects; any other id activates none, but the name is still set. If the id is not a key of
	/// BUGS_DATA the Hashtable gives null and reading "name" throws.
	/// </summary>
	void createCharacter() {
		
		string charId = Configuration.currentCharacterId();
		
		Hashtable charData = (Hashtable) CharacterData.BUGS_DATA[charId];
		
		switch (charId) {
			case "bug1": bug1.SetActive(true); break;
			case "bug2": bug2.SetActive(true); break;
			case "bug3": bug3.SetActive(true); break;
		}
		
		// SET TEXT
		charName.Text = (string) charData["name"];
	}
	
	/// <summary>
	/// A character counts as locked only when it is neither unlocked in Configuration nor flagged
	/// unlockedDefault; for example three ids with one default and one unlocked give 1, so the
	/// label shows 1 and the badge pulses, while 0 stops the pulse.
	/// </summary>
	void calcLockedCount() {
		int lockedCount = 0;
		
		for (int i = 0; i < CharacterData.BUGS_IDS.Length; i++) {
			Hashtable charData = (Hashtable) CharacterData.BUGS_DATA[CharacterData.BUGS_IDS[i]];
			
			// The || short-circuits, so unlockedDefault is only read and cast for characters not
			// unlocked in Configuration.
			bool unlocked		= Configuration.unlockedCharacter(CharacterData.BUGS_IDS[i]) || (bool) charData["unlockedDefault"];
			
			if (!unlocked) {
				lockedCount ++;
			}
		}
		
		
		lockedCountText.Text = lockedCount.ToString();
		
		if (lockedCount == 0) {
			this.lockedCount.startPulse(false);
		} else {
			this.lockedCount.startPulse(true);
		}
	}
	#endregion CHARACTER STUFF
	
	public void onClosePressed() {
		// Sets the marker to the main screen first, then notifies the target and only afterwards
		// removes this popup.
		Configuration.lastScreen(FlurryEvents.SCREEN_MAIN);

		SoundManager.playButton();

		callbackTarget.SendMessage(closedCallback);
		PopupManager.instance.removePopup(this.gameObject);
	}
	
	public void onSettingsPressed() {
		SoundManager.playButton();
		
		//store hudcam
		PopupManager.instance.hudCam				= Utils.getCamera("HudCam");
		
		// The child popup receives this object and the callback name and calls onSettingsClosed
		// here when it closes; statistics, store and goals follow the same pattern.
		PopupManager.instance.showSettingsPopup("onSettingsClosed", gameObject);
	}
	
	public void onStatisticsPressed() {
		SoundManager.playButton();
		
		//store hudcam
		PopupManager.instance.hudCam				= Utils.getCamera("HudCam");
		
		PopupManager.instance.showStatisticsPopup("onStatisticsClosed", gameObject);
	}
	
	public void onStorePressed() {
		SoundManager.playButton();
		
		//store hudcam
		PopupManager.instance.hudCam				= Utils.getCamera("HudCam");
		
		PopupManager.instance.showStorePopup("onStoreClosed", gameObject, false);
	}
	
	
	
	
	
	public void onChooseHeroPressed() {

		SoundManager.playButton();
		
		// Notifies the target and removes the popup like onClosePressed but leaves the screen
		// marker untouched, then shows the loading screen before the hero scene loads.
		callbackTarget.SendMessage(closedCallback);
		PopupManager.instance.removePopup(this.gameObject);
		
		LevelController.instance.loadingScreen.SetActive(true);
		Application.LoadLevel(Scenes.CHOOSE_HERO);
	}
	
	public void onGoalsPressed() {
		SoundManager.playButton();
		
		//store hudcam
		PopupManager.instance.hudCam				= Utils.getCamera("HudCam");
		
		PopupManager.instance.showGoalsPopup("onGoalsClosed", gameObject);
	}
	
	
	public void onSharePressed() {
		SoundManager.playButton();
		
		// The shared text is the configured link, a space, then the localized message formatted
		// with the app name.
		NativeShareAndroid.ShareText(Configuration.APP_NAME, Configuration.GOOGLE_LINK + " " + Localizer.getString("shareMsg_mainMenu", Configuration.APP_NAME));
		
		// Log flurry
		Dictionary<string, string> flurryParams			= new Dictionary<string, string>();
		// Logs one analytics share event whose only parameter maps the menu source key to "Count".
		flurryParams[FlurryEvents.SHARE_MENU]			= "Count";
		
		FlurryAndroid.logEvent(FlurryEvents.SHARE_CLICK, flurryParams, false);


	}

	public void onGetMorePressed() {
		print("onGetMorePressed");
		EtceteraAndroid.showCustomWebView("http://www.studio.example/mobile-games/googleplay/", true, false);
	}
	
	public void onSettingsClosed() {
		Configuration.lastScreen(FlurryEvents.SCREEN_MENU);

		MenuAnimation menAnim	= gameObject.GetComponent<MenuAnimation>();
		
		menAnim.startAnimation();
	}
	
	public void onStatisticsClosed() {
		Configuration.lastScreen(FlurryEvents.SCREEN_MENU);

		MenuAnimation menAnim	= gameObject.GetComponent<MenuAnimation>();
		
		menAnim.startAnimation();
	}
	
	public void onStoreClosed() {
		Configuration.lastScreen(FlurryEvents.SCREEN_MENU);

		MenuAnimation menAnim	= gameObject.GetComponent<MenuAnimation>();
		
		menAnim.startAnimation();
	}

	public void onGoalsClosed() {
		Configuration.lastScreen(FlurryEvents.SCREEN_MENU);

		// Unlike the other close handlers, this one also refreshes levelGroup before replaying the
		// slide-in.
		levelGroup.setupLevel();
		
		MenuAnimation menAnim	= gameObject.GetComponent<MenuAnimation>();
		
		menAnim.startAnimation();
	}

	// Update is called once per frame
	void Update ()
	{
		// Escape closes the menu only while the marker is the menu screen; while any other screen
		// is recorded, Escape is ignored here.
		if (Input.GetKeyDown(KeyCode.Escape) && Configuration.lastScreen() == FlurryEvents.SCREEN_MENU) {
			onClosePressed();
		}
	}

	/// <summary>
	/// Unbinds the same seven buttons that Start bound.
	/// </summary>
	void OnDestroy() {
		// Remove click bindings
		InteractionUtils.removeObject(closeButton);
		
		// Remove click bindings
		InteractionUtils.removeObject(settingsButton);
		InteractionUtils.removeObject(statisticsButton);
		InteractionUtils.removeObject(buyFruitsButton);
		InteractionUtils.removeObject(chooseHeroButton);
		InteractionUtils.removeObject(goalsButton);
		InteractionUtils.removeObject(shareButton);
	}
}
