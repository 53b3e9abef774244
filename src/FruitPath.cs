using UnityEngine;

/// <summary>
/// The fruit slots of one lane of a section, one per child in child order. A child without a
/// FruitPoint leaves a null slot.
/// </summary>
public class FruitPath : MonoBehaviour {
	private FruitPoint[] fruitPoints;
	
	public void createAllPathPoints() {
		fruitPoints = new FruitPoint[transform.childCount];
		int counter = 0;
		foreach (Transform pt in transform) {
			fruitPoints[counter] = pt.gameObject.GetComponent<FruitPoint>();
			counter++;
		}
	}
	
	public FruitPoint[] getFruitPoints() {
		return fruitPoints;
	}
}
