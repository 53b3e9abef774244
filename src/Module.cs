/*
 * Sets up one track segment. Start static-batches the child renderers that are not tagged
 * "ignoreBatch" and, on a starting module before the tutorial is passed, forces the tutorial
 * module as the first choice for the next module. init must run before the module is used. It
 * builds PathNodes from three lane Paths, places cherries along three FruitPaths and obstacles at
 * the children of obstaclePositionsObj, and then adds at most one power-up or, failing that, one
 * power-down. A PathTaken trigger calls setNextModulePosition, which forwards to the callback
 * registered through setCreateNextModuleCallback. OnDestroy removes what init created, and reset
 * re-arms the triggers, collision objects and bridges.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Module : MonoBehaviour {
	/// <summary>
	/// Random.Range(0,100) yields 0 to 99 and the check uses &lt;=, so a value of 60 passes on 61
	/// of every 100 rolls.
	/// </summary>
	public static int SHOULD_PLACE_POWER_UP = 60;
	/// <summary>
	/// Uses the same &lt;= check, so a value of 70 passes on 71 of every 100 rolls.
	/// </summary>
	public static int SHOULD_PLACE_POWER_DOWN = 70;
	/// <summary>
	/// A cherry run covers 5 to 10 slots inclusive, because the upper bound is passed as MAX_CHERRY
	/// + 1.
	/// </summary>
	private const int MIN_CHERRY = 5;
	private const int MAX_CHERRY = 10;
	
	private const string TUTORIAL_FIRST_MODULE = "moduleTutorial_1";
	
	// Obstacle distances
	private const int OBSTACLE_DISTANCE_0 = 300;
	private const int OBSTACLE_DISTANCE_1 = 600;
	private const int OBSTACLE_DISTANCE_2 = 900;
	
	public bool startingModule = false;
	
	public string[] possibleNextModules;
	public string[] possibleEasyNextModules;
	
	public string transitionNextModule;
	
	public string restartModule;
	
	[HideInInspector]
	public GameObject nextModulePosition;
	
	private Path[] paths;
	public GameObject[] pathObj;
	
	private FruitPath[] fruitPaths;
	public GameObject[] fruitObj;
	
	private Hashtable nextModuleCallback;
	
	private GameObject[] cherries;
	
	private PathNode[] pathNodes;
	
	public GameObject obstaclePositionsObj;
	public GameObject[] obstaclesPrefabs;
	private GameObject[] obstacles;
	
	public GameObject[] powerUpPositionObj;
	private GameObject powerUp;
	
	public GameObject[] powerDownPositionObj;
	private GameObject powerDown;
	
	private float currentDistance ;
	
	/// <summary>
	/// Taken from the previous module so that two modules in a row never both get a power-up, or
	/// both get a power-down.
	/// </summary>
	private bool previousModuleHasPowerUp ;
	private bool previousModuleHasPowerDown ;

	private float lastPowerUpDistance ;
	private float lastPowerDownDistance ;
	
	public PathTaken[] pathTaken;
	public CollisionObject[] collisionObject;
	public BridgeFall[] bridgeFall;
	
	public void Start() {
		Renderer[] rends = gameObject.GetComponentsInChildren<Renderer>();
		List<GameObject> allObjects = new List<GameObject>();
		foreach (Renderer rend in rends) {
			if (rend.gameObject.tag != "ignoreBatch") {
				allObjects.Add(rend.gameObject);
			}
		}
		
		// Combine uses this object as the batch root, and the batched children can no longer be
		// moved individually.
		StaticBatchingUtility.Combine(allObjects.ToArray(), gameObject);
		
		if (startingModule && !Configuration.tutorialPassed()) {
			// Only index 0 is replaced, so both arrays need at least one entry.
			possibleNextModules[0] = TUTORIAL_FIRST_MODULE;
			possibleEasyNextModules[0] = TUTORIAL_FIRST_MODULE;
		}
	}
	
	public void reset() {
		foreach (PathTaken pt in pathTaken) {
			pt.reset();
		}
		
		foreach (CollisionObject co in collisionObject) {
			co.reset();
		}
		
		foreach (BridgeFall bf in bridgeFall) {
			bf.reset();
		}
	}
	public void init(float curDistance, bool prevModuleHasPowerUp, bool prevModuleHasPowerDown, float lPowerUpDistance, float lPowerDownDistance) {
		powerUp = null;
		powerDown = null;
		currentDistance = curDistance;
		
		previousModuleHasPowerUp = prevModuleHasPowerUp;
		previousModuleHasPowerDown = prevModuleHasPowerDown;

		lastPowerUpDistance = lPowerUpDistance;
		lastPowerDownDistance = lPowerDownDistance; 
		
		paths = new Path[3];
		
		// The code assumes exactly three lanes, so pathObj needs at least three entries, each with
		// a Path component.
		for (int pi = 0; pi < 3; pi++) {
			Path currentPath = pathObj[pi].GetComponent<Path>();
			paths[pi] = currentPath;
			currentPath.initPath();
		}
		
		// This must follow initPath, because getWaypoint reads the points that initPath collects.
		generateNodes();
		
		// Fruit is placed only when fruitObj is non-empty, and it then needs at least three
		// entries.
		if (fruitObj.Length != 0) {
			fruitPaths = new FruitPath[3];
			
			for (int fi = 0; fi < 3; fi++) {
				FruitPath currentFruitPath = fruitObj[fi].GetComponent<FruitPath>();
				fruitPaths[fi] = currentFruitPath;
				currentFruitPath.createAllPathPoints();
			}
			
			generateFruits();
		}	
		
		if (obstaclePositionsObj != null) {
			generateObstacles();
		}

		// A power-down is tried only when no power-up was placed, so a module gets at most one of
		// the two.
		generatePowerUps();
		if (powerUp == null) {
			generatePowerDowns();
		}
	}
	
	public bool hasPowerUp() {
		return powerUp != null;
	}
	
	public bool hasPowerDown() {
		return powerDown != null;
	}
	
	public PathNode[] getPathNodes() {
		return pathNodes;
	}
	
	private void generateNodes() {
		// Creates one node per waypoint index, each holding the three lanes' waypoints at the same
		// fraction of path length.
		pathNodes = new PathNode[Path.PATH_WAYPOINTS];
		
		for (int wi = 0; wi < Path.PATH_WAYPOINTS; wi++) {
			PathNode currentNode = new PathNode();
			
			PathWaypoint[] allNodes = new PathWaypoint[3];
			for (int ni = 0; ni < 3; ni++) {
				allNodes[ni] = paths[ni].getWaypoint(wi);
			}
			
			currentNode.setNode(allNodes);
			pathNodes[wi] = currentNode;
		}
	}
	
	private void generateFruits() {
		// The slot count comes from the first FruitPath, so the other two paths are indexed with
		// the same count.
		cherries = new GameObject[fruitPaths[0].getFruitPoints().Length];
		
		int currentIdx = 0;
		
		// Each pass picks a lane, a run length and a coin flip that decides whether to fill the
		// run. For example, 20 points might become 7 cherries on lane 2, then 6 empty slots, then
		// 7 cherries on lane 0. Mathf.Min cuts the last run to the slots that remain.
		do {
			int sel = Random.Range(0,fruitPaths.Length);
			int runLength = Random.Range(MIN_CHERRY, MAX_CHERRY + 1);
			bool cluster = Random.Range(0,2) == 1;
			
			for (int mc = 0, slotsToFill = Mathf.Min(fruitPaths[0].getFruitPoints().Length - currentIdx, runLength); mc < slotsToFill; mc++) {
				// A point that is null or a dummy gets no cherry but still uses up its slot.
				if (cluster && fruitPaths[sel].getFruitPoints()[currentIdx] != null && !fruitPaths[sel].getFruitPoints()[currentIdx].isDummy) {
					bool yellowCherry = Random.Range(0,2) == 1;
					GameObject cherry ;
					// A yellow cherry needs a coin flip and a distance past the yellow threshold;
					// each "yellowCherryStart" upgrade level lowers that threshold by
					// PowerUp.UPDATE_DISTANCE_BEFORE_YELLOW.
					if (yellowCherry && currentDistance > Configuration.DISTANCE_BEFORE_YELLOW - (Configuration.upgrade("yellowCherryStart") * PowerUp.UPDATE_DISTANCE_BEFORE_YELLOW)) {
					 	 // A small random offset of up to 0.01 on x and z is added to the
					 	 // position.
					 	 cherry = Instantiate(Prefabs.instance.yellowCherryPrefab, 
							 	fruitPaths[sel].getFruitPoints()[currentIdx].getPosition() + new Vector3(Random.Range(-0.01f, 0.01f), 0, Random.Range(-0.01f, 0.01f)),
							 	fruitPaths[sel].getFruitPoints()[currentIdx].getRotation())
							 as GameObject;
					} else {
						cherry = Instantiate(Prefabs.instance.redCherryPrefab, 
							 	fruitPaths[sel].getFruitPoints()[currentIdx].getPosition() + new Vector3(Random.Range(-0.01f, 0.01f), 0, Random.Range(-0.01f, 0.01f)),
							 	fruitPaths[sel].getFruitPoints()[currentIdx].getRotation())
							 as GameObject;
					}
							 
					// The array is indexed by slot, so slots with no cherry stay null.
					cherries[currentIdx] = cherry;
				}
				
				currentIdx++;
			}		
		} while (currentIdx < fruitPaths[0].getFruitPoints().Length);
	}
	
	private void generateObstacles() {
		obstacles = new GameObject[obstaclePositionsObj.transform.childCount];
		
		int minObstacle = 0;
		int maxObstacle = 0;
		
		if (currentDistance < OBSTACLE_DISTANCE_0) {
			minObstacle = 0;
			maxObstacle = 0;
		} else if (currentDistance >= OBSTACLE_DISTANCE_0 && currentDistance < OBSTACLE_DISTANCE_1) {
			minObstacle = 0;
			maxObstacle = 1;
		} else if (currentDistance >= OBSTACLE_DISTANCE_1 && currentDistance < OBSTACLE_DISTANCE_2) {
			minObstacle = 0;
			maxObstacle = 2;
		} else {
			minObstacle = 1;
			maxObstacle = 2;
		}

		// The int overload of Random.Range excludes its upper bound, so the +1 makes maxObstacle
		// reachable; the result is then capped at the number of positions.
		int numberOfObstacle = Random.Range(minObstacle, maxObstacle + 1);
		
		numberOfObstacle = Mathf.Min(numberOfObstacle, obstaclePositionsObj.transform.childCount);
		
		int currentObstacleIdx = 0;
		
		// Positions are filled in child order, so only the first numberOfObstacle positions get an
		// obstacle and the rest of the array stays null.
		foreach (Transform oi in obstaclePositionsObj.transform) {
			if (numberOfObstacle > 0 && obstaclesPrefabs.Length > 0) {
				int sel = Random.Range(0, obstaclesPrefabs.Length);
				GameObject obstacle = Instantiate(obstaclesPrefabs[sel], oi.position, oi.rotation) as GameObject;
				
				CollisionObject[] colls = obstacle.GetComponentsInChildren<CollisionObject>() ;
				foreach (CollisionObject cod in colls) {
					// Every CollisionObject in the spawned obstacle is marked shieldable.
					cod.shieldable = true ;
				}
				
				obstacles[currentObstacleIdx] = obstacle;
				numberOfObstacle--;
				currentObstacleIdx++;
			}
		}
	}
	
	private void generatePowerUps() {
		// Requires the first-power-up distance to be passed, enough distance since the last
		// power-up, no power-up in the previous module, and at least one position.
		if (currentDistance > Configuration.DISTANCE_BEFORE_FIRST_POWERUP && (currentDistance - lastPowerUpDistance >= Configuration.DISTANCE_BEFORE_NEXT_POWERUP) && !(previousModuleHasPowerUp) && powerUpPositionObj.Length > 0) {
			int nth = Random.Range(0, 100);
			if (nth <= SHOULD_PLACE_POWER_UP) {
				int sel = Random.Range(0,powerUpPositionObj.Length);
				
					// Picks one of five types with equal chance, placed at a random position.
					string[] powerUpsArray = new string[]{"melon"
					    , "magnet"
					    , "greenCherry"
					    , "flash"
					    , "shield" };
					int powerUpSel = Random.Range(0, powerUpsArray.Length);
					string powerUpStringId = powerUpsArray[powerUpSel] ;
					switch(powerUpStringId) {
						case "greenCherry":
							powerUp = Instantiate(Prefabs.instance.greenCherryPrefab, 
							 				powerUpPositionObj[sel].transform.position,
							 				powerUpPositionObj[sel].transform.rotation) 
							 as GameObject;
							break;
						case "flash":
							powerUp = Instantiate(Prefabs.instance.flashPrefab, 
							 				powerUpPositionObj[sel].transform.position,
							 				powerUpPositionObj[sel].transform.rotation) 
							 as GameObject;
							break;
						case "magnet":
							powerUp = Instantiate(Prefabs.instance.magnetPrefab, 
							 				powerUpPositionObj[sel].transform.position,
							 				powerUpPositionObj[sel].transform.rotation) 
							 as GameObject;
							break;
						case "melon":
							powerUp = Instantiate(Prefabs.instance.melonPrefab, 
							 				powerUpPositionObj[sel].transform.position,
							 				powerUpPositionObj[sel].transform.rotation) 
							 as GameObject;
							break;
						case "shield":
							powerUp = Instantiate(Prefabs.instance.shieldPrefab, 
							 				powerUpPositionObj[sel].transform.position,
							 				powerUpPositionObj[sel].transform.rotation) 
							 as GameObject;
							break;
					}
				
				
			}
		}
	}
	
	private void generatePowerDowns() {
		// Uses the same four conditions as power-ups, checked against the power-down settings.
		if (currentDistance > Configuration.DISTANCE_BEFORE_FIRST_POWERDOWN && (currentDistance - lastPowerDownDistance >= Configuration.DISTANCE_BEFORE_NEXT_POWERDOWN) && !(previousModuleHasPowerDown) && powerDownPositionObj.Length > 0) {
			int nth = Random.Range(0, 100);
			if (nth <= SHOULD_PLACE_POWER_DOWN) {
				int sel = Random.Range(0,powerDownPositionObj.Length);
				string[] powerDownsArray = new string[]{"mist", "drunken" };
					int powerDownSel = Random.Range(0, powerDownsArray.Length);
					string powerDownStringId = powerDownsArray[powerDownSel] ;
					switch(powerDownStringId) {
						case "mist":
							powerDown = Instantiate(Prefabs.instance.mistPrefab, 
							 				powerDownPositionObj[sel].transform.position,
							 				powerDownPositionObj[sel].transform.rotation) 
							 as GameObject;
							break;
						case "drunken":
							powerDown = Instantiate(Prefabs.instance.drunkenPrefab, 
							 				powerDownPositionObj[sel].transform.position,
							 				powerDownPositionObj[sel].transform.rotation) 
							 as GameObject;
							break;
					}
			}
		}
	}
	
	public void setCreateNextModuleCallback(string function, GameObject go) {
		nextModuleCallback = new Hashtable() ;
		nextModuleCallback["function"] = function ;
		nextModuleCallback["target"] = go ;
		
	}
	
	/// <summary>
	/// setCreateNextModuleCallback must be called first; otherwise nextModuleCallback is null and
	/// indexing it throws.
	/// </summary>
	public void setNextModulePosition(GameObject nmp) {
		nextModulePosition = nmp ;
		GameObject target = nextModuleCallback["target"] as GameObject ;
		target.SendMessage(nextModuleCallback["function"] as string) ;
	}
	
	
	
	/// <summary>
	/// The spawned objects are created without a parent, so they are destroyed here, or they would
	/// remain after the module is gone.
	/// </summary>
	public void OnDestroy() {
		if (cherries != null) {
			for (int ci = 0; ci < cherries.Length; ci++) {
				Destroy(cherries[ci]);
			}
			cherries = null;
		}
		
		if (obstacles != null) {
			for (int oi = 0; oi < obstacles.Length; oi++) {
				if (obstacles[oi] != null) {
					Destroy(obstacles[oi]);
				}				
			}
			obstacles = null;
		}
		
		if (powerUp != null) {
			Destroy(powerUp);
		}
		if (powerDown != null) {
			Destroy(powerDown);
		}
		
	}
}
