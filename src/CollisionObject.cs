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
	/// Called by Module when its section is reused. The run changes nothing of the obstacle yet.
	/// </summary>
	public void reset() {
	}
}
