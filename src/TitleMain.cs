/*
 * Runs the title screen. On Start, a retry jumps straight to the end camera pose. Otherwise it may
 * show an interstitial ad, starts menu music and may grant a melon bonus through a popup that
 * calls back onBonusClosed. The intro is a chain of iTween oncomplete callbacks: camera path, logo
 * drop, tap-to-play animation, eye blinking and a delayed button reveal. Later visits with
 * skipTitleAnim set place the camera and logo directly. Update treats Escape as a toggle for an
 * exit popup, tracked by isExitPopupActive; confirming clears popups and quits after one second.
 */
using System.Collections;
using FyberPlugin;
using UnityEngine;

public class TitleMain : MonoBehaviour {

	public Camera mainCamera;
	public GameObject logo;
	
	public TapToPlay tapToPlayScript;
	public AnimateTiledTexture eyes;
	public MainMenuButton mainMenuButton;
	public GameObject magnifier;
	public ButterflyPath butterFly;
	
	public GameObject coinButton;
	public GameObject chooseBugButton;
	public GameObject friendsButton;
	public Character character;
	
	private int currentBlinks;
	/// <summary>
	/// With BLINKS 2 and BLINKS_INTERVAL 3, the eyes blink twice back to back, then wait three
	/// seconds before the next pair.
	/// </summary>
	private static int BLINKS = 2;
	private static int BLINKS_INTERVAL = 3; //3 seconds
	
	/// <summary>
	/// Lets Update tell whether Escape should open the exit popup or close it; noCallback also
	/// clears it.
	/// </summary>
	private bool isExitPopupActive = false;
	
	private void Start () {
		Configuration.lastScreen(FlurryEvents.SCREEN_MAIN);

		//This code block is called when the player just died and we want to skip the title anim
		if (Configuration.tryAgain()) {
		
			Configuration.tryAgain(false);
			// Same pose continueTitleAnim uses when skipping the intro, so a retry starts from
			// that view.
			mainCamera.transform.position = new Vector3(0.3f,0.91f,-2.6f);
			mainCamera.transform.rotation = Quaternion.Euler(350.9f,337.75f,0);
			tapToPlayScript.onTapToPlay();
		} else {
			// The first-ad branch needs more than one launch, so the first launch shows no ad. The
			// home-button flag is checked only when the first-ad branch doesn't fire. Each flag is
			// consumed once shown.
			if (!Configuration.DID_SHOW_FIRST_AD && !Configuration.adsRemoved() && Configuration.appLaunchCounter() > 1) {
				Heyzap.HZInterstitialAd.Show();
				Configuration.DID_SHOW_FIRST_AD = true;
			} else if (Configuration.SHOW_HOME_BUTTON_AD) {
				Heyzap.HZInterstitialAd.Show();
				Configuration.SHOW_HOME_BUTTON_AD = false;
			}
		
			BackgroundMusic.instance.startMenuMusic();

			print (BonusSystem.bonusState);
			if (BonusSystem.bonusState == BonusState.NO_MELONS_YET) {
				continueTitleAnim();
			} else {
				showBonus();
			} 
		}
	}

	private void showBonus() {
		
		// Seconds timestamp truncated to int and stored as the time of this bonus.
		int timestampSeconds =(int)Utils.getTimeStamp(System.DateTime.Now);
		
		//first time the user will log in
		if (BonusSystem.bonusState == BonusState.GET_MELONS) {
			print ("get dem melons");

			// The streak grows by one per claim, capped at 7: a last bonus of 3 gives 4, and 7
			// stays 7.
			int melonsToAdd = Mathf.Min(Configuration.lastBonus() + 1, 7);
			Configuration.lastBonus(melonsToAdd);
			Configuration.bonusTimestamp(timestampSeconds);
			Configuration.melons(Configuration.melons() + melonsToAdd);
			// Reset before the popup, so a later Start on this screen goes straight to
			// continueTitleAnim.
			BonusSystem.bonusState = BonusState.NO_MELONS_YET;
		
			PopupManager.instance.hudCam = Utils.getCamera("HudCam");
			// Passes onBonusClosed by name with this object as its target; that method resumes the
			// title sequence.
			PopupManager.instance.showBonusPopup(melonsToAdd,"onBonusClosed",this.gameObject);
		} else {
			// Any state other than GET_MELONS restarts the streak at one melon.
			print ("reset dem melons");
			
			int melonsToAdd = 1;
			Configuration.lastBonus(melonsToAdd);
			Configuration.bonusTimestamp(timestampSeconds);
			Configuration.melons(Configuration.melons() + melonsToAdd);
			BonusSystem.bonusState = BonusState.NO_MELONS_YET;
			
			PopupManager.instance.hudCam = Utils.getCamera("HudCam");
			PopupManager.instance.showBonusPopup(melonsToAdd,"onBonusClosed",this.gameObject);
		}
	}
	
	public void onBonusClosed() {
		continueTitleAnim();
	}
	
	private void continueTitleAnim() {
		character.enableIdleAnim(true);
		if (!Configuration.skipTitleAnim()) {
			// The full intro plays only while the flag is unset, and the flag is set at once.
			startMainCamIntroAnim();
			Configuration.skipTitleAnim(true);
		} else {
			mainCamera.transform.position = new Vector3(0.3f,0.91f,-2.6f);
			mainCamera.transform.rotation = Quaternion.Euler (350.9f,337.75f,0);
			// Same 7-unit drop that startLogoFallAnimation animates, so the logo sits where it
			// would have landed.
			logo.transform.position = new Vector3(logo.transform.position.x,logo.transform.position.y - 7,logo.transform.position.z);
			tapToPlayScript.startTapToPlayAnim(true);
			startEyesBlink();
			showAllButtons();
		}
	}
	
