/*
 * Records how players answer the review prompt. The first instance subscribes to the three
 * EtceteraAndroidManager review events in Awake. Each handler logs a Flurry ASK_FOR_REVIEW event
 * whose BY_SESSION parameter names the choice: don't ask again, remind me later, or rate.
 */
using UnityEngine;
using System.Collections.Generic;

public class EtceteraOperations : MonoBehaviour {

	public static EtceteraOperations instance;
	
	void Awake()
	{
		// Later copies return before subscribing, so each answer is logged once.
		if (instance)
		{
			print("Only one instance of the EtceteraOperations script in a scene is allowed");
			return;
		}
		
		// Cache the instance of our script
		instance = this;

		EtceteraAndroidManager.askForReviewDontAskAgainEvent += askForReviewDontAskAgainEvent;
		EtceteraAndroidManager.askForReviewRemindMeLaterEvent += askForReviewRemindMeLaterEvent;
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent += askForReviewWillOpenMarketEvent;

	}

    void askForReviewDontAskAgainEvent()
	{
		print( "askForReviewDontAskAgainEvent" );
		
		Dictionary<string,string> parms = new Dictionary<string,string>();
        parms[FlurryEvents.BY_SESSION] = FlurryEvents.DONT_ASK_AGAIN;
		FlurryAndroid.logEvent(FlurryEvents.ASK_FOR_REVIEW, parms, false);
	}
	
	
	void askForReviewRemindMeLaterEvent()
	{
		print( "askForReviewRemindMeLaterEvent" );
		
        Dictionary<string,string> parms = new Dictionary<string,string>();
        parms[FlurryEvents.BY_SESSION] = FlurryEvents.REMIND_ME_LATER;
		FlurryAndroid.logEvent(FlurryEvents.ASK_FOR_REVIEW, parms, false);
	}
	
	
	void askForReviewWillOpenMarketEvent()
	{
		print( "askForReviewWillOpenMarketEvent" );
		
        Dictionary<string,string> parms = new Dictionary<string,string>();
        parms[FlurryEvents.BY_SESSION] = FlurryEvents.RATE;
		FlurryAndroid.logEvent(FlurryEvents.ASK_FOR_REVIEW, parms, false);	
	}

	void OnDestroy(){
		// The manager's events are static and would otherwise call into a destroyed object. A
		// duplicate copy that never subscribed removes nothing here.
		EtceteraAndroidManager.askForReviewDontAskAgainEvent -= askForReviewDontAskAgainEvent;
		EtceteraAndroidManager.askForReviewRemindMeLaterEvent -= askForReviewRemindMeLaterEvent;
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent -= askForReviewWillOpenMarketEvent;
	}

}
