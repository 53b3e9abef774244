using UnityEngine;

/// <summary>
/// The player's level (passed goals count toward it) and the run score.
/// </summary>
public class LevelUtils {
	
	/// <summary>
	/// Experience needed for one level. Each passed goal gives Configuration.XP_PER_LEVEL of it, so
	/// with 20 a level takes five goals.
	/// </summary>
	private const int XP_FOR_NEXT_LEVEL = 100;
	
	/// <summary>
	/// Level 1 with no experience; one more for every XP_FOR_NEXT_LEVEL.
	/// </summary>
	public static int getRealLevel() {
		return 1 + xp() / XP_FOR_NEXT_LEVEL;
	}
	
	/// <summary>
	/// How far (0..1) the player is toward the next level.
	/// </summary>
	public static float getPartLevel() {
		return (float)(xp() % XP_FOR_NEXT_LEVEL) / XP_FOR_NEXT_LEVEL;
	}
	
	/// <summary>
	/// Counts one passed goal toward the next level.
	/// </summary>
	public static void passedLevel() {
		PlayerPrefs.SetInt("xp", xp() + Configuration.XP_PER_LEVEL);
	}
	
	/// <summary>
	/// The score multiplier grows with the level: x1 at level 1, x2 at level 2.
	/// </summary>
	public static int multiplier() {
		return getRealLevel();
	}
	
	public static int score(int distance, int cherries) {
		return score(distance, cherries, multiplier());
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
