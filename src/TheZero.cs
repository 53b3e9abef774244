using UnityEngine;

/**
* Данный скрипт является точкой входа, загружает скен TheFirst
*/ 
public class TheZero : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Entry point. It loads the THE_FIRST scene without keeping or waiting on the operation.
		Application.LoadLevelAsync(Scenes.THE_FIRST);
	}
}
