using UnityEngine;
using System.Collections;

/// <summary>
/// Google Play Game Services leaderboard ids, by the game's own leaderboard name.
/// </summary>
public class LeaderboardIds {
	
	public static Hashtable GOOGLE_PLAY_GAME_SERVICES_IDS = new Hashtable() {
		{"score", "YOUR_SCORE_LEADERBOARD_ID"},
		{"metersOneRun", "YOUR_METERS_ONE_RUN_LEADERBOARD_ID"},
		{"cherriesOneRun", "YOUR_CHERRIES_ONE_RUN_LEADERBOARD_ID"}
	};
}
