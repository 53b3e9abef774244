/*
 * Samples one lane at even fractions of its length. initPath collects the PathPoint children in
 * order. getWaypoint(idx) returns the point idx/100 of the way along, found through
 * PathUtils.pointOnPath, and marks it dummy when either end of the segment holding it is a dummy
 * point.
 */
using UnityEngine;

public class Path : MonoBehaviour {
	public static int PATH_WAYPOINTS = 100;
	private PathPoint[] pathPoints;
	
	public void initPath() {
		createAllPathPoints();
	}
	
	private void createAllPathPoints() {
		pathPoints = new PathPoint[transform.childCount];
		int counter = 0;
		foreach (Transform pt in transform) {
			pathPoints[counter] = pt.gameObject.GetComponent<PathPoint>();
			counter++;
		}
	}
	
	public PathWaypoint getWaypoint(int idx) {
		float distancePercentage = (float)idx/(float)PATH_WAYPOINTS;
		Vector3 pointPosition = PathUtils.pointOnPath(pathPoints, distancePercentage);
		// With 5 points and idx 60, 0.6*4 = 2.4, which floors to 2, so nextIdx is 3. With idx 100
		// the value 4 is capped at 3, giving nextIdx 4. This needs at least two points.
		int nextIdx = Mathf.Min(Mathf.FloorToInt(distancePercentage * (pathPoints.Length - 1)), pathPoints.Length-2) + 1;
		PathWaypoint toRet = new PathWaypoint();
		toRet.position = pointPosition;
		if (pathPoints[nextIdx - 1].isDummy || pathPoints[nextIdx].isDummy) {
			toRet.isDummy = true;	
		} else {
			toRet.isDummy = false;
		}
		return toRet;
	}
}
