// Stand-in for the Prime31 Play Game Services plugin: nobody is signed in, so sign-in and score loads fail.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPGLeaderboardTimeScope
{
	AllTime
}

public class GPGScore
{
	public string playerId;
	public string displayName;
	public string avatarUrl;
	public long value;
}

public class GPGPlayerInfo
{
	public string playerId;
}

public static class PlayGameServices
{
	const string NotSignedIn = "Play Game Services not available: not signed in";

	public static void init( string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews )
	{
		Debug.Log( "PlayGameServices init " + clientId );
	}

	public static bool isSignedIn()
	{
		return false;
	}

	public static void authenticate()
	{
		Debug.Log( "PlayGameServices authenticate (" + NotSignedIn + ")" );
		GPGManager.authenticationFailed( NotSignedIn );
	}

	public static GPGPlayerInfo getLocalPlayerInfo()
	{
		return null;
	}

	public static void submitScore( string leaderboardId, long score )
	{
		Debug.Log( "PlayGameServices submitScore " + leaderboardId + " " + score + " (not signed in, dropped)" );
	}

	public static void showLeaderboards()
	{
		Debug.Log( "PlayGameServices showLeaderboards (not signed in, nothing shown)" );
	}

	public static void loadScoresForLeaderboard( string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow )
	{
		Debug.Log( "PlayGameServices loadScoresForLeaderboard " + leaderboardId + " " + timeScope + " social: " + isSocial + " personalWindow: " + personalWindow );
		GPGManager.loadScoresFailed( leaderboardId, NotSignedIn );
	}

	public static void loadProfileImageForUri( string uri )
	{
		Debug.Log( "PlayGameServices loadProfileImageForUri " + uri + " (not loaded)" );
	}
}

// The failure raisers are used by PlayGameServices; the success raisers are only ever called by tests.
public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action<List<GPGScore>> loadScoresSucceededEvent;
	public static event Action<string, string> loadScoresFailedEvent;
	public static event Action<string> profileImageLoadedAtPathEvent;

	public static void authenticationSucceeded( string param ) { authenticationSucceededEvent?.Invoke( param ); }
	public static void authenticationFailed( string error ) { authenticationFailedEvent?.Invoke( error ); }
	public static void loadScoresSucceeded( List<GPGScore> scores ) { loadScoresSucceededEvent?.Invoke( scores ); }
	public static void loadScoresFailed( string leaderboardId, string error ) { loadScoresFailedEvent?.Invoke( leaderboardId, error ); }
	public static void profileImageLoadedAtPath( string path ) { profileImageLoadedAtPathEvent?.Invoke( path ); }
}
