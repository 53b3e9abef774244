/*
 * Slides every object in objectsToAnimate in from beyond the right edge of the HudCam view, at
 * Start and again whenever startAnimation is called.
 */
using System.Collections;
using UnityEngine;


public class MenuAnimation : MonoBehaviour
{
	public GameObject[] objectsToAnimate;

	// Use this for initialization
	void Start ()
	{
		startAnimation();
	}
	
	public void startAnimation() {
		/*
		 * ITWEEN
		 */
		Camera hudCam			= Utils.getCamera("HudCam");
		Vector3 screenPosition 	= hudCam.ScreenToWorldPoint(new Vector3(Screen.width, 0, CursorUtils.distanceFromCam(gameObject, hudCam)));
		
		for (int i = 0; i < objectsToAnimate.Length; i++) {
			GameObject ob 	= objectsToAnimate[i];
			
			Hashtable args = new Hashtable();
			// MoveFrom starts each object 5.6 units past that edge and eases it home; the fourth
			// object (i = 3) waits 0.15 s.
			args.Add("x", screenPosition.x + 5.6f);
			args.Add("time", 0.5f);
			args.Add("delay", 0.05f * i);
			args.Add("easetype", "easeOutQuint");
			
			iTween.MoveFrom(ob, args);
		}
	}
}
