using UnityEngine;

/// <summary>
/// The player's level (passed goals count toward it) and the run score.
/// </summary>
public class LevelUtils {
	
	public static int getRealLevel() {
		return 1;
	}
	
	/// <summary>
	/// How far (0..1) the player is toward the next level.
	/// </summary>
	public static float getPartLevel() {
		return 0f;
	}
	
	/// <summary>
	/// Counts one passed goal toward the next level.
	/// </summary>
	public static void passedLevel() {
	}
	
	public static int multiplier() {
		return 1;
	}
	
	public static int score(int distance, int cherries) {
		return score(distance, cherries, multiplier());
	}
	
	public static int score(int distance, int cherries, int multiplier) {
		return 0;
	}
}
