/*
 * Statistics popup that fills localized labels and the player's saved records on Start, then lets
 * the player close it or open the score leaderboard. Closing notifies the caller through
 * SendMessage and has the popup manager destroy this object. Escape closes it only while the
 * statistics screen is the last one recorded.
 */
using UnityEngine;

/*
 Popup that contains user statistics
*/
public class StatisticsPopup : MonoBehaviour 
{
	// Statistics popup callbacks (popup manager)
	public string closedCallback;
	public GameObject callbackTarget;
	
	public GameObject closeButton;
	public GameObject leaderboardButton;
	// Score
	public CCText highestScoreText;
	// Longest run
	public CCText longestRunText;
	// Most cherries
	public CCText mostCherriesText;
	// ------------
	// Total games
	public CCText totalGamesText;
	// Total distance
	public CCText totalDistanceText;
	// Total cherries
	public CCText totalCherriesText;

	// following labels will be localized
	public CCText statisticsLabel;
	/// <summary>
	/// Static captions localized on Start; the Text fields above receive the numbers.
	/// </summary>
	public CCText singleRunLabel;
	public CCText highestScoreLabel;
	public CCText longestRunLabel;
	public CCText mostCherriesLabel;
	public CCText lifetimeLabel;
	public CCText totalGamesLabel;
	public CCText totalDistanceLabel;
	public CCText totalCherriesLabel;

	
	////////////////////////////
	// INITIALIZATION
	private void Start ()
	{
		// Marks this as the current screen; Update compares against it before handling Escape.
		Configuration.lastScreen(FlurryEvents.SCREEN_STATISTICS);

		// Localize texts
		statisticsLabel.Font = FontLocalizer.getFont();
		// Section headers (title, single run, lifetime) get the shadow and black outline
		// materials; row labels and values get the smooth material.
		statisticsLabel.renderer.materials = new Material[] {
			FontLocalizer.getShadow(),
			FontLocalizer.getOutline(FontOutlineColor.Black)
		};
		statisticsLabel.Text = Localizer.getString("statistics_statistics");

		singleRunLabel.Font = FontLocalizer.getFont();
		singleRunLabel.renderer.materials = new Material[] {
			FontLocalizer.getShadow(),
			FontLocalizer.getOutline(FontOutlineColor.Black)
		};
		singleRunLabel.Text = Localizer.getString("statistics_singleRunLabel");

		highestScoreLabel.Font = FontLocalizer.getFont();
		highestScoreLabel.renderer.materials = new Material[] {
			FontLocalizer.getSmooth()
		};
		highestScoreLabel.Text = Localizer.getString("statistics_highestScoreLabel");

		longestRunLabel.Font = FontLocalizer.getFont();
		longestRunLabel.renderer.materials = new Material[] {
			FontLocalizer.getSmooth()
		};
		longestRunLabel.Text = Localizer.getString("statistics_longestRunLabel");

		mostCherriesLabel.Font = FontLocalizer.getFont();
		mostCherriesLabel.renderer.materials = new Material[] {
			FontLocalizer.getSmooth()
		};
		mostCherriesLabel.Text = Localizer.getString("statistics_mostCherriesLabel");

		lifetimeLabel.Font = FontLocalizer.getFont();
		lifetimeLabel.renderer.materials = new Material[] {
			FontLocalizer.getShadow(),
			FontLocalizer.getOutline(FontOutlineColor.Black)
		};
		lifetimeLabel.Text = Localizer.getString("statistics_lifetimeLabel");

		totalGamesLabel.Font = FontLocalizer.getFont();
		totalGamesLabel.renderer.materials = new Material[] {
			FontLocalizer.getSmooth()
		};
		totalGamesLabel.Text = Localizer.getString("statistics_totalGamesLabel");

		totalDistanceLabel.Font = FontLocalizer.getFont();
		totalDistanceLabel.renderer.materials = new Material[] {
			FontLocalizer.getSmooth()
		};
		totalDistanceLabel.Text = Localizer.getString("statistics_totalDistanceLabel");

		totalCherriesLabel.Font = FontLocalizer.getFont();
		totalCherriesLabel.renderer.materials = new Material[] {
			FontLocalizer.getSmooth()
		};
		totalCherriesLabel.Text = Localizer.getString("statistics_totalCherriesLabel");

		// Parse statistics to texts
		highestScoreText.Font = FontLocalizer.getFont();
		highestScoreText.renderer.materials = new Material[] {
			FontLocalizer.getSmooth()
		};
		// Highest score, most cherries, total games and total cherries are shown as bare numbers
		// from Configuration.
		highestScoreText.Text = Configuration.highestScore().ToString();

		longestRunText.Font = FontLocalizer.getFont();
		longestRunText.renderer.materials = new Material[] {
			FontLocalizer.getSmooth()
        };
		// Distances go through a localized template that receives the number as its single
		// argument, so the unit wording comes from the language strings.
		longestRunText.Text = Localizer.getString("statistics_longestRunMeters", new string[] { Configuration.longestRun().ToString() });
		
		mostCherriesText.Font = FontLocalizer.getFont();
		mostCherriesText.renderer.materials = new Material[] {
			FontLocalizer.getSmooth()
		};
		mostCherriesText.Text = Configuration.mostCherries().ToString();
		
		totalGamesText.Font = FontLocalizer.getFont();
		totalGamesText.renderer.materials = new Material[] {
			FontLocalizer.getSmooth()
		};
		totalGamesText.Text = Configuration.totalGames().ToString();
		
		totalDistanceText.Font = FontLocalizer.getFont();
		totalDistanceText.renderer.materials = new Material[] {
			FontLocalizer.getSmooth()
		};
		// Same template approach as the longest run, using the lifetime distance.
		totalDistanceText.Text = Localizer.getString("statistics_totalDistanceMeters", new string[] { Configuration.totalDistance().ToString() });
		
		totalCherriesText.Font = FontLocalizer.getFont();
		totalCherriesText.renderer.materials = new Material[] {
			FontLocalizer.getSmooth()
		};
		totalCherriesText.Text = Configuration.totalCherries().ToString();

		
		// Both buttons are hit-tested through the HUD camera and unregistered in OnDestroy.
		InteractionUtils.addObject(closeButton, "onClosePressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(leaderboardButton, "onLeaderboardPressed", gameObject, Utils.getCamera("HudCam"));
	}
	
	////////////////////////////
	// BUTTON ACTIONS
	public void onClosePressed()
	{
		SoundManager.playButton();
		// Notifies the caller before removePopup destroys this object; showStatisticsPopup must
		// have set callbackTarget and closedCallback.
		callbackTarget.SendMessage(closedCallback);
		PopupManager.instance.removePopup(gameObject);
	}
	
	public void onLeaderboardPressed()
	{
		print("onLeaderboardPressed");
		SoundManager.playButton();
		// Opens the leaderboard for the score board id, leaving this popup open.
		AchievementsAndScoresOperations.instance.openLeadeboard("score");
	}

	////////////////////////////
	// OTHER
	private void Update()
	{
		// Without the last-screen check, Escape would also close this popup while a later screen
		// is recorded as the last one.
		if (Input.GetKeyDown(KeyCode.Escape) && Configuration.lastScreen() == FlurryEvents.SCREEN_STATISTICS) {
			onClosePressed();
		}
	}

	private void OnDestroy()
	{
		// Unregisters the same two buttons that Start added.
		InteractionUtils.removeObject(closeButton);
		InteractionUtils.removeObject(leaderboardButton);
	}
}
