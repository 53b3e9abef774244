using UnityEngine;

/// <summary>
/// The drunken hazard. Its time comes from the balance data.
/// </summary>
public class DrunkController : MonoBehaviour {
	public static int BASE_DRUNK_TIME;
}
