using UnityEngine;
using System.Collections;

/// <summary>
/// Runs a level of GameScene and keeps the stats of the current run, read by the HUD and the
/// popups. The bug runs along the path nodes of the track sections, which come one after another
/// from the ModulePool.
/// </summary>
public class LevelController : MonoBehaviour
{
	public static LevelController instance;

	private const string TUTORIAL_MODULE = "moduleTutorial_1";
	
	/// <summary>
	/// Melons a save costs before the saveMeCost upgrade lowers it.
	/// </summary>
	private const int SAVE_ME_PRICE = 6;
	
	/// <summary>
	/// Speed gained per metre run, until MAX_SPEED.
	/// </summary>
	private const float SPEED_INCREASE = 0.001f;
	
	private const float LANE_CHANGE_TIME = 0.15f;
	private const float JUMP_TIME = 0.7f;
	private const float JUMP_HEIGHT = 1f;
	private const float FALL_DISTANCE = 3f;
	
	/// <summary>
	/// Cherries picked within this many metres of the one before are in a row; every
	/// CHERRIES_PER_COMBO of them in a row make one more combo.
	/// </summary>
	private const float CHERRY_IN_A_ROW_DISTANCE = 2f;
	private const int CHERRIES_PER_COMBO = 5;
	
	/// <summary>
	/// While the magnet lasts, cherries this near are drawn to the bug at this speed.
	/// </summary>
	private const float MAGNET_DISTANCE = 5f;
	private const float MAGNET_SPEED = 8f;
	
	private const float CAMERA_ANIM_TIME = 1.5f;
	private static Vector3 CAMERA_OFFSET = new Vector3(0, 1.5f, -3.5f);
	private static Vector3 CAMERA_ROTATION = new Vector3(15, 0, 0);

	/// <summary>
	/// Shown by the popups while the next scene loads.
	/// </summary>
	public GameObject loadingScreen;
	
	public GameHud gameHud;
	public Character character;
	public Camera mainCamera;
	public ComboAnimation comboAnimation;

	public bool paused = false;

	// Stats of the current run
	public float distancePassed = 0f;
	public int cherries = 0;
	public int redCherries = 0;
	public int greenCherries = 0;
	public int magnets = 0;
	public int melons = 0;
	public int usedMelons = 0;
	public int usedFlashes = 0;
	public float maxDistanceNoCherries = 0f;
	public int maxCombos = 0;
	public int multiplier = 1;
	public int saveMeUsed = 0;
	
	private bool running = false;
	private bool dead = false;
	private DeathType deathType;
	private int savePrice;
	private float speed;
	
	// Where the bug is: a segment of the current section's nodes and how far along it
	private Module currentModule;
	private Module nextModule;
	private PathNode[] nodes;
	private int nodeIdx;
	private float nodeProgress;
	
	private float lane = 1;
	private int targetLane = 1;
	private bool jumping = false;
	private float jumpTime;
	
	private float lastCherryDistance;
	private int cherriesInARow;
	private int combo;
	
	private bool turbo = false;
	
	// What the next section is told about the ones before it
	private bool previousModuleHasPowerUp;
	private bool previousModuleHasPowerDown;
	private float lastPowerUpDistance;
	private float lastPowerDownDistance;
	private float lastTypeChangeDistance;

	void Awake() {
		if (instance) {
			print("Only one instance of the LevelController script in a scene is allowed");
			return;
		}
		instance = this;
	}
	
	/// <summary>
	/// The run starts on the pooled section flagged startingModule, placed where this object
	/// stands, with the bug at the start of its middle lane.
	/// </summary>
	void Start() {
		SwipeDetect.swipeEvent += swipeDetected;
		multiplier = LevelUtils.multiplier();
		
		foreach (Module module in FindObjectsOfType(typeof(Module))) {
			if (module.startingModule) {
				GameObject go = ModulePool.getFromPool(ModulePool.indexInPool(module.name));
				go.transform.position = transform.position;
				currentModule = placeModule(go);
				break;
			}
		}
		nodes = currentModule.getPathNodes();
		placeCharacter();
	}
	
	void OnDestroy() {
		SwipeDetect.swipeEvent -= swipeDetected;
	}

