using UnityEngine;

public class BackgroundMusic : MonoBehaviour {
	
	public static BackgroundMusic instance;
	public AudioClip menuMusic;
	public AudioClip playingMusic;
	
	void Awake(){
		// This runs before the duplicate check; an extra copy is destroyed there. Only the first one
		// becomes instance.
		DontDestroyOnLoad (gameObject);
		
		if (instance) {
			print("Only one instance of the BackgroundMusic script in a scene is allowed");
			Destroy(gameObject);
			return;
		}
		
		instance = this;
	}
	
	void Start ()
	{
	}
	
	public void startMenuMusic() {
		audio.clip = menuMusic;
		audio.Play();
	}
	
	public void startPlayMusic() {
		audio.clip = playingMusic;
		audio.Play();
	}
	
	public void stopMusic() {
		audio.Stop();
	}
	
	public void pauseMusic(bool status) {
			if(status) audio.Pause();
			else audio.Play();
	}
}
