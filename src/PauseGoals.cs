/*
 * Holds the statistics of the current run and judges the current goals against them. Start first
 * runs processGoals, which marks reached goals as passed in Configuration, then setupGoals, which
 * hands the same numbers to the Goal widgets, so the widgets see the updated passed flags. The
 * public counters must be assigned before Start runs or they stay zero. saveGoals, called
 * separately, adds this run's numbers to the stored totals of multi-run goals that are still
 * unpassed.
 */
using System;
using System.Collections;
using UnityEngine;


public class PauseGoals : MonoBehaviour
{
	
	[HideInInspector]
	public int distancePassed;
	[HideInInspector]
	public int cherries;
	[HideInInspector]
	public int redCherries;
	[HideInInspector]
	public int greenCherries;
	[HideInInspector]
	public int magnets;
	[HideInInspector]
	public int usedMelons;
	[HideInInspector]
	public int usedFlashes;
	[HideInInspector]
	public int maxDistanceNoCherries;
	[HideInInspector]
	public int maxCombos;
	/// <summary>
	/// One widget per goal slot, matched by index to GoalsData.CURRENT_GOAL_IDS.
	/// </summary>
	public Goal[] currentGoalsScr;
	

	// Use this for initialization
	void Start ()
	{
		processGoals();
		setupGoals();
	}
	
	private void setupGoals() {
		// This array must not be longer than CURRENT_GOAL_IDS or the id lookup throws; a null id
		// slot disables its widget.
		for (int i = 0; i < currentGoalsScr.Length; i++) {
			Goal goal 	= currentGoalsScr[i];
			
			if (GoalsData.CURRENT_GOAL_IDS[i] != null) {
				goal.id		= GoalsData.CURRENT_GOAL_IDS[i];
				goal.updateData(false, distancePassed, this.cherries, redCherries, greenCherries, magnets, usedMelons, usedFlashes, maxDistanceNoCherries, maxCombos);
			} else {
				goal.enable(false);
			}
		}
	}
	
