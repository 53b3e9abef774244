/*
 * Runs a 3, 2, 1, go countdown: each step sets the text, plays a sound and zooms the object in
 * from scale 20, and the end of each zoom advances to the next step. After go it hides itself and
 * sends the complete callback.
 */
using UnityEngine;
using System.Collections;

public class StartCountDown : MonoBehaviour 
{
	public CCText text;
	public CCTextVerticalColorer modifier;
	
	////////////////////////
	private int current = 3;

	private string completeCallback;
	private GameObject callbackTarget;

	public void startCountDown(string complete, GameObject target)
	{
		completeCallback = complete;
		callbackTarget = target;
		
		current = 3;
		gameObject.SetActive(true);

		text.Modifier = modifier;
		text.Font = FontLocalizer.getFont();
		text.renderer.materials = new Material[] {
			FontLocalizer.getShadow(),
			FontLocalizer.getOutline(FontOutlineColor.Black)
		};
		text.Text = current.ToString();
		processCountDown(current.ToString());
	}
	
	private void processCountDown(string str)
	{
		text.Text = str;
		if (current > 0){
			SoundManager.playcountDownSecond();
		} else{
			SoundManager.playcountDownGo();
		}

		Hashtable hash = new Hashtable();
		hash.Add("x", 20);
		hash.Add("y", 20);
		hash.Add("z", 20);
		hash.Add("time", 0.6f);
		hash.Add("easetype", iTween.EaseType.easeOutQuint);
		hash.Add("onComplete", "onCountFinished");
		hash.Add("onCompleteTarget", this.gameObject);
		// Unscaled time lets the countdown run while the game's time scale is zero.
		hash.Add("ignoretimescale", true);
		iTween.ScaleFrom(gameObject, hash);
	}
	
	public void onCountFinished()
	{
		// From 3, steps show 2 and then 1; at 1 the next step shows the go text without the color
		// modifier; after that zoom current is 0, so the last branch finishes.
		if (current-1 > 0) {
			current--;
			processCountDown(current.ToString());
		} else if (current-1 == 0) {
			current--;
			text.Modifier = null;
			processCountDown(Localizer.getString("countdown_go"));
		} else {
			gameObject.SetActive(false);
		    if (completeCallback != null && callbackTarget != null){
   		        callbackTarget.SendMessage(completeCallback);
		    }
		}
	}
}
