/*
 * Registers only the first instance as the shared singleton; later instances log a message and
 * stay unregistered.
 */
using UnityEngine;


public class SharingOperations : MonoBehaviour
{
	#region Internal variables
	
	public static SharingOperations instance;

	#endregion

	#region Monobehaviour methods

	void Awake()
	{
		if(instance)
		{
			print("Only one instance of the SharingOperations script in a scene is allowed");
			return;
		}
		
		instance = this;
	}
	#endregion


	void OnDestroy()
	{
	}
}
