using UnityEngine;

/// <summary>
/// A fruit slot of a FruitPath. Fruit is placed at its position and with its rotation.
/// </summary>
public class FruitPoint : PathPoint {
	
	public Quaternion getRotation() {
		return transform.rotation;
	}
}
