using UnityEngine;
using System;

/// <summary>
/// Small helpers shared by the screens.
/// </summary>
public class Utils {
	
	private static DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	
	/// <summary>
	/// Seconds since the Unix epoch. A local time (DateTime.Now) is converted to UTC first.
	/// </summary>
	public static double getTimeStamp(DateTime date) {
		return (date.ToUniversalTime() - EPOCH).TotalSeconds;
	}
	
	/// <summary>
	/// The Camera of the object with this name, or null when there is no such object.
	/// </summary>
	public static Camera getCamera(string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) {
			return null;
		}
		return go.GetComponent<Camera>();
	}
}
