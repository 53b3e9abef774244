/*
 * Holds the three lanes' waypoints for one sample index.
 */
using UnityEngine;

public class PathNode {
	private PathWaypoint[] node;
	
	public void setNode(PathWaypoint[] pw) {
		node = pw;
	}
	
	public PathWaypoint[] getNode() {
		return node;
	}
}
