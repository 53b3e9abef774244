/*
 * A lane point; isDummy marks it as a gap for waypoint sampling.
 */
using UnityEngine;

public class PathPoint : MonoBehaviour {
	public bool isDummy ;
	
	public Vector3 getPosition() {
		return transform.position;
	}
}
