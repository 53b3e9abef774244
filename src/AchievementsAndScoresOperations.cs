/*
 * Connects the game to Google Play Game Services through the Prime31 plugin. Awake subscribes to
 * the plugin's authentication and score-loading events, and the public methods start sign-in,
 * submit scores and open leaderboards. Sign-in finishes asynchronously in
 * GPGSauthenticationSucceededEvent. That handler submits the stored personal bests, opens a
 * leaderboard that was asked for before sign-in, reads the local player and requests the all-time
 * "score" leaderboard. The loaded scores arrive in GPGSloadScoresSucceededEvent, which stores them
 * and raises scoresLoaded.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Prime31;

public class AchievementsAndScoresOperations : MonoBehaviour {

	public static AchievementsAndScoresOperations instance;

	/// <summary>
	/// Set by openLeadeboard when the player was not signed in, so that the success handler shows
	/// the leaderboards once sign-in completes.
	/// </summary>
	private bool GPGSshowLeaderBoardAfterLogin;

	public List<GPGScore> loadedScores;

	public GPGPlayerInfo playerInfo;

	public static event Action scoresLoaded; 

    private bool GOOGLE_PLAY_SERVICES_ENABLED = true;

    void Awake(){
        // A second copy logs and returns before subscribing, so instance keeps pointing at the
        // first copy.
        if (instance)
		{
			print("Only one instance of the AchievementsAndScoresOperations script in a scene is allowed");
			return;
		}
		
		// Cache the instance of our script
		instance = this;

        GPGManager.authenticationSucceededEvent += GPGSauthenticationSucceededEvent;
        GPGManager.authenticationFailedEvent += GPGSauthenticationFailedEvent;
        GPGManager.loadScoresFailedEvent += GPGSloadScoresFailedEvent;
        GPGManager.loadScoresSucceededEvent += GPGSloadScoresSucceededEvent;

		if(PlayGameServices.isSignedIn()){
			PlayGameServices.init(Configuration.GOOGLE_PLAY_GAME_SERVICES_ID, false, true, false);
			PlayGameServices.authenticate();
		}
    }

	public bool hasAchievement(string id){
		return false;
	}

	

    /// <summary>
    /// leaderBoardId is a key into LeaderboardIds.GOOGLE_PLAY_GAME_SERVICES_IDS, such as "score",
    /// rather than a Play Games id. Nothing is sent while signed out; the success handler submits
    /// the bests again after sign-in.
    /// </summary>
    public void reportScore(int points, string leaderBoardId)
    {
        if (GOOGLE_PLAY_SERVICES_ENABLED && PlayGameServices.isSignedIn())
        {
            PlayGameServices.submitScore( LeaderboardIds.GOOGLE_PLAY_GAME_SERVICES_IDS[leaderBoardId].ToString(), points );
        }
    }
    public void reportAchievement( string id, float percent )
    {
        
    }

    public void openAchievements()
    {
        
    }

	public void justLogin(){
		if (GOOGLE_PLAY_SERVICES_ENABLED){
			PlayGameServices.authenticate();
		}
	}

    public void openLeadeboard(string leaderboardId)
    {
		// Authentication is asynchronous: a player who was signed in sees the board now, a
		// first-time user once the sign-in succeeds.
		bool signedIn = PlayGameServices.isSignedIn();
		GPGSshowLeaderBoardAfterLogin = !signedIn;
		justLogin();
		if (GOOGLE_PLAY_SERVICES_ENABLED && signedIn)
        {
            PlayGameServices.showLeaderboards();			
        }
    }

	public void updateFriendScores(){
		PlayGameServices.loadScoresForLeaderboard(LeaderboardIds.GOOGLE_PLAY_GAME_SERVICES_IDS["score"].ToString(), GPGLeaderboardTimeScope.AllTime, true, false);
	}
	
	private void GPGSauthenticationSucceededEvent( string param )
	{
		Debug.Log( "GPGSauthenticationSucceededEvent: " + param );

        instance.reportScore(Configuration.highestScore(), "score");
        instance.reportScore(Configuration.longestRun(), "metersOneRun");
        instance.reportScore(Configuration.mostCherries(), "cherriesOneRun");

        // The flag is cleared first so that a later authentication does not open the board a
        // second time. For example, openLeadeboard starts one even when the player is already
        // signed in.
        if (GOOGLE_PLAY_SERVICES_ENABLED && GPGSshowLeaderBoardAfterLogin)
        {
            GPGSshowLeaderBoardAfterLogin = false;
            PlayGameServices.showLeaderboards();
        }

		playerInfo = PlayGameServices.getLocalPlayerInfo();
		Debug.Log(playerInfo);
		updateFriendScores();
	}
	
	
	private void GPGSauthenticationFailedEvent( string error )
	{
		print( "GPGSauthenticationFailedEvent: " + error );
	}
	
	
	private void GPGSloadScoresFailedEvent( string leaderboardId, string error )
	{
		Debug.Log( "loadScoresFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error );
	}
	
	private void GPGSloadScoresSucceededEvent( List<GPGScore> scores )
	{
		Debug.Log( "loadScoresSucceededEvent" );
		loadedScores = scores;
		loadedScores.logObject();
		print(loadedScores.Count);
		if(scoresLoaded != null) scoresLoaded();
		
	}
	
	void OnDestroy(){
        // The plugin's events are static, so removing the handlers stops them calling into a
        // destroyed component. For a duplicate copy that never subscribed, the removal has no
        // effect.
        GPGManager.authenticationSucceededEvent -= GPGSauthenticationSucceededEvent;
        GPGManager.authenticationFailedEvent -= GPGSauthenticationFailedEvent;
        GPGManager.loadScoresFailedEvent -= GPGSloadScoresFailedEvent;
        GPGManager.loadScoresSucceededEvent -= GPGSloadScoresSucceededEvent;
    }
}
