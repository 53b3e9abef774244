/*
 * Shows the end-of-run summary and routes the player onward from it. Start localizes every label,
 * fills in the run's score, distance, cherries and multiplier from levelController, and reports
 * three values to the score service. It also records the distance achievements, registers the
 * button handlers against the "HudCam" camera and logs the run's analytics events. Home, Try Again
 * and Choose Hero leave the scene, Upgrades opens a popup whose close callback recounts the
 * affordable upgrades, and Share captures and sends a screenshot. Two badges pulse: one counts
 * affordable upgrades through a pair of iTween callbacks that restart each other, and the other
 * counts locked characters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Heyzap;

public class EndGamePopup : MonoBehaviour
{

	#region Static variables



	#endregion
	
	#region Variables
	
    /// <summary>
    /// Hidden from the Inspector, so whoever creates the popup must assign it before Start runs;
    /// Start reads the finished run from it, and Home and Try Again use its loading screen.
    /// </summary>
    [HideInInspector]
	public LevelController levelController;
	
	public GameObject homeButton;
	public GameObject tryAgainButton;
	public CCText scoreText;
	public CCText distanceText;
	public CCText cherriesText;
	public CCText multiplierText;
    public GameObject upgradesButton;
    public CCText upgradesCountText;
    public GameObject upgradesCount;
	public CCText scoreLabel;
	public CCText distanceLabel;
	public CCText cherriesLabel;
	public CCText multiplierLabel;
	public CCText goalsLabel;
	public CCText upgradesButonLabel;
	public CCText tryAgainButtonLabel;
    public GameObject bug1;
    public GameObject bug2;
    public GameObject bug3;
	public GameObject chooseHeroButton;
	public CCText tapToChangeText;
	public GameObject leaderboardButton;

	public GameObject shareButton;
	/// <summary>
	/// The screenshot is captured under this name and sendShare later looks for it under
	/// Application.persistentDataPath, so both uses must keep the same name.
	/// </summary>
	public string screenshotFilename = "endgameshareshot.png";

	public CCText lockedCountText;
	public PulsingPopup lockedCount;

	public	GameObject lvlUpAnimation;
	
	/// <summary>
	/// Set by the first Home press so that further taps, or Escape presses routed to onHomePressed
	/// by Update, cannot start a second scene load.
	/// </summary>
	private bool homePressed;
	/// <summary>
	/// The badge's resting scale, taken at Start; every pulse shrinks from it.
	/// </summary>
	private Vector3 upgradesCountScale;

	#endregion
	
	#region Start / Update
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		SoundManager.playEndGame();
		Configuration.lastScreen( FlurryEvents.SCREEN_SUMMARY );
		
		// Each label gets the localized font, then its materials, then its text; headings and
		// button labels use shadow plus black outline, while the smaller labels use a single
		// smooth material.
		scoreLabel.Font = FontLocalizer.getFont();
		
		scoreLabel.renderer.materials = new Material[]{ FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black) };
		
		scoreLabel.Text = Localizer.getString( "endGame_score" );
		
		distanceLabel.Font = FontLocalizer.getFont();
		distanceLabel.renderer.materials = new Material[]{ FontLocalizer.getSmooth() };
		distanceLabel.Text = Localizer.getString( "endGame_distance" );
		
		cherriesLabel.Font = FontLocalizer.getFont();
		cherriesLabel.renderer.materials = new Material[]{ FontLocalizer.getSmooth() };
		cherriesLabel.Text = Localizer.getString( "endGame_cherries" );
		
		multiplierLabel.Font = FontLocalizer.getFont();
		multiplierLabel.renderer.materials = new Material[]{ FontLocalizer.getSmooth() };
		multiplierLabel.Text = Localizer.getString( "endGame_multiplier" );
		
		goalsLabel.Font = FontLocalizer.getFont();
		goalsLabel.renderer.materials = new Material[]{ FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black) };
		goalsLabel.Text = Localizer.getString( "goals_goals" );
		
		upgradesButonLabel.Font = FontLocalizer.getFont();
		upgradesButonLabel.renderer.materials = new Material[]{ FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black) };
		upgradesButonLabel.Text = Localizer.getString( "chooseHero_upgrades" );
		
		tryAgainButtonLabel.Font = FontLocalizer.getFont();
		tryAgainButtonLabel.renderer.materials = new Material[]{ FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black) };
		tryAgainButtonLabel.Text = Localizer.getString( "endGame_tryAgain" );

		tapToChangeText.Font = FontLocalizer.getFont();
		tapToChangeText.renderer.materials = new Material[]{ FontLocalizer.getSmooth() };
		tapToChangeText.Text = Localizer.getString( "mainMenu_tapToChange" );

		EtceteraAndroid.askForReview(2,0,24,Localizer.getString("pleaseReview"),Localizer.getString("reviewMsg"),false);
        // The score is computed once and used both for the display and for the "score" report;
        // distance is truncated to an int here and in the reports, so 99.9 m counts as 99.
        int calcScore = LevelUtils.score( (int)levelController.distancePassed, levelController.cherries );
        scoreText.Text =  calcScore.ToString();
		AchievementsAndScoresOperations.instance.reportScore(calcScore, "score"); 
		AchievementsAndScoresOperations.instance.reportScore((int)levelController.distancePassed, "metersOneRun"); 
		AchievementsAndScoresOperations.instance.reportScore(levelController.cherries, "cherriesOneRun"); 
		distanceText.Font = FontLocalizer.getFont();
		distanceText.renderer.materials = new Material[]{ FontLocalizer.getSmooth() };
		distanceText.Text = Localizer.getString( "endGame_meters", new string[]{ ((int)(levelController.distancePassed)).ToString() } );
		cherriesText.Text = levelController.cherries.ToString();
        multiplierText.Text = "x" + LevelUtils.multiplier();
        // The resting scale must be read before calcUpgradesCount, because that call can start the
        // pulse, and startScaleUp aims at this stored value.
        upgradesCountScale = upgradesCount.transform.localScale;
        calcUpgradesCount();
		calcLockedCount();
		
		// Handlers are passed by method name as strings, so renaming any public handler below also
		// means changing its string here; all six registrations are removed again in OnDestroy.
		InteractionUtils.addObject( homeButton, "onHomePressed", this.gameObject, Utils.getCamera( "HudCam" ) );
		InteractionUtils.addObject( tryAgainButton, "onTryAgainPressed", this.gameObject, Utils.getCamera( "HudCam" ) );
        InteractionUtils.addObject( upgradesButton, "onUpgradesPressed", this.gameObject, Utils.getCamera( "HudCam" ) );
		InteractionUtils.addObject( chooseHeroButton, "onChooseHeroPressed", this.gameObject, Utils.getCamera( "HudCam" ) );
		InteractionUtils.addObject( leaderboardButton, "onLeaderboardPressed", this.gameObject, Utils.getCamera( "HudCam" ) );
        InteractionUtils.addObject( shareButton, "onSharePressed", this.gameObject, Utils.getCamera( "HudCam" ) );
		createCharacter();
		
		// achievements
		if( levelController.distancePassed >= 50f && !Configuration.actionCompleted( Actions.DISTANCE_50M ) )
		{
			Configuration.actionCompleted( Actions.DISTANCE_50M, true );
		}
		
		if( levelController.distancePassed >= 100f && !Configuration.actionCompleted( Actions.DISTANCE_100M ) )
		{
			Configuration.actionCompleted( Actions.DISTANCE_100M, true );
		}

		// Started as a coroutine so Start goes on to the analytics below without waiting through
		// the level-up delay.
		StartCoroutine(checkForLvlUp());

		#region Flurry
		
		Dictionary<string, string> savemeDict = new Dictionary<string, string> ();
		savemeDict[FlurryEvents.SAVE_ME_USED] = levelController.saveMeUsed.ToString();
		FlurryAndroid.logEvent( FlurryEvents.SAVE_ME_USED, savemeDict );
		
		Dictionary<string, string> longestDistanceByDist = new Dictionary<string, string> ();
		// Runs are bucketed by truncated distance with inclusive lower bounds: 75 m falls in
		// "50-100", and 1999.9 m becomes 1999 and falls in "1000-2000".
		int runDistance = (int)levelController.distancePassed;
		string longestDistanceByDistStr;
		if(runDistance < 50)
		{
			longestDistanceByDistStr = "<50";
		}
		else if(runDistance >= 50 && runDistance < 100)
		{
			longestDistanceByDistStr = "50-100";
		}
		else if(runDistance >= 100 && runDistance < 200)
		{
			longestDistanceByDistStr = "100-200";
		}
		else if(runDistance >= 200 && runDistance < 500)
		{
			longestDistanceByDistStr = "200-500";
		}
		else if(runDistance >= 500 && runDistance < 1000)
		{
			longestDistanceByDistStr = "500-1000";
		}
		else if(runDistance >= 1000 && runDistance < 2000)
		{
			longestDistanceByDistStr = "1000-2000";
		}
		else if(runDistance >= 2000 && runDistance < 5000)
		{
			longestDistanceByDistStr = "2000-5000";
		}
		else if(runDistance >= 5000)
		{
			longestDistanceByDistStr = "5000+";
		}
		else 
		{
			longestDistanceByDistStr = "error..";
		}

		// The bucket goes under the with-save-me key if any save-me was used in the run and under
		// the without key otherwise, so each event carries exactly one of the two.
		if( levelController.saveMeUsed > 0)
		{
			longestDistanceByDist[FlurryEvents.WITH_SAVE_ME] = longestDistanceByDistStr;
		}
		else
		{
			longestDistanceByDist[FlurryEvents.WITHOUT_SAVE_ME] = longestDistanceByDistStr;
		}
		FlurryAndroid.logEvent( FlurryEvents.LONGEST_DISTANCE, longestDistanceByDist );
		
		Dictionary<string, string> sessionsWithNitro = new Dictionary<string, string> ();
		sessionsWithNitro[FlurryEvents.TURBO_USED] = levelController.usedFlashes.ToString();
		FlurryAndroid.logEvent( FlurryEvents.TURBO_USED, sessionsWithNitro );
		
		Dictionary<string, string> collectedMelonsOneRun = new Dictionary<string, string> ();
		collectedMelonsOneRun[FlurryEvents.BY_SESSION] = levelController.melons.ToString();
		FlurryAndroid.logEvent( FlurryEvents.COLLECTED_MELONS, collectedMelonsOneRun );
		
		Dictionary<string, string> collectedCherriesOneRun = new Dictionary<string, string>();
		int cherriesByRun = levelController.cherries;
		// Integer division makes buckets of 100: 257 cherries gives 200-300, exactly 300 gives
		// 300-400, and 0 gives 0-100.
		int bucketStart = cherriesByRun/100 * 100;
		int bucketEnd = (cherriesByRun/100 + 1) * 100;
		string collectedCherriesOneRunStr = bucketStart.ToString() + "-" + bucketEnd.ToString();
		collectedCherriesOneRun[FlurryEvents.BY_SESSION] = collectedCherriesOneRunStr;
		FlurryAndroid.logEvent( FlurryEvents.COLLECTED_CHERRIES, collectedCherriesOneRun );
		
		Dictionary<string, string> maxComboInRun = new Dictionary<string, string>();
		maxComboInRun[FlurryEvents.COMBOS_MADE] = levelController.maxCombos.ToString();
		FlurryAndroid.logEvent( FlurryEvents.COMBOS_MADE, maxComboInRun );
		
		#endregion
	}
	
	/// <summary>
	/// Hides the level-up animation first. Only when getRealLevel exceeds the stored player level
	/// does it wait one second, show the animation and store the new level, so later summaries at
	/// that level skip it.
	/// </summary>
	IEnumerator checkForLvlUp(){
		
		lvlUpAnimation.SetActive(false);
		
		int currentLevel = LevelUtils.getRealLevel();
		
		if(currentLevel>Configuration.playerLevel())
		{
			//Play lvl up animation
			yield return new WaitForSeconds(1);
			lvlUpAnimation.SetActive(true);
			Configuration.playerLevel(currentLevel);
		}
	}
	
	/// <summary>
	/// Activates the one bug model whose id matches the current character; any other id changes
	/// none of the three.
	/// </summary>
	private void createCharacter()
	{
        string currentCharacterId = Configuration.currentCharacterId();

        switch(currentCharacterId)
        {
		case "bug1":
	            bug1.SetActive(true);
			break;
		case "bug2":
	            bug2.SetActive(true);
			break;
		case "bug3":
	            bug3.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Counts characters that the player has not unlocked and that are not marked unlockedDefault.
	/// Each BUGS_DATA entry must be a Hashtable holding a bool under "unlockedDefault", or the
	/// casts throw. For example, with three bugs, one unlocked by default and one bought, the count
	/// is 1 and the badge pulses; a count of 0 stops the pulse.
	/// </summary>
	private void calcLockedCount()
	{
		int count = 0;
		for( int i = 0; i < CharacterData.BUGS_IDS.Length; i++ )
		{
			Hashtable item = (Hashtable)CharacterData.BUGS_DATA[ CharacterData.BUGS_IDS[ i ] ];
			bool isUnlocked = Configuration.unlockedCharacter( CharacterData.BUGS_IDS[ i ] ) || (bool)item[ "unlockedDefault" ];
			if( !isUnlocked )
			{
				count++;
			}
		}

		lockedCountText.Text = count.ToString();
		if( count == 0 )
		{
			lockedCount.startPulse(false);
		}
		else
		{
			lockedCount.startPulse(true);
		}
	}

	// ------------------------------------------------------------------------
	/// <summary>
	/// Ons the home pressed.
	/// </summary>
	public void onHomePressed()
	{
        if (!homePressed)
        {
            homePressed = true;
            SoundManager.playButton();
			// This popup only sets the home-button ad flag, and only when ads are not removed and
			// an interstitial is ready; nothing in this class shows the ad.
			if( !Configuration.adsRemoved() && HZInterstitialAd.IsAvailable() )
			{
				Configuration.SHOW_HOME_BUTTON_AD = true;
			}
			PopupManager.instance.removePopup( this.gameObject );
			levelController.loadingScreen.SetActive(true);
			Application.LoadLevel(Scenes.GAME);
        }

	}
	
	/// <summary>
	/// Ons the retry pressed.
	/// </summary>
	public void onTryAgainPressed()
	{
		SoundManager.playButton();
        // Home and Try Again load the same scene; Try Again differs only by setting
        // Configuration.tryAgain(true) first and by having no repeat-press guard.
        Configuration.tryAgain(true);
		PopupManager.instance.removePopup( this.gameObject );
		levelController.loadingScreen.SetActive(true);
		Application.LoadLevel(Scenes.GAME);
	}
    /// <summary>
    /// Counts upgrades that the current real level has unlocked, that are below level 5, and whose
    /// next price the player's cherries cover. The count feeds the badge text, and a nonzero count
    /// shows and pulses the badge.
    /// </summary>
    private void calcUpgradesCount()
    {
        int count = 0;
        for( int i = 0; i < Upgrades.UPGRADE_IDS.Length; i++ )
        {
            int unlockRequiredLevel = (int)Upgrades.REQUIRED_LEVEL[ Upgrades.UPGRADE_IDS[  i ] ];
            if( LevelUtils.getRealLevel() >= unlockRequiredLevel )
            {
                int myUpgradeLevel = Configuration.upgrade( Upgrades.UPGRADE_IDS[ i ] );
                int priceBase = (int)Upgrades.PRICE_BASE[ Upgrades.UPGRADE_IDS[ i ] ];

                if( myUpgradeLevel < 5 )
                {
                    // Price of the next level: with priceBase 100, level 0 costs 100, and level 1
                    // costs 100 + (200 + 100*COEF)*1, that is 300 + 100*COEF.
                    int upgradePrice = priceBase + ( priceBase * ( myUpgradeLevel + 1 ) + priceBase * Upgrades.COEF ) * myUpgradeLevel;
                    if( Configuration.cherries() >= upgradePrice )
                    {
                        count++;
                    }
                }
            }

        }
        upgradesCountText.Text = count.ToString();
		if( count == 0 )
		{
			// Stops the running tween so the shrink/grow callback chain ends while the badge is
			// hidden.
			iTween.Stop( upgradesCount );
			upgradesCount.SetActive( false );
		}
		else
		{
			upgradesCount.SetActive( true );
			// Starts the endless shrink/grow cycle; a recount while visible restarts it, aiming at
			// the resting scale.
			startScaleUp();
		}
    }
    // ------------------------------------------------------------------------
    /// <summary>
    /// Ons the upgrades pressed.
    /// </summary>
    public void onUpgradesPressed()
    {
        SoundManager.playButton();
        // The upgrades popup is told which camera to use, and "onUpgradesClosed" on this object is
        // named as its close callback.
        PopupManager.instance.hudCam = Utils.getCamera( "HudCam" );
        PopupManager.instance.showUpgradesPopup( "onUpgradesClosed", this.gameObject );
    }

    /// <summary>
    /// Restores the summary as lastScreen, which Update's Escape check needs, and recounts so the
    /// badge matches the cherries and upgrade levels as they stand after the popup.
    /// </summary>
    public void onUpgradesClosed()
    {
        Configuration.lastScreen( FlurryEvents.SCREEN_SUMMARY );
        calcUpgradesCount();
    }

    public void onChooseHeroPressed()
    {
        SoundManager.playButton();
		PopupManager.instance.removePopup( this.gameObject );
		LevelController.instance.loadingScreen.SetActive(true);
		Application.LoadLevel(Scenes.CHOOSE_HERO);
    }

    public void onLeaderboardPressed()
    {
        Debug.Log("onLeaderboardPressed");
        SoundManager.playButton();
		AchievementsAndScoresOperations.instance.openLeadeboard("score");
    }

	public void onSharePressed()
	{
		SoundManager.playButton();

		Application.CaptureScreenshot(screenshotFilename);
		
		StartCoroutine( sendShare() );

		Dictionary<string, string> shareSummaryDict = new Dictionary<string, string>();
		shareSummaryDict[ FlurryEvents.SHARE_SUMMARY ] = "Count";
		FlurryAndroid.logEvent( FlurryEvents.SHARE_CLICK, shareSummaryDict );
	}

	private IEnumerator sendShare()
	{
		// Waits one second so the capture started in onSharePressed has time to be written before
		// the file check below.
		yield return new WaitForSeconds(1);

		string pathToImage = System.IO.Path.Combine(Application.persistentDataPath, screenshotFilename);
		if(!File.Exists( pathToImage)) 
		{
			//if no image then just send link
			Debug.Log("there is no screenshot avaialable at path: "+pathToImage);
			NativeShareAndroid.ShareText(string.Empty,Configuration.ULTIMATE_SHARE_LINK+" "+Localizer.getString("shareMsg_screenshot"));
		}
		else
		{
			//send image & link
			NativeShareAndroid.ShareImageAndText(pathToImage,string.Empty,Configuration.ULTIMATE_SHARE_LINK+" "+Localizer.getString("shareMsg_screenshot"));
		}
	}

    /// <summary>
    /// Shrinks to 0.2 below the resting scale on each axis, wherever the previous tween stopped.
    /// </summary>
    private void startScaleUp()
    {
        iTween.ScaleTo( upgradesCount, iTween.Hash(	"x", upgradesCountScale.x - 0.2f,
                                                    "y", upgradesCountScale.y - 0.2f,
                                                    "z", upgradesCountScale.z - 0.2f,
                                                    "time", 0.5f,
                                                    "easetype", "easeInBack",
                                                    "onComplete", "onScaledUp",
                                                    "onCompleteTarget", this.gameObject ) );
    }

    /// <summary>
    /// Reached only through iTween's "onComplete" strings, as is onScaledDown, so both names must
    /// match those strings. Each starts the other tween, which makes the pulse endless until
    /// iTween.Stop. With a resting scale of 1, the badge shrinks to 0.8 in 0.5 s, then grows back
    /// to 1.0 in 1 s.
    /// </summary>
    private void onScaledUp()
    {
        startScaleDown();
    }

    /// <summary>
    /// Adds 0.2 to the current scale rather than the resting one; it returns to rest because it
    /// always starts where the completed shrink ended.
    /// </summary>
    private void startScaleDown()
    {
        iTween.ScaleTo( upgradesCount, iTween.Hash(	"x", upgradesCount.transform.localScale.x + 0.2f,
                                                    "y", upgradesCount.transform.localScale.y + 0.2f,
                                                    "z", upgradesCount.transform.localScale.z + 0.2f,
                                                    "time", 1,
                                                    "easetype", "easeOutElastic",
                                                    "onComplete", "onScaledDown",
                                                    "onCompleteTarget", this.gameObject ) );
    }

    private void onScaledDown()
    {
        startScaleUp();
    }

	private void Update()
	{
		// Escape acts only while lastScreen is the summary, so it is ignored while another screen
		// has set lastScreen.
		if( Input.GetKeyDown( KeyCode.Escape ) && Configuration.lastScreen() == FlurryEvents.SCREEN_SUMMARY )
		{
			onHomePressed();
		}
	}
	
	#endregion
	
	#region Destroy
	
	void OnDestroy()
	{
		// Besides the goals call, removes each of the six button registrations made in Start.
		GoalsData.setupCurrentGoals();
		InteractionUtils.removeObject( homeButton );
		InteractionUtils.removeObject( tryAgainButton );
		InteractionUtils.removeObject( upgradesButton );
		InteractionUtils.removeObject( chooseHeroButton );
		InteractionUtils.removeObject( leaderboardButton );
		InteractionUtils.removeObject( shareButton );
	}
	
	#endregion
}