	/// <summary>
	/// Stops the run and the timers, or lets them go on. While paused the game time stands still.
	/// </summary>
	public void pause(bool status) {
		paused = status;
		Time.timeScale = status ? 0f : 1f;
		pauseTimers(status);
	}
	
	private void pauseTimers(bool status) {
		MagnetContoller.pauseMagnet(status);
		LightningController.pauseLightning(status);
		MistController.pauseMist(status);
		ShieldController.pauseShield(status);
		DrunkController.pauseDrunk(status);
	}

	/// <summary>
	/// Called by TapToPlay: the camera moves to the run, then the run starts.
	/// </summary>
	public void playBeginLevelCameraAnim() {
		iTween.MoveTo(mainCamera.gameObject, new Hashtable() {
			{"position", character.transform.position + CAMERA_OFFSET},
			{"time", CAMERA_ANIM_TIME},
			{"easetype", "easeInOutSine"},
			{"oncomplete", "onBeginLevelCameraAnimComplete"},
			{"oncompletetarget", gameObject}
		});
		iTween.RotateTo(mainCamera.gameObject, new Hashtable() {
			{"rotation", CAMERA_ROTATION},
			{"time", CAMERA_ANIM_TIME},
			{"easetype", "easeInOutSine"}
		});
	}
	
	/// <summary>
	/// Slower until the tutorial is passed.
	/// </summary>
	private void onBeginLevelCameraAnimComplete() {
		speed = Configuration.tutorialPassed() ? Configuration.MIN_START_SPEED : Configuration.MIN_START_SPEED_TUTORIAL;
		running = true;
		gameHud.gameStarted();
	}
	
	void Update() {
		if (!running || paused) {
			return;
		}
		
		// The lightning runs faster for as long as it lasts.
		float move = (speed + (LightningController.instance.hasLightning ? LightningController.SPEED_CHANGE : 0)) * Time.deltaTime;
		speed = Mathf.Min(speed + move * SPEED_INCREASE, Configuration.MAX_SPEED);
		distancePassed += move;
		advance(move);
		
		lane = Mathf.MoveTowards(lane, targetLane, Time.deltaTime / LANE_CHANGE_TIME);
		if (jumping) {
			jumpTime += Time.deltaTime;
			jumping = jumpTime < JUMP_TIME;
		}
		placeCharacter();
		
		gameHud.updateDistance(distancePassed);
		maxDistanceNoCherries = Mathf.Max(maxDistanceNoCherries, distancePassed - lastCherryDistance);
		
		if (MagnetContoller.instance.hasMagnet) {
			foreach (Cherry cherry in FindObjectsOfType(typeof(Cherry))) {
				if (Vector3.Distance(cherry.transform.position, character.transform.position) < MAGNET_DISTANCE) {
					cherry.transform.position = Vector3.MoveTowards(cherry.transform.position, character.transform.position, MAGNET_SPEED * Time.deltaTime);
				}
			}
		}
		
		// A gap in the lane: the bug falls in unless it is jumping, the way it was moving.
		if (!jumping && nodes[nodeIdx].getNode()[Mathf.RoundToInt(lane)].isDummy) {
			if (lane > targetLane) {
				die(DeathType.FallLeft);
			} else if (lane < targetLane) {
				die(DeathType.FallRight);
			} else {
				die(DeathType.FallForward);
			}
		}
	}
	
	/// <summary>
	/// The camera follows the bug along the track, not up and down its jumps.
	/// </summary>
	void LateUpdate() {
		if (running && !dead) {
			mainCamera.transform.position = groundPosition() + CAMERA_OFFSET;
		}
	}
	
	/// <summary>
	/// Moves the bug along its lane's nodes; past the last node of a section it goes on to the next
	/// one, and stops at the end when there is none yet.
	/// </summary>
	private void advance(float move) {
		while (move > 0) {
			PathNode next = nextNode();
			if (next == null) {
				return;
			}
			float length = Vector3.Distance(lanePosition(nodes[nodeIdx]), lanePosition(next));
			float left = length * (1 - nodeProgress);
			if (move < left) {
				nodeProgress += move / length;
				return;
			}
			move -= left;
			nodeProgress = 0;
			nodeIdx++;
			if (nodeIdx == nodes.Length) {
				enterNextModule();
			}
		}
	}
	
