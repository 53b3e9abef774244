using UnityEngine;

/// <summary>
/// The shield power-up. Its time comes from the balance data.
/// </summary>
public class ShieldController : MonoBehaviour {
	public static int BASE_SHIELD_TIME;
}
