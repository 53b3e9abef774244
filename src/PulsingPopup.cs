using UnityEngine;
using System.Collections;

/// <summary>
/// Loops a breathing scale animation. The shrink callback starts the grow step and the grow
/// callback starts the shrink step, until startPulse(false) stops it.
/// </summary>
public class PulsingPopup : MonoBehaviour 
{
	/// <summary>
	/// The resting scale, taken at Awake; every pulse shrinks from it.
	/// </summary>
	private Vector3 restScale;

	void Awake()
	{
		restScale = transform.localScale;
	}

	public void startPulse(bool status)
	{
		if (status) {
			gameObject.SetActive(true);
			startScaleUp();
		} else {
			// The tween is stopped before deactivating so the completion callback chain cannot
			// restart the pulse.
			iTween.Stop(gameObject);
			gameObject.SetActive(false);
		}
	}

	private void startScaleUp()
	{
		Hashtable hash = new Hashtable();
		// The target is taken from the resting scale, so a loop restarted mid-tween does not drift.
		hash.Add("x", restScale.x - 0.2f);
		hash.Add("y", restScale.y - 0.2f);
		hash.Add("z", restScale.z - 0.2f);
		hash.Add("time", 0.5f);
		hash.Add("easetype", iTween.EaseType.easeInBack);
		hash.Add("onComplete", "onScaledUp");
		hash.Add("onCompleteTarget", this.gameObject);
		iTween.ScaleTo(gameObject, hash);	
	}

	private void onScaledUp()
	{
		startScaleDown();
	}

	private void startScaleDown()
	{
		Hashtable hash = new Hashtable();
		hash.Add("x", transform.localScale.x + 0.2f);
		hash.Add("y", transform.localScale.y + 0.2f);
		hash.Add("z", transform.localScale.z + 0.2f);
		hash.Add("time", 1);
		hash.Add("easetype", iTween.EaseType.easeOutElastic);
		hash.Add("onComplete", "onScaledDown");
		hash.Add("onCompleteTarget", this.gameObject);
		iTween.ScaleTo(gameObject, hash);	
	}
	
	private void onScaledDown()
	{
		startScaleUp();
	}
}
