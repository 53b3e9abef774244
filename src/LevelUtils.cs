using UnityEngine;

/// <summary>
/// The player's level (passed goals count toward it) and the run score.
/// </summary>
public class LevelUtils {
	
	/// <summary>
	/// Level 1 with no goal passed; one more for every Configuration.XP_PER_LEVEL passed goals.
	/// </summary>
	public static int getRealLevel() {
		return 1 + xp() / Configuration.XP_PER_LEVEL;
	}
	
	/// <summary>
	/// How far (0..1) the player is toward the next level.
	/// </summary>
	public static float getPartLevel() {
		return (float)(xp() % Configuration.XP_PER_LEVEL) / Configuration.XP_PER_LEVEL;
	}
	
	/// <summary>
	/// Counts one passed goal toward the next level.
	/// </summary>
	public static void passedLevel() {
		PlayerPrefs.SetInt("xp", xp() + 1);
	}
	
	/// <summary>
	/// The score multiplier grows with the level: x1 at level 1, x2 at level 2.
	/// </summary>
	public static int multiplier() {
		return getRealLevel();
	}
	
	public static int score(int distance, int cherries) {
		return distance + cherries;
	}
	
	/// <summary>
	/// A metre and a cherry are worth one point each, times the multiplier.
	/// </summary>
	public static int score(int distance, int cherries, int multiplier) {
		return (distance + cherries) * multiplier;
	}
	
	private static int xp() {
		return PlayerPrefs.GetInt("xp", 0);
	}
}
