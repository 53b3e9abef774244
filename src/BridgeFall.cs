using UnityEngine;

/// <summary>
/// A bridge piece that falls away during the run. reset() puts it back where it stood, so the
/// section can be reused.
/// </summary>
public class BridgeFall : MonoBehaviour
{
	private Vector3 startPosition;
	private Quaternion startRotation;

	void Awake() {
		startPosition = transform.localPosition;
		startRotation = transform.localRotation;
	}

	public void reset() {
		transform.localPosition = startPosition;
		transform.localRotation = startRotation;
	}
}
