/*
 * Trigger that, when a "Player"-tagged collider enters, disables its own collider so it fires once
 * and passes nextModulePosition to the parent's Module; reset re-enables the collider.
 */
using UnityEngine;

public class PathTaken : MonoBehaviour {
	public GameObject nextModulePosition;
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			collider.enabled = false ;
			transform.parent.gameObject.GetComponent<Module>().setNextModulePosition(nextModulePosition) ;
		}
	}
	
	public void reset() {
		collider.enabled = true ;
	}
}
