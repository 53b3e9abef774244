/*
 * Initializes the Distimo SDK with the configured key from the first instance's Awake; a later
 * duplicate logs a message and skips it.
 */
using UnityEngine;

public class DistimoOperations : MonoBehaviour {

	public static DistimoOperations instance;

	void Awake()
	{
		if (instance)
		{
			print("Only one instance of the DistimoOperations script in a scene is allowed");
			return;
		}
		
		// Cache the instance of our script
		instance = this;

		Initialize();
	}
	public void Initialize(){
		Debug.Log("Distimo initializing...");
		DistimoAndroid.Initialize(Configuration.DISTIMO_SDK_KEY);
	}
}