	private PathNode nextNode() {
		if (nodeIdx + 1 < nodes.Length) {
			return nodes[nodeIdx + 1];
		}
		return nextModule == null ? null : nextModule.getPathNodes()[0];
	}
	
	/// <summary>
	/// The section left behind goes back to the pool. Running through the tutorial section passes
	/// the tutorial.
	/// </summary>
	private void enterNextModule() {
		Module left = currentModule;
		currentModule = nextModule;
		nextModule = null;
		nodes = currentModule.getPathNodes();
		nodeIdx = 0;
		
		if (left.name == TUTORIAL_MODULE) {
			Configuration.tutorialPassed(true);
		}
		StartCoroutine(ModulePool.returnToPool(left.gameObject));
	}
	
	private Vector3 groundPosition() {
		PathNode next = nextNode();
		Vector3 from = lanePosition(nodes[nodeIdx]);
		return next == null ? from : Vector3.Lerp(from, lanePosition(next), nodeProgress);
	}
	
	/// <summary>
	/// Between two lanes while the bug changes lane.
	/// </summary>
	private Vector3 lanePosition(PathNode node) {
		int low = Mathf.Min(Mathf.FloorToInt(lane), 1);
		return Vector3.Lerp(node.getNode()[low].position, node.getNode()[low + 1].position, lane - low);
	}
	
	private void placeCharacter() {
		float height = 0;
		if (jumping) {
			float t = jumpTime / JUMP_TIME;
			height = 4 * JUMP_HEIGHT * t * (1 - t);
		}
		character.transform.position = groundPosition() + Vector3.up * height;
	}
	
	/// <summary>
	/// Sent by a section when the bug passes its PathTaken trigger: the next section is placed at
	/// its end.
	/// </summary>
	private void createNextModule() {
		GameObject go = ModulePool.getFromPool(ModulePool.indexInPool(chooseNextModule(currentModule)));
		go.transform.position = currentModule.nextModulePosition.transform.position;
		go.transform.rotation = currentModule.nextModulePosition.transform.rotation;
		nextModule = placeModule(go);
	}
	
	private Module placeModule(GameObject go) {
		Module module = go.GetComponent<Module>();
		module.reset();
		module.init(distancePassed, previousModuleHasPowerUp, previousModuleHasPowerDown, lastPowerUpDistance, lastPowerDownDistance);
		module.setCreateNextModuleCallback("createNextModule", gameObject);
		
		previousModuleHasPowerUp = module.hasPowerUp();
		previousModuleHasPowerDown = module.hasPowerDown();
		if (module.hasPowerUp()) {
			lastPowerUpDistance = distancePassed;
		}
		if (module.hasPowerDown()) {
			lastPowerDownDistance = distancePassed;
		}
		return module;
	}
	
	/// <summary>
	/// Every MODULE_TYPE_CHANGE_DISTANCE metres the section's transition leads to another type of
	/// sections. Otherwise one of its easy sections below EASY_MODE metres and of its normal ones
	/// beyond: the first until the tutorial is passed, else one at random that is in the pool.
	/// </summary>
	private string chooseNextModule(Module module) {
		if (distancePassed - lastTypeChangeDistance >= Configuration.MODULE_TYPE_CHANGE_DISTANCE && !string.IsNullOrEmpty(module.transitionNextModule)) {
			lastTypeChangeDistance = distancePassed;
			return module.transitionNextModule;
		}
		
		string[] choices = distancePassed < Configuration.EASY_MODE ? module.possibleEasyNextModules : module.possibleNextModules;
		if (!Configuration.tutorialPassed()) {
			return choices[0];
		}
		
		// A section still in use is not in the pool; the next one in the list is taken instead.
		int sel = Random.Range(0, choices.Length);
		for (int i = 0; i < choices.Length; i++) {
			string id = choices[(sel + i) % choices.Length];
			if (ModulePool.indexInPool(id) != -1) {
				return id;
			}
		}
		return choices[sel];
	}
	
