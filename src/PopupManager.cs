/*
 * Keeps one scene-wide manager that creates popups from prefabs, stacks them in a list and tracks
 * whether any is open. Each show method first writes the caller's callback name, target and data
 * onto the prefab's own popup component, then instantiates the prefab, so the clone starts with
 * those values. Popup scripts such as the settings, statistics and store ones report back through
 * SendMessage and then ask removePopup to destroy them. Some show methods clear the stack first;
 * the rest open on top of whatever is showing. Other scripts reach the manager through the static
 * instance, which Awake must have set.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupManager : MonoBehaviour 
{
	////////////////////
	public static PopupManager instance;

	/// <summary>
	/// True while the list holds popups; show methods set it, and it is cleared when the list
	/// empties or clearPopups runs.
	/// </summary>
	private bool popupActive = false;
	/// <summary>
	/// Depth of the bottom popup; each popup already on the stack moves a new one 2 units further
	/// in negative z, so with two open the next sits at -4 - 2*2 = -8.
	/// </summary>
	private float Z_ORDER = -4;
	
	////////////////////
	// PREFABS
	public GameObject mainMenuPrefab;
	// Settings popup
	public GameObject settingsPopupPrefab;
	// Statistics popup
	public GameObject statisticsPopupPrefab;
	// Pause popup
	public GameObject pausePopupPrefab;
	// Continue popup
	public GameObject continuePopupPrefab;
	// Yes No
	public GameObject yesNoPopupPrefab;
	// End Game
	public GameObject endGamePopupPrefab;
	// Store
	public GameObject storePopupPrefab;
	// Upgrade
	public GameObject upgradesPopupPrefab;
	// Goals
	public GameObject goalsPopupPrefab;
	// Completed Goals
	public GameObject completedGoalsPopupPrefab;
	// Ok
	public GameObject okPopupPrefab;
	// Bonus
	public GameObject bonusPrefab;
	// Free
	public GameObject freePopupPrefab;
	// Coins
	public GameObject coinSurprisePrefab;
	// Bugs
	public GameObject chooseBugPopupPrefab;
	// Friends
	public GameObject friendsPopupPrefab;


	// POPUPS LIST
	private List<GameObject> popups = new List<GameObject>();
	
	
	// SOME COMMON HUD CAMERA
	public Camera hudCam;
	
	
	/// <summary>
	/// Only the first manager becomes the instance; a later one prints a notice and leaves instance
	/// pointing at the first.
	/// </summary>
	private void Awake()
	{
		// check if there is not already an instance
		if (instance)
		{
			print("Only one instance of the PopUpManager script in a scene is allowed");
			return;
		}
		
		// assign it to the instance
		instance = this;
	}
	
	
	/// <summary>
	/// Reads the shared instance, so it needs a manager whose Awake has already run.
	/// </summary>
	public static bool isPopupActive()
	{
		return instance.popupActive;
	}
	
	public void showMainMenu(string closedCallback, GameObject callbackTarget)
	{
		// Closes every open popup first, so the menu is alone and is placed at the base depth of
		// -4.
		clearPopups();
		
		// Configured on the prefab rather than the clone; Instantiate copies these fields, and the
		// prefab keeps them until the next call writes them again.
		MainMenuPopup script = mainMenuPrefab.GetComponent<MainMenuPopup>();
		script.closedCallback = closedCallback;
		script.callbackTarget = callbackTarget;

		GameObject go;
		// z uses the count before Add, so the first popup gets -4 and the next -6.
		go = Instantiate(mainMenuPrefab, new Vector3(0,0,Z_ORDER-(popups.Count*2)), Quaternion.identity) as GameObject;
		popups.Add(go);
		
		popupActive = true;
	}

	
	public void showCoinPopup(string closedCallback, GameObject callbackTarget)
	{
		clearPopups();

		GameObject go;
		go = Instantiate(coinSurprisePrefab, new Vector3(0,0,Z_ORDER-(popups.Count*2)), Quaternion.identity) as GameObject;
		popups.Add(go);
		
		popupActive = true;
	}

	public void showChooseBugPopup(string closedCallback, GameObject callbackTarget)
	{
		clearPopups();
		
		GameObject go;
		go = Instantiate(chooseBugPopupPrefab, new Vector3(0,0,Z_ORDER-(popups.Count*2)), Quaternion.identity) as GameObject;
		popups.Add(go);
		
		popupActive = true;
	}


	/// <summary>
	/// Does not clear, so the settings popup opens on top of whatever is showing, one depth step
	/// further than the current top.
	/// </summary>
	public void showSettingsPopup(string closedCallback, GameObject callbackTarget)
	{
		SettingsMenuPopup script = settingsPopupPrefab.GetComponent<SettingsMenuPopup>();
		script.closedCallback = closedCallback;
		script.callbackTarget = callbackTarget;
		
		GameObject go;
		go = Instantiate(settingsPopupPrefab, new Vector3(0,0,Z_ORDER-(popups.Count*2)), Quaternion.identity) as GameObject;
		popups.Add(go);

		popupActive = true;
	}
	
	
	public void showStatisticsPopup(string closedCallback, GameObject callbackTarget)
	{
		StatisticsPopup script = statisticsPopupPrefab.GetComponent<StatisticsPopup>();
		script.closedCallback = closedCallback;
		script.callbackTarget = callbackTarget;
		
		GameObject go;
		go = Instantiate(statisticsPopupPrefab, new Vector3(0,0,Z_ORDER-(popups.Count*2)), Quaternion.identity) as GameObject;
		popups.Add(go);

		popupActive = true;
	}
	

	public void showGoalsPopup(string closedCallback, GameObject callbackTarget)
	{
		GoalsPopup script = goalsPopupPrefab.GetComponent<GoalsPopup>();
		script.closedCallback = closedCallback;
		script.callbackTarget = callbackTarget;
		
		GameObject go;
		go = Instantiate(goalsPopupPrefab, new Vector3(0,0,Z_ORDER-(popups.Count*2)), Quaternion.identity) as GameObject;
		popups.Add(go);

		popupActive = true;
	}
	
	public void showCompletedGoalsPopup(string closedCallback, GameObject callbackTarget)
	{
		CompletedGoalsPopup script = completedGoalsPopupPrefab.GetComponent<CompletedGoalsPopup>();
		script.closedCallback = closedCallback;
		script.callbackTarget = callbackTarget;
		
		GameObject go;
		go = Instantiate(completedGoalsPopupPrefab, new Vector3(0,0,Z_ORDER-(popups.Count*2)), Quaternion.identity) as GameObject;
		popups.Add(go);

		popupActive = true;
	}
	
	
	/// <summary>
	/// scrollToMelons is passed through to StorePopup, which on Start moves its scroller to a fixed
	/// starting offset when it is true.
	/// </summary>
	public void showStorePopup(string closedCallback, GameObject callbackTarget, bool scrollToMelons)
	{
		StorePopup script = storePopupPrefab.GetComponent<StorePopup>();
		script.closedCallback = closedCallback;
		script.callbackTarget = callbackTarget;
		script.scrollToMelons = scrollToMelons;
		
		GameObject go;
		go = Instantiate(storePopupPrefab, new Vector3(0,0,Z_ORDER-(popups.Count*2)), Quaternion.identity) as GameObject;
		popups.Add(go);

		popupActive = true;
	}
	
	
	public void showUpgradesPopup(string closedCallback, GameObject callbackTarget)
	{
		UpgradesPopup script = upgradesPopupPrefab.GetComponent<UpgradesPopup>();
		script.closedCallback = closedCallback;
		script.callbackTarget = callbackTarget;
		
		GameObject go;
		go = Instantiate(upgradesPopupPrefab, new Vector3(0,0,Z_ORDER-(popups.Count*2)), Quaternion.identity) as GameObject;
		popups.Add(go);

		popupActive = true;
	}
	
	public void showPausePopup(int distancePassed, int cherries, int redCherries, int greenCherries, int magnets, int usedMelons, int usedFlashes, int maxDistanceNoCherries, int maxCombos, string closedCallback, GameObject callbackTarget)
	{
		clearPopups();
		
		PausePopup popup = pausePopupPrefab.GetComponent<PausePopup>();
		popup.closedCallback = closedCallback;
		popup.callbackTarget = callbackTarget;
		
		// The pause prefab carries two components: PausePopup gets the callbacks and PauseGoals
		// gets this run's counters.
		PauseGoals goals = pausePopupPrefab.GetComponent<PauseGoals>();
		goals.distancePassed = distancePassed;
		goals.cherries = cherries;
		goals.redCherries = redCherries;
		goals.greenCherries = greenCherries;
		goals.magnets = magnets;
		goals.usedMelons = usedMelons;
		goals.usedFlashes = usedFlashes;
		goals.maxDistanceNoCherries = maxDistanceNoCherries;
		goals.maxCombos = maxCombos;


		GameObject go;
		go = Instantiate(pausePopupPrefab, new Vector3(0,0,Z_ORDER-(popups.Count*2)), Quaternion.identity) as GameObject;
		popups.Add(go);
		
		popupActive = true;
	}

    public void showContinuePopup(int melonsPrice, string yesCallback, string noCallback, GameObject callbackTarget, bool clearPops)
    {
		// With clearPops false, the continue popup stacks over the current popups instead of
		// replacing them.
		if (clearPops) {
			clearPopups();
		}

		ContinuePopup popupScript = continuePopupPrefab.GetComponent<ContinuePopup>();
		popupScript.priceMelons = melonsPrice;
		popupScript.yesCallback = yesCallback;
		popupScript.noCallback = noCallback;
		popupScript.callbackTarget = callbackTarget;
		
		GameObject go;
		go = Instantiate(continuePopupPrefab, new Vector3(0,0,Z_ORDER-(popups.Count*2)), Quaternion.identity) as GameObject;
		popups.Add(go);

		popupActive = true;
	}
	
	/// <summary>
	/// Same stacking rule as showContinuePopup; the message is set on the prefab before cloning, so
	/// each clone shows the text of its own call.
	/// </summary>
	public void showYesNoPopup(string message, string yesCallback, string noCallback, GameObject callbackTarget, bool clearPops)
	{
		if (clearPops) {
			clearPopups();
		}

		YesNoPopup popupScript = yesNoPopupPrefab.GetComponent<YesNoPopup>();
		popupScript.message = message;
		popupScript.yesCallback = yesCallback;
		popupScript.noCallback = noCallback;
		popupScript.callbackTarget = callbackTarget;
		
		GameObject go;
		go = Instantiate(yesNoPopupPrefab, new Vector3(0,0,Z_ORDER-(popups.Count*2)), Quaternion.identity) as GameObject;
		popups.Add(go);

		popupActive = true;
	}
	
	/// <summary>
	/// Stacks like the settings popup and returns the created object so the caller can later pass
	/// it to removePopup.
	/// </summary>
	public GameObject showOkPopup(string message, string closedCallback, GameObject callbackTarget)
	{
		OkPopup popupScript = okPopupPrefab.GetComponent<OkPopup>();
		popupScript.message = message;
		popupScript.closedCallback = closedCallback;
		popupScript.callbackTarget = callbackTarget;
		
		GameObject go;
		go = Instantiate(okPopupPrefab, new Vector3(0,0,Z_ORDER-(popups.Count*2)), Quaternion.identity) as GameObject;
		popups.Add(go);

		popupActive = true;

		return go;
	}
	
	public void showBonusPopup(int melonsToGive, string closedCallback, GameObject callbackTarget)
	{
		BonusPopup popupScript = bonusPrefab.GetComponent<BonusPopup>();
		popupScript.closedCallback = closedCallback;
		popupScript.callbackTarget = callbackTarget;
		popupScript.melonsToGive = melonsToGive;
		
		GameObject go;
		go = Instantiate(bonusPrefab, new Vector3(0,0,Z_ORDER-(popups.Count*2)), Quaternion.identity) as GameObject;
		popups.Add(go);

		popupActive = true;
	}


	public void showFreePopup(string closedCallback, GameObject callbackTarget)
	{
		FreePopup script = freePopupPrefab.GetComponent<FreePopup>();
		script.closedCallback = closedCallback;
		script.callbackTarget = callbackTarget;
		
		GameObject go;
		go = Instantiate(freePopupPrefab, new Vector3(0,0,Z_ORDER-(popups.Count*2)), Quaternion.identity) as GameObject;
		popups.Add(go);
		
		popupActive = true;
	}
	

	public void showFriendsPopup(string closedCallback, GameObject callbackTarget)
	{
		FriendsPopup script = friendsPopupPrefab.GetComponent<FriendsPopup>();
		script.closedCallback = closedCallback;
		script.callbackTarget = callbackTarget;
		
		GameObject go;
		go = Instantiate(friendsPopupPrefab, new Vector3(0,0,Z_ORDER-(popups.Count*2)), Quaternion.identity) as GameObject;
		popups.Add(go);
		
		popupActive = true;
	}


	/// <summary>
	/// Clears the stack and hands the level controller to the end game prefab; no callback is set
	/// here.
	/// </summary>
	public void showEndGamePopup(LevelController lvlController)
	{
		clearPopups();
		
		EndGamePopup script = endGamePopupPrefab.GetComponent<EndGamePopup>();
		script.levelController = lvlController;
		
		GameObject go;
		go = Instantiate(endGamePopupPrefab, new Vector3(0,0,Z_ORDER-(popups.Count*2)), Quaternion.identity) as GameObject;
		popups.Add(go);
		
		popupActive = true;
	}
	
	
	/// <summary>
	/// Destroys and drops only the first list entry equal to go; an object not in the list is left
	/// alone.
	/// </summary>
	public void removePopup(GameObject go)
	{
		for (int i=0; i<popups.Count; i++) {
			GameObject popup = popups[i];
			if (popup == go) {
				Destroy(popup);
				popups.RemoveAt(i);
				break;
			}
		}
		
		// The active flag drops only when nothing is left, so closing the top popup over another
		// keeps it true.
		if (popups.Count == 0) {
			popupActive = false;
		}
	}
	
	/// <summary>
	/// Empties the whole stack from the bottom up; Destroy takes effect later in the frame, but the
	/// list is emptied at once, so the next popup gets the base depth.
	/// </summary>
	public void clearPopups()
	{
		popupActive = false;

		while (popups.Count > 0) {
			GameObject go = popups[0];
			Destroy(go);
			popups.RemoveAt(0);
		}
	}
}
