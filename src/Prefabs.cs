using UnityEngine;

/// <summary>
/// Singleton holding the pickup prefabs that Module places on the track.
/// </summary>
public class Prefabs : MonoBehaviour {
	public static Prefabs instance;
	
	// Fruit
	public GameObject redCherryPrefab;
	public GameObject yellowCherryPrefab;
	
	// Power-ups
	public GameObject greenCherryPrefab;
	public GameObject flashPrefab;
	public GameObject magnetPrefab;
	public GameObject melonPrefab;
	public GameObject shieldPrefab;
	
	// Power-downs
	public GameObject mistPrefab;
	public GameObject drunkenPrefab;
	
	void Awake() {
		if (instance) {
			print("Only one instance of the Prefabs script in a scene is allowed");
			return;
		}
		instance = this;
	}
}
