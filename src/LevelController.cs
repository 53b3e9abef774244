using UnityEngine;

/// <summary>
/// Runs a level of GameScene and keeps the stats of the current run, read by the HUD and the
/// popups.
/// </summary>
public class LevelController : MonoBehaviour
{
	public static LevelController instance;

	/// <summary>
	/// Shown by the popups while the next scene loads.
	/// </summary>
	public GameObject loadingScreen;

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

	void Awake() {
		if (instance) {
			print("Only one instance of the LevelController script in a scene is allowed");
			return;
		}
		instance = this;
	}

	public void pause(bool status) {
		paused = status;
	}

	/// <summary>
	/// Called by TapToPlay: the camera moves to the run, then the run starts.
	/// </summary>
	public void playBeginLevelCameraAnim() {
	}

	/// <summary>
	/// Called by GameHud's lightning button: the turbo.
	/// </summary>
	public void gotLightning() {
	}
}
