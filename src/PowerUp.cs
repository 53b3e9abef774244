using UnityEngine;

/// <summary>
/// A pickup on the track. The amounts below come from the balance data.
/// </summary>
public class PowerUp : MonoBehaviour {
	public static int BASE_GREEN_CHERRY_AMOUNT;
	/// <summary>
	/// Metres that yellow fruit starts earlier per yellowCherryStart level.
	/// </summary>
	public static int UPDATE_DISTANCE_BEFORE_YELLOW;
	public static int UPDATE_YELLOW_CHERRY_AMOUNT;
	/// <summary>
	/// Melons the save costs less per saveMeCost level.
	/// </summary>
	public static int UPDATE_SAVE_ME_COST;
}
