using UnityEngine;

/// <summary>
/// Plays the interface sounds through this object's AudioSource, at the listener's volume.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	public AudioClip buttonSound;
	public AudioClip buySound;
	public AudioClip endGameSound;
	public AudioClip movementLeftRightSound;
	public AudioClip upgradeSound;
	public AudioClip countDownSecondSound;
	public AudioClip countDownGoSound;

	void Awake() {
		if (instance) {
			print("Only one instance of the SoundManager script in a scene is allowed");
			return;
		}
		instance = this;
	}

	public static void playButton() {
		play(instance.buttonSound);
	}

	public static void playBuy() {
		play(instance.buySound);
	}

	public static void playEndGame() {
		play(instance.endGameSound);
	}

	public static void playMovementLeftRight() {
		play(instance.movementLeftRightSound);
	}

	public static void playUpgrade() {
		play(instance.upgradeSound);
	}

	public static void playcountDownSecond() {
		play(instance.countDownSecondSound);
	}

	public static void playcountDownGo() {
		play(instance.countDownGoSound);
	}

	/// <summary>
	/// Volume follows the listener volume, capped at 1, so muting the listener mutes these too.
	/// </summary>
	private static void play(AudioClip clip) {
		instance.audio.PlayOneShot(clip, Mathf.Min(AudioListener.volume, 1f));
	}
}
