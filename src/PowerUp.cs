using UnityEngine;

/// <summary>
/// A pickup on the track: a bonus ("melon", "magnet", "flash", "shield") or a hazard ("mist",
/// "drunken"), named by the ids Module places. The bug picks it up by touching it. The amounts
/// below come from the balance data.
/// </summary>
public class PowerUp : MonoBehaviour {
	/// <summary>
	/// Cherries a green cherry gives, and the more it gives per greenCherryAmount level.
	/// </summary>
	public static int BASE_GREEN_CHERRY_AMOUNT;
	/// <summary>
	/// Metres that yellow fruit starts earlier per yellowCherryStart level.
	/// </summary>
	public static int UPDATE_DISTANCE_BEFORE_YELLOW;
	/// <summary>
	/// Cherries a yellow cherry gives more per yellowCherryAmount level.
	/// </summary>
	public static int UPDATE_YELLOW_CHERRY_AMOUNT;
	/// <summary>
	/// Melons the save costs less per saveMeCost level.
	/// </summary>
	public static int UPDATE_SAVE_ME_COST;
	
	public string powerUpId;
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			LevelController.instance.gotPowerUp(powerUpId);
			Destroy(gameObject);
		}
	}
}