	private void swipeDetected(SwipeDetect.SwipeDirection dir) {
		if (!running || paused) {
			return;
		}
		
		// Drunk, left and right are swapped.
		if (DrunkController.instance.isDrunk) {
			if (dir == SwipeDetect.SwipeDirection.Left) {
				dir = SwipeDetect.SwipeDirection.Right;
			} else if (dir == SwipeDetect.SwipeDirection.Right) {
				dir = SwipeDetect.SwipeDirection.Left;
			}
		}
		
		switch (dir) {
			case SwipeDetect.SwipeDirection.Left:
				if (targetLane > 0) {
					targetLane--;
					SoundManager.playMovementLeftRight();
				}
				break;
			case SwipeDetect.SwipeDirection.Right:
				if (targetLane < 2) {
					targetLane++;
					SoundManager.playMovementLeftRight();
				}
				break;
			case SwipeDetect.SwipeDirection.Up:
				if (!jumping) {
					jumping = true;
					jumpTime = 0;
				}
				break;
		}
	}
	
	/// <summary>
	/// Yellow and green cherries give more with their upgrades. Cherries in a row raise the pitch
	/// and make combos.
	/// </summary>
	public void gotCherry(CherryType type) {
		switch (type) {
			case CherryType.RED:
				cherries++;
				redCherries++;
				break;
			case CherryType.YELLOW:
				cherries += 1 + Configuration.upgrade("yellowCherryAmount") * PowerUp.UPDATE_YELLOW_CHERRY_AMOUNT;
				break;
			case CherryType.GREEN:
				cherries += PowerUp.BASE_GREEN_CHERRY_AMOUNT + Configuration.upgrade("greenCherryAmount") * PowerUp.BASE_GREEN_CHERRY_AMOUNT;
				greenCherries++;
				break;
		}
		
		if (distancePassed - lastCherryDistance > CHERRY_IN_A_ROW_DISTANCE) {
			cherriesInARow = 0;
			combo = 0;
		}
		lastCherryDistance = distancePassed;
		cherriesInARow++;
		CherrySoundManager.playCherry(cherriesInARow);
		if (cherriesInARow == CHERRIES_PER_COMBO) {
			cherriesInARow = 0;
			combo++;
			maxCombos = Mathf.Max(maxCombos, combo);
			comboAnimation.SpawnComboAtRandomPosition(combo);
		}
		
		gameHud.updateCherries(cherries);
	}
	
	/// <summary>
	/// The ids Module places. A melon is also one more stored melon.
	/// </summary>
	public void gotPowerUp(string id) {
		switch (id) {
			case "melon":
				melons++;
				Configuration.melons(Configuration.melons() + 1);
				break;
			case "magnet":
				magnets++;
				if (!MagnetContoller.instance.hasMagnet) {
					MagnetContoller.gotMagnet("onMagnetComplete", "onMagnetAlmostComplete", gameObject);
					gameHud.enableMagnet(true);
				}
				break;
			case "flash":
				if (!LightningController.instance.hasLightning) {
					startLightning();
				}
				break;
			case "shield":
				ShieldController.gotShield();
				break;
			case "mist":
				MistController.gotMist("onMistComplete", gameObject);
				break;
			case "drunken":
				DrunkController.gotDrunk();
				break;
		}
	}
	
	private void onMagnetAlmostComplete() {
		gameHud.magnetStartBlink();
	}
	
	private void onMagnetComplete() {
		gameHud.enableMagnet(false);
	}
	
	/// <summary>
	/// MistController eases the fog back by itself.
	/// </summary>
	private void onMistComplete() {
	}

	/// <summary>
	/// Called by GameHud's lightning button: the turbo, one stored lightning. The button fills
	/// again once it ends.
	/// </summary>
	public void gotLightning() {
		Configuration.lightnings(Configuration.lightnings() - 1);
		usedFlashes++;
		turbo = true;
		startLightning();
	}
	
	private void startLightning() {
		LightningController.gotLightning("onLightningComplete", "onLightningAlmostComplete", gameObject);
		mainCamera.fieldOfView += LightningController.CAMERA_FOV_CHANGE;
		gameHud.enableLightning(true);
	}
	
	private void onLightningAlmostComplete() {
		gameHud.lightningStartBlink();
	}
	
	private void onLightningComplete() {
		mainCamera.fieldOfView -= LightningController.CAMERA_FOV_CHANGE;
		gameHud.enableLightning(false);
		if (turbo) {
			turbo = false;
			gameHud.fillTurbo();
		}
	}
	
