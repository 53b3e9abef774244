// Stand-in for the Prime31 Etcetera Android plugin: notifications, e-mail, web view and progress dialog
// are logged; the review prompt follows the rule each call gives, its counts kept in PlayerPrefs, and is
// printed when it shows. Its answers come back as messages to the EtceteraAndroidManager object
// (`send EtceteraAndroidManager askForReviewRemindMeLater`).
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static class EtceteraAndroid
{
	static int lastNotificationId;

	const string LaunchesKey = "StandIn.Etcetera.ReviewLaunches";
	const string FirstKey = "StandIn.Etcetera.ReviewFirst";
	const string LastKey = "StandIn.Etcetera.ReviewLast";
	internal const string NeverKey = "StandIn.Etcetera.ReviewNever";

	// Each call counts one launch. The prompt shows once enough are counted and the hours since the first
	// have passed, again only hoursBetweenPrompts after the last, never after "don't ask again".
	public static void askForReview( int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore )
	{
		Debug.Log( "Etcetera askForReview after " + launchesUntilPrompt + " launches, " + hoursUntilFirstPrompt + "h first, every " + hoursBetweenPrompts + "h: " + title + " / " + message + ( isAmazonAppStore ? " (Amazon)" : "" ) );
		if( !PlayerPrefs.HasKey( FirstKey ) )
			PlayerPrefs.SetString( FirstKey, DateTime.UtcNow.Ticks.ToString() );
		int launches = PlayerPrefs.GetInt( LaunchesKey, 0 ) + 1;
		PlayerPrefs.SetInt( LaunchesKey, launches );
		if( PlayerPrefs.GetInt( NeverKey, 0 ) == 1 || launches < launchesUntilPrompt || HoursSince( FirstKey ) < hoursUntilFirstPrompt
			|| PlayerPrefs.HasKey( LastKey ) && HoursSince( LastKey ) < hoursBetweenPrompts )
			return;
		PlayerPrefs.SetString( LastKey, DateTime.UtcNow.Ticks.ToString() );
		Debug.Log( "Etcetera review prompt: " + title + " / " + message + " / answers: askForReviewWillOpenMarket, askForReviewRemindMeLater, askForReviewDontAskAgain" );
	}

	static double HoursSince( string key )
	{
		return TimeSpan.FromTicks( DateTime.UtcNow.Ticks - long.Parse( PlayerPrefs.GetString( key ) ) ).TotalHours;
	}

	public static int scheduleNotification( long secondsFromNow, string title, string subtitle, string tickerText, string extraData )
	{
		lastNotificationId++;
		Debug.Log( "Etcetera scheduleNotification #" + lastNotificationId + " in " + secondsFromNow + "s: " + title + " / " + subtitle + " / " + tickerText + " / " + extraData );
		return lastNotificationId;
	}

	public static void cancelNotification( int notificationId )
	{
		Debug.Log( "Etcetera cancelNotification #" + notificationId );
	}

	public static void showEmailComposer( string toAddress, string subject, string text, bool isHTML )
	{
		Debug.Log( "Etcetera showEmailComposer to " + toAddress + ": " + subject + ( isHTML ? " (html)" : "" ) + " body: " + text.Replace( "\n", "\\n" ) );
	}

	public static void showCustomWebView( string url, bool disableTitle, bool disableBackButton )
	{
		Debug.Log( "Etcetera showCustomWebView " + url + " noTitle: " + disableTitle + " noBack: " + disableBackButton );
	}

	public static void hideProgressDialog()
	{
		Debug.Log( "Etcetera hideProgressDialog" );
	}
}

// The plugin's callback object: made and kept over scene loads when the game first listens, its messages
// raise the events.
public class EtceteraAndroidManager : MonoBehaviour
{
	static EtceteraAndroidManager instance;
	static Action dontAskAgain, remindMeLater, willOpenMarket;

	public static event Action askForReviewDontAskAgainEvent { add { Keep(); dontAskAgain += value; } remove { dontAskAgain -= value; } }
	public static event Action askForReviewRemindMeLaterEvent { add { Keep(); remindMeLater += value; } remove { remindMeLater -= value; } }
	public static event Action askForReviewWillOpenMarketEvent { add { Keep(); willOpenMarket += value; } remove { willOpenMarket -= value; } }

	static void Keep()
	{
		if( instance != null )
			return;
		GameObject go = new GameObject( "EtceteraAndroidManager" );
		Object.DontDestroyOnLoad( go );
		instance = go.AddComponent<EtceteraAndroidManager>();
	}

	void askForReviewDontAskAgain()
	{
		PlayerPrefs.SetInt( EtceteraAndroid.NeverKey, 1 );
		dontAskAgain?.Invoke();
	}

	void askForReviewRemindMeLater() { remindMeLater?.Invoke(); }
	void askForReviewWillOpenMarket() { willOpenMarket?.Invoke(); }
}
