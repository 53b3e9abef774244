using UnityEngine;
using System.Collections;

/// <summary>
/// A bridge piece that falls away once the bug has stepped on it. reset() puts it back where it
/// stood, so the section can be reused.
/// </summary>
public class BridgeFall : MonoBehaviour
{
	private const float FALL_DISTANCE = 10f;
	private const float FALL_TIME = 1f;
	
	private Vector3 startPosition;
	private Quaternion startRotation;

	void Awake() {
		startPosition = transform.localPosition;
		startRotation = transform.localRotation;
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			iTween.MoveBy(gameObject, new Hashtable() {
				{"y", -FALL_DISTANCE},
				{"time", FALL_TIME},
				{"easetype", "easeInSine"}
			});
		}
	}

	/// <summary>
	/// Stops a fall still running, so it does not carry on from the restored place.
	/// </summary>
	public void reset() {
		iTween.Stop(gameObject);
		transform.localPosition = startPosition;
		transform.localRotation = startRotation;
	}
}
