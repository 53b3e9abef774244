using UnityEngine;

/// <summary>
/// One sampled point of a lane: where it is and whether it lies on a gap.
/// </summary>
public class PathWaypoint {
	public Vector3 position;
	public bool isDummy;
}