	private void processGoals() {
		// Computed once and used by both the single-run and the multi-run score goals.
		int score 		= LevelUtils.score(distancePassed, cherries);
		
		for (int i = 0; i < GoalsData.CURRENT_GOAL_IDS.Length; i++) {
			// Empty slots and goals already passed are skipped, so each goal is marked and
			// reported to passedLevel at most once.
			if (GoalsData.CURRENT_GOAL_IDS[i] != null && !Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i])) {
				
				Hashtable goalData 	= GoalsData.GOALS_DATA[GoalsData.CURRENT_GOAL_IDS[i]] as Hashtable;

				// Single-run goals compare only this run's numbers with "target"; an action or
				// type not listed here leaves the goal untouched, and "target" must hold a boxed
				// int or the cast throws.
				if ((string) goalData["run"] == "single") {
					
					// CHECK IF GOAL HAS BEEN REACHED
					// Single run
					switch ((string) goalData["action"]) {
						case "run":

							switch ((string) goalData["type"]) {
								case "meters":
									if (distancePassed >= (int) goalData["target"]) {
										Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i], true);
										LevelUtils.passedLevel();
									}
									break;
								case "meters_no_cherries":
									if (maxDistanceNoCherries >= (int) goalData["target"]) {
										Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i], true);
										LevelUtils.passedLevel();
									}
									break;
							}

							break;
						case "collect":

							switch ((string) goalData["type"]) {
								case "red_cherries":
									if (redCherries >= (int) goalData["target"]) {
										Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i], true);
										LevelUtils.passedLevel();
									}
									break;
								case "green_cherries":
									if (greenCherries >= (int) goalData["target"]) {
										Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i], true);
										LevelUtils.passedLevel();
									}
									break;
								case "magnets":
									if (magnets >= (int) goalData["target"]) {
										Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i], true);
										LevelUtils.passedLevel();
									}
									break;
							}
							break;

						case "use":
						
							switch ((string) goalData["type"]) {
								case "melons":
									if (usedMelons >= (int) goalData["target"]) {
										Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i], true);
										LevelUtils.passedLevel();
									}
									break;
								case "flashes":
									if (usedFlashes >= (int) goalData["target"]) {
										Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i], true);
										LevelUtils.passedLevel();
									}
									break;
							}
							break;

						case "score":
								
							//  If the goal is a target score
							if (score >= (int) goalData["target"]) {
								Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i], true);
								LevelUtils.passedLevel();
							}
							break;
						case "beat":
							
							
								print(score + " " + (int) goalData["target"] + " " + Configuration.highestScore());
							//  If the goal is to beat the highest score
							if (score >= Configuration.highestScore()) {
								Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i], true);
								LevelUtils.passedLevel();
							}
							break;
						case "combo":
						
							print(maxCombos + " " + (int) goalData["target"]);
							//  If the goal is a target combo count
							if (maxCombos >= (int) goalData["target"]) {
								Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i], true);
								LevelUtils.passedLevel();
							}
							break;
					}
					
				} else if ((string) goalData["run"] == "multiple") {
					
					// Multi-run goals add the stored total to this run's number; for example 700
					// stored plus 400 now meets a target of 1000, marks the goal and resets the
					// stored total to 0.
					switch ((string) goalData["action"]) {
						case "run":
							
							// If total run distance is greater than target distance
							if (Configuration.distanceMultipleRuns() + distancePassed >= (int) goalData["target"]) {
								Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i], true);
								LevelUtils.passedLevel();
								// The total is reset only on a pass; otherwise it stays for
								// saveGoals to grow.
								Configuration.distanceMultipleRuns(0);
							}
							
							break;
						case "collect":
							
							// Only cherries, green cherries and magnets are tracked across runs
							// here, and under "use" only flashes.
							switch ((string) goalData["type"]) {
								case "cherries":
									// If total cherries is greater than target cherries
									if (Configuration.cherriesMultipleRuns() + cherries >= (int) goalData["target"]) {
										Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i], true);
										LevelUtils.passedLevel();
										Configuration.cherriesMultipleRuns(0);
									}
									break;
								case "green_cherries":
									if (Configuration.greenCherriesMultipleRuns() + greenCherries >= (int) goalData["target"]) {
										Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i], true);
										LevelUtils.passedLevel();
										Configuration.greenCherriesMultipleRuns(0);
									}
									break;
								case "magnets":
									if (Configuration.magnetsMultipleRuns() + magnets >= (int) goalData["target"]) {
										Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i], true);
										LevelUtils.passedLevel();
										Configuration.magnetsMultipleRuns(0);
									}
									break;
							}
							
							break;
						case "use":
							
							switch ((string) goalData["type"]) {
								case "flashes":
									// If total flashes used is greater than target flashes
									if (Configuration.flashesMultipleRuns() + usedFlashes >= (int) goalData["target"]) {
										Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i], true);
										LevelUtils.passedLevel();
										Configuration.flashesMultipleRuns(0);
									}
									break;
							}
							
							break;
						case "score":
							
							// If total score is greater than target score
							if (Configuration.scoreMultipleRuns() + score >= (int) goalData["target"]) {
								Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i], true);
								LevelUtils.passedLevel();
								Configuration.scoreMultipleRuns(0);
							}
							
							break;
							
					}
				}
			}
		}
	}
	
	public void saveGoals() {
		// Same score formula as processGoals.
		int score 		= LevelUtils.score(distancePassed, cherries);
		
		for (int i = 0; i < GoalsData.CURRENT_GOAL_IDS.Length; i++) {
			// When this runs after Start, goals that processGoals has just marked passed are
			// skipped, so a total reset on completion is not refilled with the run that completed
			// it.
			if (GoalsData.CURRENT_GOAL_IDS[i] != null && !Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i])) {
				
				Hashtable goalData 	= GoalsData.GOALS_DATA[GoalsData.CURRENT_GOAL_IDS[i]] as Hashtable;

				// Single-run goals keep nothing between runs, so only multi-run totals grow: a
				// stored 30 cherries plus 12 from this run saves 42.
				if ((string) goalData["run"] == "multiple") {
					
					switch ((string) goalData["action"]) {
						case "run":
							
							// Add this run's distance to the total
							Configuration.distanceMultipleRuns(Configuration.distanceMultipleRuns() + distancePassed);
							break;
						case "collect":
							
							switch ((string) goalData["type"]) {
								case "cherries":
									// Add this run's cherries to the total
									Configuration.cherriesMultipleRuns(Configuration.cherriesMultipleRuns() + cherries);
									break;
								case "green_cherries":
									Configuration.greenCherriesMultipleRuns(Configuration.greenCherriesMultipleRuns() + greenCherries);
									break;
								case "magnets":
										Configuration.magnetsMultipleRuns(Configuration.magnetsMultipleRuns() + magnets);
									break;
							}
							
							break;
						case "use":
							
							switch ((string) goalData["type"]) {
								case "flashes":
									Configuration.flashesMultipleRuns(Configuration.flashesMultipleRuns() + usedFlashes);
									break;
							}
							
							break;
						case "score":
							
							// Add this run's score to the total
							Configuration.scoreMultipleRuns(Configuration.scoreMultipleRuns() + score);
							break;
							
					}
				}
			}
		}
	}


}
