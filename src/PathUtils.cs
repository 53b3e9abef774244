using UnityEngine;

public class PathUtils {
	
	/// <summary>
	/// The point at a fraction (0..1) along the points. Every segment gets an equal share, the
	/// way Path.getWaypoint counts them: with 5 points, 0.5 is the start of the third segment
	/// (point 2) and 0.6 is 40% of the way from point 2 to point 3.
	/// </summary>
	public static Vector3 pointOnPath(PathPoint[] pathPoints, float percent) {
		if (pathPoints.Length == 1) {
			return pathPoints[0].getPosition();
		}
		
		percent = Mathf.Clamp01(percent);
		float scaled = percent * (pathPoints.Length - 1);
		// The last segment also takes percent 1, which lands on its end point.
		int segment = Mathf.Min(Mathf.FloorToInt(scaled), pathPoints.Length - 2);
		
		return Vector3.Lerp(pathPoints[segment].getPosition(), pathPoints[segment + 1].getPosition(), scaled - segment);
	}
}
