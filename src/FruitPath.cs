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
			FruitPoint cfp = pt.gameObject.GetComponent<FruitPoint>();
			fruitPoints[counter] = cfp;
			counter++;
		}
	}
	
	public FruitPoint[] getFruitPoints() {
		return fruitPoints;
	}
}