	/// <summary>
	/// Sent by an obstacle the bug meets. With the shield up a shieldable one is passed through.
	/// </summary>
	public void hitObstacle(CollisionObject obstacle) {
		if (obstacle.shieldable && ShieldController.instance.hasShield) {
			return;
		}
		die(DeathType.Collide);
	}
	
	/// <summary>
	/// The run and the timers stop, and the continue popup offers a save, cheaper with each
	/// saveMeCost level. The pause button does nothing meanwhile.
	/// </summary>
	private void die(DeathType type) {
		if (!running || dead) {
			return;
		}
		dead = true;
		deathType = type;
		paused = true;
		pauseTimers(true);
		
		if (type != DeathType.Collide) {
			iTween.MoveBy(character.gameObject, new Hashtable() {
				{"y", -FALL_DISTANCE},
				{"time", 0.5f},
				{"easetype", "easeInQuint"}
			});
		}
		
		savePrice = SAVE_ME_PRICE - Configuration.upgrade("saveMeCost") * PowerUp.UPDATE_SAVE_ME_COST;
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		PopupManager.instance.showContinuePopup(savePrice, "onSaveMe", "onNoSave", gameObject, true);
	}
	
	/// <summary>
	/// The continue popup took the melons; the run goes on after a countdown.
	/// </summary>
	private void onSaveMe() {
		saveMeUsed++;
		usedMelons += savePrice;
		gameHud.startCountDown("onSaveCountDownFinished", gameObject);
	}
	
	/// <summary>
	/// After a fall the bug goes on from the end of the gap.
	/// </summary>
	private void onSaveCountDownFinished() {
		if (deathType != DeathType.Collide) {
			iTween.Stop(character.gameObject);
			lane = targetLane = Mathf.RoundToInt(lane);
			while (nodeIdx < nodes.Length - 1 && nodes[nodeIdx].getNode()[targetLane].isDummy) {
				nodeIdx++;
			}
			placeCharacter();
		}
		dead = false;
		paused = false;
		pauseTimers(false);
	}
	
	private void onNoSave() {
		endGame();
	}
	
	/// <summary>
	/// The timers stop and the goals are checked by the PauseGoals rules, which run in its Start.
	/// </summary>
	private void endGame() {
		running = false;
		MagnetContoller.stopMagnet();
		LightningController.stopLightning();
		MistController.stopMist();
		ShieldController.stopShield();
		DrunkController.stopDrunk();
		
		PauseGoals goals = gameObject.AddComponent<PauseGoals>();
		goals.distancePassed = (int)distancePassed;
		goals.cherries = cherries;
		goals.redCherries = redCherries;
		goals.greenCherries = greenCherries;
		goals.magnets = magnets;
		goals.usedMelons = usedMelons;
		goals.usedFlashes = usedFlashes;
		goals.maxDistanceNoCherries = (int)maxDistanceNoCherries;
		goals.maxCombos = maxCombos;
		goals.currentGoalsScr = new Goal[0];
		StartCoroutine(showEndGame(goals));
	}
	
	/// <summary>
	/// Once the goals are checked, the run is added to the multi-run totals and the stored stats,
	/// the end-game popup shows it, and an interstitial may follow. The score is the one the popup
	/// shows: metres plus cherries, with no multiplier.
	/// </summary>
	private IEnumerator showEndGame(PauseGoals goals) {
		yield return null;
		goals.saveGoals();
		Destroy(goals);
		
		int distance = (int)distancePassed;
		int score = LevelUtils.score(distance, cherries);
		Configuration.cherries(Configuration.cherries() + cherries);
		Configuration.totalGames(Configuration.totalGames() + 1);
		Configuration.totalDistance(Configuration.totalDistance() + distance);
		Configuration.totalCherries(Configuration.totalCherries() + cherries);
		if (score > Configuration.highestScore()) {
			Configuration.highestScore(score);
		}
		if (distance > Configuration.longestRun()) {
			Configuration.longestRun(distance);
		}
		if (cherries > Configuration.mostCherries()) {
			Configuration.mostCherries(cherries);
		}
		
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		PopupManager.instance.showEndGamePopup(this);
		AdsManager.instance.showAd();
	}
}
