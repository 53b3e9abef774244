/*
 * Fills the summary screen's goal slots from the current goal ids and disables any slot with no
 * id. For each passed goal, an effect emits and slides to local x 0. When that tween finishes,
 * emission stops, the current goals are rebuilt and each slot is reset to its new goal.
 */
using UnityEngine;
using System.Collections;

public class SummaryGoals : MonoBehaviour
{
	public Goal[] currentGoalsScr;
	public ParticleEmitter[] effects;
		
	void Start()
	{
		setupGoals();
	}
	
	void setupGoals()
	{
		for(int i = 0; i < currentGoalsScr.Length; i++)
		{
			Goal goal = currentGoalsScr[i];
			// Slot i, its goal id and effects[i] share one index, so both arrays need at least
			// currentGoalsScr.Length entries.
			if(GoalsData.CURRENT_GOAL_IDS[i] != null)
			{
				goal.id = GoalsData.CURRENT_GOAL_IDS[i];
				goal.updateData(true);
				if(Configuration.passedGoal(GoalsData.CURRENT_GOAL_IDS[i])) playEffect(i);
			}
			else goal.enable(false);
		}
	}
	
	void playEffect(int effectIndex)
	{
		ParticleEmitter effect = effects[effectIndex];    
    	effect.emit = true;
		
    	Hashtable args = new Hashtable();
        args.Add("x", 0);
        args.Add("time", 1);
        args.Add("delay", 0.5f);
        args.Add("islocal", true);
        args.Add("easetype", "easeInSine");
        args.Add("oncomplete", "onPlayEffectComplete");
        args.Add("oncompletetarget", gameObject);
        args.Add("oncompleteparams", effect);
        iTween.MoveTo(effect.gameObject, args);
	}
	
	void onPlayEffectComplete(ParticleEmitter effect)
	{
		effect.emit = false;
		// This runs once per finished effect, so two passed goals rebuild the current goals twice.
		setupNewGoals();
	}
	
	void setupNewGoals()
	{
		GoalsData.setupCurrentGoals();
		for(int i = 0; i < currentGoalsScr.Length; i++)
        {
            Goal goal = currentGoalsScr[i];
            if(GoalsData.CURRENT_GOAL_IDS[i] != null)
            {
                goal.id = GoalsData.CURRENT_GOAL_IDS[i];
                StartCoroutine(goal.resetAndUpdate());
            }
            else goal.enable(false);
        }
	}
}
