// Stand-in for the Prime31 Play Game Services plugin: authenticate signs in one local player; the sign-in
// and the player's best score per leaderboard are kept in PlayerPrefs. Score loads answer with those
// scores, or fail when not signed in.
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
	const string SignedInKey = "StandIn.PlayGameServices.SignedIn";
	const string BoardsKey = "StandIn.PlayGameServices.Boards";
	const string ScoreKey = "StandIn.PlayGameServices.Score.";
	const string PlayerId = "local-player";
	const string NotSignedIn = "Play Game Services: not signed in";

	public static void init( string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews )
	{
		Debug.Log( "PlayGameServices init " + clientId );
	}

	public static bool isSignedIn()
	{
		return PlayerPrefs.GetInt( SignedInKey, 0 ) == 1;
	}

	public static void authenticate()
	{
		Debug.Log( "PlayGameServices authenticate: signed in as " + PlayerId );
		PlayerPrefs.SetInt( SignedInKey, 1 );
		// Sign-in succeeds at once and its event is raised inside authenticate, with no account
		// chooser; the plugin reports through a later callback, and a failed sign-in is possible
		// there.
		GPGManager.authenticationSucceeded( PlayerId );
	}

	public static GPGPlayerInfo getLocalPlayerInfo()
	{
		return isSignedIn() ? new GPGPlayerInfo { playerId = PlayerId } : null;
	}

	// Keeps the player's best per leaderboard.
	public static void submitScore( string leaderboardId, long score )
	{
		List<string> boards = Boards();
		if( !boards.Contains( leaderboardId ) )
			PlayerPrefs.SetString( BoardsKey, string.Join( " ", boards ) + " " + leaderboardId );
		if( !PlayerPrefs.HasKey( ScoreKey + leaderboardId ) || score > Best( leaderboardId ) )
			PlayerPrefs.SetString( ScoreKey + leaderboardId, score.ToString() );
		Debug.Log( "PlayGameServices submitScore " + leaderboardId + " " + score + " (best " + Best( leaderboardId ) + ")" );
	}

	public static void showLeaderboards()
	{
		string shown = "";
		foreach( string board in Boards() )
			shown += " " + board + ": " + Best( board ) + ";";
		Debug.Log( "PlayGameServices showLeaderboards" + ( shown == "" ? " (no scores)" : shown ) );
	}

	// Signed in, the rows are the kept score of the local player alone.
	public static void loadScoresForLeaderboard( string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow )
	{
		Debug.Log( "PlayGameServices loadScoresForLeaderboard " + leaderboardId + " " + timeScope + " social: " + isSocial + " personalWindow: " + personalWindow );
		if( !isSignedIn() )
		{
			GPGManager.loadScoresFailed( leaderboardId, NotSignedIn );
			return;
		}
		List<GPGScore> scores = new List<GPGScore>();
		if( Boards().Contains( leaderboardId ) )
			scores.Add( new GPGScore { playerId = PlayerId, displayName = "Local player", value = Best( leaderboardId ) } );
		GPGManager.loadScoresSucceeded( scores );
	}

	public static void loadProfileImageForUri( string uri )
	{
		// No image is fetched and profileImageLoadedAtPathEvent is never raised here.
		Debug.Log( "PlayGameServices loadProfileImageForUri " + uri + " (not loaded)" );
	}

	static List<string> Boards()
	{
		return new List<string>( PlayerPrefs.GetString( BoardsKey ).Split( new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries ) );
	}

	static long Best( string leaderboardId )
	{
		return long.Parse( PlayerPrefs.GetString( ScoreKey + leaderboardId, "0" ) );
	}
}

// The plugin's callbacks, raised by PlayGameServices.
public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	// Sign-in never fails here.
	public static event Action<string> authenticationFailedEvent { add { } remove { } }
	public static event Action<List<GPGScore>> loadScoresSucceededEvent;
	public static event Action<string, string> loadScoresFailedEvent;
	public static event Action<string> profileImageLoadedAtPathEvent;

	public static void authenticationSucceeded( string param ) { authenticationSucceededEvent?.Invoke( param ); }
	public static void loadScoresSucceeded( List<GPGScore> scores ) { loadScoresSucceededEvent?.Invoke( scores ); }
	public static void loadScoresFailed( string leaderboardId, string error ) { loadScoresFailedEvent?.Invoke( leaderboardId, error ); }
	public static void profileImageLoadedAtPath( string path ) { profileImageLoadedAtPathEvent?.Invoke( path ); }
}
