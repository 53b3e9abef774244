/*
 * Plays the cherry clip through the singleton's AudioSource, raising pitch 0.1 per cherry in a
 * row, so 3 gives 1.3. Volume is AudioListener.volume capped at 1. playCherry needs an instance in
 * the scene.
 */
using UnityEngine;

public class CherrySoundManager : MonoBehaviour
{
    public static CherrySoundManager instance;
    public AudioClip cherrySound;

    void Awake() {
        if (instance) {
            print("Only one instance of the CherrySoundManager script in a scene is allowed");
            return;
        }
        instance = this;
    }

    public static void playCherry(int cherriesInARow) {
		
        instance.audio.pitch = 1.0f + 0.1f * cherriesInARow;
        instance.audio.PlayOneShot(instance.cherrySound, Mathf.Min(AudioListener.volume, 1f));
    }
}
