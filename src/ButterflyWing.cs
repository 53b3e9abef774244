/*
 * Flaps a wing forever by tweening its local z rotation 30 degrees to one side of its starting
 * angle and then to the other. Each leg starts the next through an iTween completion callback, so
 * the two callbacks form an endless loop.
 */
using UnityEngine;
using System.Collections;

public class ButterflyWing : MonoBehaviour {
		
	private Vector3 defRot;
	
	/// <summary>
	/// Sign of the swing: with 1 and a start z of 10 the wing goes to 40 and then to -20. A value
	/// of -1 reverses which side comes first.
	/// </summary>
	public int inverted = 1;
	
	// Use this for initialization
	void Awake () {
		// Captured once, so both targets stay relative to the starting angle and the swing never
		// drifts.
		defRot = transform.rotation.eulerAngles;
		
		goDown();
	}
	
	private void goDown() {
		GameObject gameObject = this.gameObject;
		
		Hashtable args = new Hashtable ();
		args.Add ("z", defRot.z + inverted*30);
		args.Add ("time", 0.1f);
		args.Add ("easetype", "linear");
		args.Add ("islocal", true);
		// iTween calls this method by name on onCompleteTarget, so renaming onGoDownDone silently
		// ends the loop.
		args.Add ("onComplete", "onGoDownDone");
		args.Add ("onCompleteTarget", gameObject);

		iTween.RotateTo (gameObject, args);
	}

	private void onGoDownDone () {
		goUp();
	}

	private void goUp() {
		GameObject gameObject = this.gameObject;
		
		Hashtable args = new Hashtable ();
		args.Add ("z", defRot.z - inverted*30);
		args.Add ("time", 0.1f);
		args.Add ("easetype", "linear");
		args.Add ("islocal", true);
		args.Add ("onComplete", "onGoUpDone");
		args.Add ("onCompleteTarget", gameObject);
		
		iTween.RotateTo (gameObject, args);
	}
	
	private void onGoUpDone () {
		goDown();
	}
}
