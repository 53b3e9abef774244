using UnityEngine;

/// <summary>
/// A cherry on the track (red, yellow or green). The bug picks it up by touching it.
/// </summary>
public class Cherry : MonoBehaviour {
	public CherryType cherryType;
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			LevelController.instance.gotCherry(cherryType);
			Destroy(gameObject);
		}
	}
}
