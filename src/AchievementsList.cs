/*
 * Declares two static Hashtables, created empty, that hold achievement IDs for any code.
 */
using UnityEngine;
using System.Collections;

public class AchievementsList : MonoBehaviour {

	public static Hashtable GC_ACHIEVEMENTS_IDS = new Hashtable();
	public static Hashtable OF_ACHIEVEMENTS_IDS = new Hashtable();
	
}
