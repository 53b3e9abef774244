using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// All goals in file order, the data of each, and the goals shown in the goal slots.
/// </summary>
public class GoalsData {
	
	private const int GOAL_SLOTS = 3;
	
	public static string[] GOALS_IDS = new string[0];
	/// <summary>
	/// id -> Hashtable with "run", "action", "type" and "target".
	/// </summary>
	public static Hashtable GOALS_DATA = new Hashtable();
	/// <summary>
	/// One id per goal slot; null where no goal is left.
	/// </summary>
	public static string[] CURRENT_GOAL_IDS = new string[GOAL_SLOTS];
	
	/// <summary>
	/// Fills the slots with the first goals not yet passed, in file order.
	/// </summary>
	public static void setupCurrentGoals() {
		CURRENT_GOAL_IDS = new string[GOAL_SLOTS];
		int slot = 0;
		for (int i = 0; i < GOALS_IDS.Length && slot < GOAL_SLOTS; i++) {
			if (!Configuration.passedGoal(GOALS_IDS[i])) {
				CURRENT_GOAL_IDS[slot] = GOALS_IDS[i];
				slot++;
			}
		}
	}
	
	/// <summary>
	/// Reports a passed goal to analytics.
	/// </summary>
	public static void sendEvent(string id) {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters[FlurryEvents.GOAL_PASSED] = id;
		FlurryAndroid.logEvent(FlurryEvents.GOAL_PASSED, parameters, false);
	}
}
