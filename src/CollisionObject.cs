using UnityEngine;

/// <summary>
/// An obstacle of a track section. Meeting it ends the run, unless it is shieldable and the shield
/// is up.
/// </summary>
public class CollisionObject : MonoBehaviour
{
	/// <summary>
	/// Set by Module for the obstacles it places.
	/// </summary>
	public bool shieldable = false;

	/// <summary>
	/// Disables itself on first contact, so the bug meets it only once until reset: after the shield
	/// or a save the run goes on through it.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			collider.enabled = false;
			LevelController.instance.hitObstacle(this);
		}
	}

	/// <summary>
	/// Called by Module when its section is reused.
	/// </summary>
	public void reset() {
		collider.enabled = true;
	}
}
