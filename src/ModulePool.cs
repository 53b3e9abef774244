/*
 * Keeps one inactive copy of each module prefab found under Resources "Modules". Awake
 * instantiates every copy, strips "(Clone)" so that names match module ids, and parks the copies
 * at height 200, 10 apart on z. indexInPool finds a copy by name, and getFromPool removes it from
 * the pool and activates it. returnToPool waits one second, then parks and deactivates the module
 * and adds it back unless a copy with that name is already pooled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ModulePool : MonoBehaviour {
    public static ModulePool instance;
    
	private List<GameObject> pool = new List<GameObject>();
	
	// Use this for initialization
	void Awake() {
        if (instance) {
            print("Only one instance of the ModulePool script in a scene is allowed");
            return;
        } else {
            instance = this;
        }
		
		loadAll();
	}
	
	void loadAll() {
		GameObject[] availableModules = System.Array.ConvertAll<Object, GameObject>(Resources.LoadAll("Modules", typeof(GameObject)), o => (GameObject)o);
		for (int i = 0; i < availableModules.Length; i++) {
			GameObject module = Instantiate(availableModules[i], new Vector3(0, 200, i*10) , Quaternion.identity) as GameObject;
			module.name = module.name.Replace("(Clone)", string.Empty);
			pool.Add(module);
		}
		
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Searches linearly and returns the first index whose name matches, or -1.
	/// </summary>
	public static int indexInPool(string id) {
		for (int pi = 0; pi < instance.pool.Count; pi++) {
			if (instance.pool[pi].name == id) {
				return pi;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Passing -1 from a failed lookup makes RemoveAt throw.
	/// </summary>
	public static GameObject getFromPool(int index) {
		GameObject retval = instance.pool[index];
		instance.pool.RemoveAt(index);
		retval.SetActive(true);
		return retval;
	}
	
	/// <summary>
	/// This is a coroutine, so it must be started with StartCoroutine to have any effect.
	/// </summary>
	public static IEnumerator returnToPool(GameObject module) {
		yield return new WaitForSeconds(1f);
		doReturnToPool(module);
	}
	
	public static void doReturnToPool(GameObject module) {
		module.transform.position = new Vector3(0, 200, instance.pool.Count*10);
		module.SetActive(false);
		// A copy with a name that is already pooled is deactivated but not added, so the pool
		// holds at most one copy per name.
		if (indexInPool(module.name) == -1) {
			instance.pool.Add(module);
		}
	}
}
