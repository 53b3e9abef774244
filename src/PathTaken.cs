using UnityEngine;

public class PathTaken : MonoBehaviour {
	public GameObject nextModulePosition;
	
	/// <summary>
	/// Disables itself on first contact so the next section is requested only once until reset.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			collider.enabled = false ;
			Module ggg = transform.parent.gameObject.GetComponent<Module>() ;
			ggg.setNextModulePosition(nextModulePosition) ;
		}
	}
	
	public void reset() {
		collider.enabled = true ;
	}
}
