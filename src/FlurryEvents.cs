/*
 * Holds only fixed strings for analytics and screen tracking: screen names, parameter names,
 * parameter values, event names, and a table from upgrade id to event name. Nothing here sends or
 * stores anything; callers such as GoalsData.sendEvent pass these strings to
 * FlurryAndroid.logEvent, so the text of each constant is what the analytics side records. Screen
 * names are compared as values, so two screens must never share the same text.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Flurry event names, parameter names and values, and the screen names kept in
/// Configuration.lastScreen (each screen name must differ, Escape checks them).
/// </summary>
public class FlurryEvents {
	
	// Screens
	public const string SCREEN_MAIN				= "Main Screen";
	public const string SCREEN_MENU				= "Menu";
	public const string SCREEN_SETTINGS			= "Settings";
	public const string SCREEN_STATISTICS		= "Statistics";
	public const string SCREEN_GOALS			= "Goals";
	public const string SCREEN_COMPLETED_GOALS	= "Completed Goals";
	public const string SCREEN_STORE			= "Store";
	public const string SCREEN_FREE				= "Free Fruits";
	public const string SCREEN_UPGRADES			= "Upgrades";
	public const string SCREEN_CHOOSE_CHAR		= "Choose Character";
	public const string SCREEN_FRIENDS			= "Friends";
	public const string SCREEN_SUMMARY			= "Summary";
	
	// Parameter names
	public const string BY_SESSION				= "By Session";
	public const string BY_UNIQUE				= "By Unique";
	public const string WITH_SAVE_ME			= "With Save Me";
	public const string WITHOUT_SAVE_ME			= "Without Save Me";
	/// <summary>
	/// Same text as SCREEN_MENU, and SHARE_SUMMARY has the same text as SCREEN_SUMMARY; the two
	/// groups are told apart only by where the code uses them, as screen names or as parameter
	/// values.
	/// </summary>
	public const string SHARE_MENU				= "Menu";
	public const string SHARE_SUMMARY			= "Summary";
	public const string PURCHASE_CHERRIES		= "Cherries";
	public const string PURCHASE_MELONS			= "Melons";
	
	// Parameter values
	public const string USED					= "Used";
	/// <summary>
	/// Values placed under the parameter names above. Changing their text changes what analytics
	/// records, not how the game behaves.
	/// </summary>
	public const string PURCHASED				= "Purchased";
	public const string NOT_PURCHASED			= "Not Purchased";
	public const string YES						= "Yes";
	public const string NO						= "No";
	public const string DONT_ASK_AGAIN			= "Don't Ask Again";
	public const string REMIND_ME_LATER			= "Remind Me Later";
	public const string RATE					= "Rate";
	
	/// <summary>
	/// Prefix of the Configuration.flurryUnique keys, which mark events already sent once per
	/// install.
	/// </summary>
	public const string UNIQUE					= "Unique ";
	
	// Events
	public const string EXIT_EVENT				= "Exit";
	/// <summary>
	/// The text of an event name is the event's identity in analytics. Editing one makes later
	/// reports appear under a new event rather than continuing the old one.
	/// </summary>
	public const string AD_IMPRESSION			= "Ad Impression";
	public const string SOUND_ENABLED			= "Sound Enabled";
	public const string SAVE_ME_CLICKED			= "Save Me Clicked";
	public const string SAVE_ME_USED			= "Save Me Used";
	public const string LONGEST_DISTANCE		= "Longest Distance";
	public const string TURBO_USED				= "Turbo Used";
	public const string TURBO_BOUGHT			= "Turbo Bought";
	public const string COLLECTED_MELONS		= "Collected Melons";
	public const string COLLECTED_CHERRIES		= "Collected Cherries";
	public const string COMBOS_MADE				= "Combos Made";
	public const string SHARE_CLICK				= "Share Click";
	public const string CHAR_UNLOCKED			= "Character Unlocked";
	public const string ASK_FOR_REVIEW			= "Ask For Review";
	public const string IN_APP_PURCHASES		= "In-App Purchases";
	public const string PURCHASE_CANCEL			= "Purchase Cancel";
	public const string FIRST_PURCHASE			= "First Purchase";
	public const string SECOND_PURCHASE			= "Second Purchase";
	public const string UPGRADES_MADE			= "Upgrades Made";
	/// <summary>
	/// GoalsData.sendEvent uses this string twice: as the event name and as the key of its single
	/// parameter, whose value is the goal id.
	/// </summary>
	public const string GOAL_PASSED				= "Goal Passed";
	
	/// <summary>
	/// The event of each upgrade id (see Upgrades.UPGRADE_IDS).
	/// </summary>
	public static Hashtable UPGRADES = new Hashtable() {
		{"magnetDuration", "Upgrade Magnet Duration"},
		{"saveMeCost", "Upgrade Save Me Cost"},
		{"lightningDuration", "Upgrade Lightning Duration"},
		{"greenCherryAmount", "Upgrade Green Cherry Amount"},
		{"yellowCherryStart", "Upgrade Yellow Cherry Start"},
		{"yellowCherryAmount", "Upgrade Yellow Cherry Amount"}
	};
}
