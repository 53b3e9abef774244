/*
 * Runs the goals popup. Start marks the screen as SCREEN_GOALS, localizes the texts, registers the
 * close and completed-goals buttons, shows the multiplier and fills the Goal rows. Row i takes
 * GoalsData.CURRENT_GOAL_IDS[i], and a null id hides that row. The completed-goals button opens
 * another popup. When that popup closes, the screen mark is restored, the rows and level bar are
 * rebuilt, and the menu animation replays.
 */
using UnityEngine;

public class GoalsPopup : MonoBehaviour
{
    public string closedCallback;
    public GameObject callbackTarget;
    public GameObject closeButton;
    public GameObject completedGoalsButton;
    public Goal[] currentGoalsScr;
    public CCText multiplierText;
    public CCText goalsText;
    public CCText multiplierLabelText;
    public CCText completedButtonText;
    public LevelGroup levelGroup;

    void Start()
    {
        Configuration.lastScreen(FlurryEvents.SCREEN_GOALS);

        this.goalsText.Font = FontLocalizer.getFont();
        this.goalsText.renderer.materials = new Material[] { FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black) };
        goalsText.Text = Localizer.getString("goals_goals");

        this.multiplierLabelText.Font = FontLocalizer.getFont();
        this.multiplierLabelText.renderer.materials = new Material[] { FontLocalizer.getSmooth() };
        multiplierLabelText.Text = Localizer.getString("goals_multiplier");

        this.completedButtonText.Font = FontLocalizer.getFont();
        this.completedButtonText.renderer.materials = new Material[] { FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black) };
        completedButtonText.Text = Localizer.getString("goals_completed");

        InteractionUtils.addObject(closeButton, "onClosePressed", gameObject, Utils.getCamera("HudCam"));
        InteractionUtils.addObject(completedGoalsButton, "onCompletedGoalsPressed", gameObject, Utils.getCamera("HudCam"));

        multiplierText.Text = "x" + LevelUtils.multiplier();

        setupGoals();
    }

    void setupGoals()
    {
        // The loop runs over the rows, so CURRENT_GOAL_IDS needs at least as many entries as
        // currentGoalsScr.
        for (int i = 0; i < currentGoalsScr.Length; i++)
        {
            Goal goal = currentGoalsScr[i];
            if (GoalsData.CURRENT_GOAL_IDS[i] != null)
            {
                goal.id = GoalsData.CURRENT_GOAL_IDS[i];
                goal.updateData(false);
            }
            else
            {
                goal.enable(false);
            }
        }
    }

    public void onClosePressed()
    {
        SoundManager.playButton();

        // The owner's callback is sent before this popup is removed.
        callbackTarget.SendMessage(closedCallback);
        PopupManager.instance.removePopup(gameObject);
    }

    public void onCompletedGoalsPressed()
    {
        SoundManager.playButton();
        PopupManager.instance.hudCam = Utils.getCamera("HudCam");
        PopupManager.instance.showCompletedGoalsPopup("onCompletedGoalsClosed", gameObject);
    }

    public void onCompletedGoalsClosed()
    {
        // Update closes this popup on Escape only while lastScreen equals SCREEN_GOALS, so the
        // mark is set back here.
        Configuration.lastScreen(FlurryEvents.SCREEN_GOALS);

        setupGoals();
        levelGroup.setupLevel();

        MenuAnimation menuAnimScr = gameObject.GetComponent<MenuAnimation>();
        menuAnimScr.startAnimation();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The screen check keeps Escape from closing this popup while another screen is marked
            // current.
            if (Configuration.lastScreen() == FlurryEvents.SCREEN_GOALS)
            {
                onClosePressed();
            }
        }
    }

    void OnDestroy()
    {
        // Unregisters the two buttons added in Start.
        InteractionUtils.removeObject(closeButton);
        InteractionUtils.removeObject(completedGoalsButton);
    }
}
