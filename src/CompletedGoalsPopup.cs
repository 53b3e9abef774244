/*
 * Lists every passed goal as a prefab instance stacked down the scroller. A reset, after a yes/no
 * confirmation, clears all goal flags and multi-run counters and removes the listed icons. Closing
 * sends closedCallback to callbackTarget and then removes the popup.
 */
using UnityEngine;

public class CompletedGoalsPopup : MonoBehaviour 
{
	private const float GOAL_HEIGHT = 1.9f;
	private const float VERTICAL_SPACING = 0.1f;

	public	GameObject	goalPrefab;
	public 	string		closedCallback;
	public 	GameObject	callbackTarget;
	public	GameObject	closeButton;
	public	GameObject	resetButton;
	public 	CCText		resetButtonText;
	public 	VerticalScroller scroller;
	public	CCText		completedGoalsText;

	private void Start()
	{
		Configuration.lastScreen(FlurryEvents.SCREEN_COMPLETED_GOALS);

		completedGoalsText.Font = FontLocalizer.getFont();
		completedGoalsText.renderer.materials = new Material[]{FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black)};
		completedGoalsText.Text = Localizer.getString("completedGoals_completedGoals");

		resetButtonText.Font = FontLocalizer.getFont();
		resetButtonText.renderer.materials = new Material[]{FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black)};
		resetButtonText.Text = Localizer.getString("completedGoals_resetText");
		
		InteractionUtils.addObject(this.closeButton, "onClosePressed", this.gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(this.resetButton, "onResetPressed", this.gameObject, Utils.getCamera("HudCam"));

		buildGoalIcons();
	}

	private void buildGoalIcons()
	{
		// Counts placed icons only, so skipped goals leave no gaps; the nth icon sits at y =
		// -n·2.0 in scroller space, so the third is at -4.0.
		int currentGoal = 0;
		for(int i = 0; i < GoalsData.GOALS_IDS.Length; i++)
		{
			if(Configuration.passedGoal(GoalsData.GOALS_IDS[i]))
			{
				GameObject goalIcon = (GameObject) GameObject.Instantiate(goalPrefab, this.scroller.transform.TransformPoint(new Vector3(-3.5f, -currentGoal*(GOAL_HEIGHT + VERTICAL_SPACING), 0f)), Quaternion.identity);
				// Each icon is positioned in world space first and then parented, so it moves with
				// the scroller.
				goalIcon.transform.parent = this.scroller.transform;
				Goal goal = goalIcon.GetComponent<Goal>();
				goal.id = GoalsData.GOALS_IDS[i];
				goal.updateData(false);

				currentGoal ++;

			}
		}
	}

	public void onResetPressed()
	{
		SoundManager.playButton();
		
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		PopupManager.instance.showYesNoPopup(Localizer.getString("completedGoals_resetWarningMsg"),
		                                     "onResetYes",
		                                     "onResetNo",
		                                     this.gameObject,
		                                     false);
	}
	
	public void onResetYes()
	{
		for(int i = 0; i < GoalsData.GOALS_IDS.Length; i++)
		{
			Configuration.passedGoal(GoalsData.GOALS_IDS[i], false);
		}
		
		Configuration.distanceMultipleRuns(0);
		Configuration.cherriesMultipleRuns(0);
		Configuration.greenCherriesMultipleRuns(0);
		Configuration.magnetsMultipleRuns(0);
		Configuration.flashesMultipleRuns(0);
		Configuration.scoreMultipleRuns(0);
		
		// Destroy takes effect at the end of the frame, so enumerating the children while
		// destroying them still reaches each one. The list is left empty, matching the cleared
		// flags.
		foreach (Transform child in scroller.transform) 
		{
			GameObject.Destroy(child.gameObject);
		}

		GoalsData.setupCurrentGoals();
		
	}
	
	/// <summary>
	/// Given as the decline callback; declining leaves everything as it was.
	/// </summary>
	public void onResetNo()
	{
		
	}

	public void onClosePressed()
	{
		SoundManager.playButton();
		// The callback runs before the popup is removed.
		callbackTarget.SendMessage(this.closedCallback);	
		PopupManager.instance.removePopup(gameObject);
	}

	private void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape acts only while lastScreen still names this popup.
			if(Configuration.lastScreen() == FlurryEvents.SCREEN_COMPLETED_GOALS)
			{
				onClosePressed();
			}
		}
	}

	private void OnDestroy () 
	{
		InteractionUtils.removeObject(this.closeButton);
		InteractionUtils.removeObject(this.resetButton);
	}
}
