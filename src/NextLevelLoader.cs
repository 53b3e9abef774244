using UnityEngine;


public class NextLevelLoader: MonoBehaviour {
	
	//Async operation
	private AsyncOperation async;
	
	//Loading bar object
	public GameObject bar;
	
	//Last shown loading progress
	private float lastProgress = 0f;
	
	//Detect if we have already started loading
	private bool loading = false;
	
	public void startLoading(){
		// The async field is set here before the flag, so Update never reads it while it is null.
		async = Application.LoadLevelAsync(Scenes.GAME);
		loading = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (loading) {
			// The bar only ever grows, and once the load is done it keeps its last scale.
			if(!async.isDone && async.progress > lastProgress) {
				//Scale the loading bar
				bar.transform.localScale = new Vector3(async.progress, 1f, 1f);
				lastProgress = async.progress;
			}
		}
	}
}
