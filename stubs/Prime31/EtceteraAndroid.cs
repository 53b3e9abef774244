// Stand-in for the Prime31 Etcetera Android plugin: notifications, e-mail, web view, review prompt and progress dialog are logged.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	static int lastNotificationId;

	public static void askForReview( int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore )
	{
		Debug.Log( "Etcetera askForReview after " + launchesUntilPrompt + " launches, " + hoursUntilFirstPrompt + "h first, every " + hoursBetweenPrompts + "h: " + title + " / " + message + ( isAmazonAppStore ? " (Amazon)" : "" ) );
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

// The review prompt's answers come from the device only; here tests raise them through the methods below.
public static class EtceteraAndroidManager
{
	public static event Action askForReviewDontAskAgainEvent;
	public static event Action askForReviewRemindMeLaterEvent;
	public static event Action askForReviewWillOpenMarketEvent;

	public static void askForReviewDontAskAgain() { askForReviewDontAskAgainEvent?.Invoke(); }
	public static void askForReviewRemindMeLater() { askForReviewRemindMeLaterEvent?.Invoke(); }
	public static void askForReviewWillOpenMarket() { askForReviewWillOpenMarketEvent?.Invoke(); }
}
