/*
 * On Awake, registers the singleton and sets the static bonusState from seconds since
 * Configuration.bonusTimestamp: up to 24 hours gives NO_MELONS_YET, between 24 and 48 gives
 * GET_MELONS, and 48 or more gives RESET.
 */
using UnityEngine;
using System;

public class BonusSystem : MonoBehaviour {
	public static BonusSystem instance;
	public static BonusState bonusState;

	public void Awake() {
		if(instance){
			print("Only one instance of the BonusSystem script in a scene is allowed");
			return;
		}
		instance 	= this;
		
		willShowBonus();
	}


	private void willShowBonus(){
		int now 	= (int)Utils.getTimeStamp(DateTime.Now);
		int oneDayLater 	= Configuration.bonusTimestamp() + 24 * 60 * 60;
		int twoDaysLater 	= Configuration.bonusTimestamp() + 48 * 60 * 60;


		if(now <= oneDayLater){
			bonusState = BonusState.NO_MELONS_YET;
		}else if(now > oneDayLater && now < twoDaysLater){
			bonusState = BonusState.GET_MELONS;
		}else if(now >= twoDaysLater){
			bonusState = BonusState.RESET;
		}
	}
	
}//BonusSystem
