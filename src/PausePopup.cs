/*
 * Pause overlay. Start localizes two titles and binds the home and resume buttons through HudCam.
 * Home asks for confirmation with a yes/no popup whose answers call back here; confirming saves
 * multi-run goal totals, re-picks the current goals and reloads the game scene. Resume notifies
 * callbackTarget and removes the popup, and Escape does the same and also clears every popup.
 */
using System;
using UnityEngine;


public class PausePopup : MonoBehaviour
{
	public string closedCallback;				// Message to send when closing popup
	public GameObject callbackTarget;			// Object to send the message to
	
	public GameObject homeButton;
	public GameObject resumeButton;
	
	public CCText pauseText;
	public CCText goalsText;
	
	private bool pressed;
	
	// Use this for initialization
	void Start ()
	{
		
		// TITLE BIT
		pauseText.Font				= FontLocalizer.getFont();
		pauseText.renderer.materials	= new Material[] { FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black) };
		pauseText.Text				= Localizer.getString("pausePopup_pause");
		
		// Title bit
		goalsText.Font					= FontLocalizer.getFont();
		goalsText.renderer.materials	= new Material[] { FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black) };
		goalsText.Text					= Localizer.getString("goals_goals");



		InteractionUtils.addObject(homeButton, "onHomePressed", gameObject, Utils.getCamera("HudCam"));		
		InteractionUtils.addObject(resumeButton, "onResumePressed", gameObject, Utils.getCamera("HudCam"));		
	}


	public void onHomePressed() {
		SoundManager.playButton();
		
		PopupManager.instance.hudCam				= Utils.getCamera("HudCam");		
		PopupManager.instance.showYesNoPopup(Localizer.getString("popup_reallyQuit"), "onWantQuitYes", "onWantQuitNo", gameObject, false);
		
	}
	
	public void onWantQuitYes() {
		// Expects a PauseGoals on the same object; saveGoals runs before
		// GoalsData.setupCurrentGoals so it walks the goal ids of this run.
		PauseGoals pauseGoals 	= gameObject.GetComponent<PauseGoals>();
		pauseGoals.saveGoals();
		
		GoalsData.setupCurrentGoals();
		
		PopupManager.instance.removePopup(this.gameObject);
		
		LevelController.instance.loadingScreen.SetActive(true);
		// Time.timeScale is global and survives a scene load, so it is set back to normal speed
		// before loading.
		Time.timeScale = 1f;
		Application.LoadLevel(Scenes.GAME);
	}
	
	public void onWantQuitNo() {
		
	}
	
	public void onResumePressed() {
		// Make sure to check pressed first
		if (!pressed) {
			pressed = true;
			
			SoundManager.playButton();
			
			callbackTarget.SendMessage(closedCallback);
			PopupManager.instance.removePopup(this.gameObject);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			onResumePressed();
			PopupManager.instance.clearPopups();
		}
	}
	
	void OnDestroy() {
		
		// Remove click bindings
		InteractionUtils.removeObject(homeButton);
		InteractionUtils.removeObject(resumeButton);
			            
	            
	}
}