	public void disableHud() {
		character.enableIdleAnim(false);
		logo.SetActive(false);
		tapToPlayScript.gameObject.SetActive(false);
		// Cancels pending Invoke calls such as showAllButtons or startEyesBlink, so they can't
		// re-show parts of the HUD after hiding.
		CancelInvoke();
		eyes.gameObject.SetActive(false);
		hideAllButtons();
		butterFly.destroy();
	}
	
	public void playMagnifierAnimation() {
		
		// Drops the magnifier to y 1.5; completion chains to the drift, then to deactivation.
		iTween.MoveTo(magnifier,
			iTween.Hash(
						"y",1.5f,
			            "time",1f,
			            "easetype","easeOutQuint",
			            "oncomplete","onMagnifierCameDown",
			            "oncompletetarget",this.gameObject
			));		
	}
	
	private void onMagnifierCameDown() {

		// After 2.1 s it drifts 8 right and 2 down in local space over 3.2 s, then onMagnifierMove
		// hides it.
		iTween.MoveBy(magnifier,
			iTween.Hash(
						"x",8f,
			            "y",-2f,
						"islocal",true,
						"time",3.2,
						"delay",2.1f,
			            "easetype","linear",
			            "oncomplete","onMagnifierMove",
			            "oncompletetarget",this.gameObject
			));
	}
	
	private void onMagnifierMove() {
		magnifier.SetActive(false);
	}
	
	private void startMainCamIntroAnim() {
		mainCamera.transform.rotation = Quaternion.Euler(16.7f,298.6f,0);

		// The camera follows the TitleCameraIntro path for 5 s after a 0.2 s delay, turned along
		// the path; completion starts the logo drop.
		iTween.MoveTo(mainCamera.gameObject,
			iTween.Hash("path",iTweenPath.GetPath("TitleCameraIntro"),
			            "movetopath",false,
						"orienttopath",true,
			            "time",5,
						"delay",0.2f,
			            "easetype","easeInOutSine",
			            "looktime",0.7,
						"lookahead", 0.4,
			            "oncomplete","onMainCamIntroComplete",
			            "oncompletetarget",this.gameObject
			));
	}
	
	private void onMainCamIntroComplete() {
		startLogoFallAnimation();
	}
	
	private void startLogoFallAnimation() {

		iTween.MoveTo(logo,
			iTween.Hash(
					 	"y",logo.transform.position.y - 7,
			            "time",1,
						"easetype","easeOutBounce",
			            "onComplete","onLogoDropDownComplete",
			            "onCompleteTarget",this.gameObject
			));
	}
	
	private void onLogoDropDownComplete() {
		// Reuses onChooseControllerClosed to start the tap animation and queue the buttons.
		onChooseControllerClosed();
		startEyesBlink();
	}
	
	public void onChooseControllerClosed() {
		tapToPlayScript.startTapToPlayAnim(false);
		// One second later, only the main menu and friends buttons are revealed.
		Invoke("showAllButtons",1f);
	}

	private void showAllButtons() {
		mainMenuButton.showMainMenuButton();
		friendsButton.SetActive(true);
	}
	
	private void hideAllButtons() {
		mainMenuButton.gameObject.SetActive(false);
		coinButton.SetActive(false);
		chooseBugButton.SetActive(false);
		friendsButton.SetActive(false);
	}
	
	private void startEyesBlink() {
		eyes.RegisterCallback(eyesBlink);
		eyes.Play();
	}
	
	/// <summary>
	/// Called per blink. Trace with BLINKS 2: the first call counts 1 and replays, and the second
	/// counts 2. It then unregisters itself so startEyesBlink can register it afresh, resets the
	/// count and schedules the next pair.
	/// </summary>
	private void eyesBlink() {
		currentBlinks++;
		if (currentBlinks >= BLINKS) {
			eyes.UnRegisterCallback(eyesBlink);
			currentBlinks = 0;
			Invoke("startEyesBlink",BLINKS_INTERVAL);
		} else {
			eyes.Play();
		}
	}
	
	void Update () {
		// Opens only on the main screen with no popup showing. A second Escape while it is up
		// clears popups instead.
		if (Input.GetKeyDown(KeyCode.Escape) && !isExitPopupActive && !PopupManager.isPopupActive() && 
			Configuration.lastScreen() == FlurryEvents.SCREEN_MAIN) {
			isExitPopupActive = true;
			
			PopupManager.instance.showYesNoPopup(Localizer.getString("ExitMessage"),"yesCallback","noCallback",this.gameObject,false);
			
		} else if (Input.GetKeyDown(KeyCode.Escape) && isExitPopupActive && PopupManager.isPopupActive() && 
			Configuration.lastScreen() == FlurryEvents.SCREEN_MAIN) {
			
			PopupManager.instance.clearPopups();
			isExitPopupActive = false;
		}
	}
	
	public void yesCallback() {
		StartCoroutine(quitProcedure());
	}
	
	IEnumerator quitProcedure() {
		// Popups are cleared first, then one second passes before quitting.
		PopupManager.instance.clearPopups();
		yield return new WaitForSeconds(1.0f);
		Application.Quit();
	}
	
	public void noCallback() {
		isExitPopupActive = false;
	}
	
}
