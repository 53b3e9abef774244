/*
 * Friends leaderboard popup: it shows a loading text, subscribes to the static scoresLoaded event,
 * and asks the score service to log in and refresh friend scores. When the event fires, it hides
 * the loading text and instantiates one FriendHighscore row per loaded score under the vertical
 * scroller. The Leaderboard button opens the "score" leaderboard. Close, or Escape while
 * lastScreen is the friends screen, sets lastScreen back to the main screen, sends closedCallback
 * to callbackTarget and removes the popup.
 */
using UnityEngine;
using System;

public class FriendsPopup : MonoBehaviour
{
	
	#region Static variables

	/// <summary>
	/// Vertical distance between consecutive rows in the scroller's local units.
	/// </summary>
	private const float FRIEND_HS_HEIGHT = 1.2f;
	private const float VERTICAL_SPACING = 0f;
	
	#endregion
	
	#region Variables

	public	GameObject	friendHighscorePrefab;
	public	CCText		loadingText;

	public	CCText		friendsText;
	public	GameObject	leaderboardButton;
	
	public	GameObject	closeButton;
	public	string		closedCallback;
	public	GameObject	callbackTarget;
	public	VerticalScroller	scroller;
	
	/// <summary>
	/// Records that onScoresLoaded has already unsubscribed itself, so OnDestroy unsubscribes only
	/// when it has not.
	/// </summary>
	private	bool		scoresLoaded;

	#endregion

	#region Start / Update

	private void Start()
	{
		loadingText.Font = FontLocalizer.getFont();
		loadingText.renderer.materials = new Material[]{ FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black) };
		loadingText.Text = Localizer.getString( "loading" );

		// Subscribes before requesting the refresh, so the handler is already in place whenever
		// the load finishes.
		AchievementsAndScoresOperations.scoresLoaded += onScoresLoaded;
		AchievementsAndScoresOperations.instance.justLogin();
		AchievementsAndScoresOperations.instance.updateFriendScores();

		Configuration.lastScreen( FlurryEvents.SCREEN_FRIENDS );
		
		friendsText.Font = FontLocalizer.getFont();
		friendsText.renderer.materials = new Material[]{ FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black) };
		friendsText.Text = Localizer.getString( "friends_friends" );
		
		InteractionUtils.addObject( leaderboardButton, "onLeaderboardPressed", this.gameObject, Utils.getCamera( "HudCam" ) );
		InteractionUtils.addObject( closeButton, "onClosePressed", this.gameObject, Utils.getCamera( "HudCam" ) );
		

		checkFriends();
	}

	private void checkFriends()
	{
		if(AchievementsAndScoresOperations.instance.loadedScores!=null){
			Debug.Log(AchievementsAndScoresOperations.instance.loadedScores.Count);
			if(AchievementsAndScoresOperations.instance.loadedScores.Count>0){
			}
		}
	}
	
	private void buildFriends()
	{
		Debug.Log("buildFriends");
		int index = 0;
		if(AchievementsAndScoresOperations.instance.loadedScores!=null && AchievementsAndScoresOperations.instance.loadedScores.Count>0){
			GameObject friendHsObj;
			FriendHighscore friendHs;
			GPGScore loadedScore;
			for(int i = 0; i < AchievementsAndScoresOperations.instance.loadedScores.Count;i++){
				loadedScore = AchievementsAndScoresOperations.instance.loadedScores[i];
				// Each row is placed at the scroller's local point (-4.5, -index*1.2 - 0.5, 0),
				// converted to world space, and then parented; index 2, for example, sits at local
				// y = -2.9.
				friendHsObj = Instantiate( friendHighscorePrefab, scroller.transform.TransformPoint( new Vector3( -4.5f, -( index * FRIEND_HS_HEIGHT ) - 0.5f, 0 ) ), Quaternion.identity ) as GameObject;
            	friendHsObj.transform.parent = scroller.transform; 
				friendHs = friendHsObj.GetComponent<FriendHighscore>();

		        // All fields must be set before updateData, which reads them to fill in the row
		        // and request the avatar.
		        friendHs.position = i;
		        friendHs.name = loadedScore.displayName;
		        friendHs.score = (int) loadedScore.value;
				friendHs.avatarUrl = loadedScore.avatarUrl;
				friendHs.playerId = loadedScore.playerId;
	
				friendHs.updateData();
				index++;
			}
		}
	}
	
	private void onScoresLoaded()
	{
		Debug.Log("onScoreLoaded");
		scoresLoaded = true;
		// Unsubscribes before building the rows, so a later scoresLoaded event does not build a
		// second set.
		AchievementsAndScoresOperations.scoresLoaded -= onScoresLoaded;
		loadingText.gameObject.SetActive(false);
		buildFriends();
	}
	
	public void onLeaderboardPressed()
	{
		SoundManager.playButton();
		AchievementsAndScoresOperations.instance.openLeadeboard("score");
	}
	
	public void onClosePressed()
	{
		// lastScreen is switched away from the friends screen first, so Update's Escape check no
		// longer matches once closing has begun.
		Configuration.lastScreen( FlurryEvents.SCREEN_MAIN );
		
		SoundManager.playButton();
		
		callbackTarget.SendMessage( closedCallback );
		PopupManager.instance.removePopup( this.gameObject );
	}
	
	private void Update()
	{
		if( Input.GetKeyDown( KeyCode.Escape ) && Configuration.lastScreen() == FlurryEvents.SCREEN_FRIENDS)
		{
			onClosePressed();
		}
	}
	
	#endregion
	
	#region Destroy
	
	void OnDestroy(){
		if(!scoresLoaded){
			AchievementsAndScoresOperations.scoresLoaded -= onScoresLoaded;	
		}
		InteractionUtils.removeObject( closeButton );
		InteractionUtils.removeObject( leaderboardButton );
	}
	
	#endregion
}
