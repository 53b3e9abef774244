using UnityEngine;

/// <summary>
/// The bug. While its idle animation is on it breathes: its height swells and shrinks a little
/// around its resting scale.
/// </summary>
public class Character : MonoBehaviour
{
	private static float IDLE_PERIOD = 1.5f;	// seconds per breath
	private static float IDLE_AMOUNT = 0.05f;	// 5% of the resting height

	private bool idleAnim = false;
	private Vector3 restScale;
	private float idleStartTime;

	public void enableIdleAnim(bool status) {
		if (status == idleAnim) return;

		idleAnim = status;
		if (status) {
			restScale = transform.localScale;
			idleStartTime = Time.time;
		} else {
			// Back to the resting scale, so a breath cut off halfway leaves no trace.
			transform.localScale = restScale;
		}
	}

	void Update() {
		if (idleAnim) {
			float t = (Time.time - idleStartTime) / IDLE_PERIOD;
			float swell = 1f + IDLE_AMOUNT * Mathf.Sin(t * 2f * Mathf.PI);
			transform.localScale = new Vector3(restScale.x, restScale.y * swell, restScale.z);
		}
	}
}
