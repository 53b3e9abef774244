/*
 * Holds two static, reassignable string keys that name distance actions.
 */
using UnityEngine;

public class Actions: MonoBehaviour{
	public static string DISTANCE_50M 	= "distance50m";
	public static string DISTANCE_100M 	= "distance100m";
}
