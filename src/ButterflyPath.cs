/*
 * Moves its object endlessly along a named iTween path, turning it to face the direction of
 * travel, and stops and removes it on request.
 */
using UnityEngine;
using System.Collections;

public class ButterflyPath : MonoBehaviour {
	
	public string pathName;
	public int time;
	
	// Use this for initialization
	void Start () {
		startPathAnim();
	}
	
	private void startPathAnim() {
		GameObject gameObject = this.gameObject;
		
		Hashtable args = new Hashtable ();
		args.Add ("path", iTweenPath.GetPath(pathName));
		// With movetopath false the object does not first jump to the path's first point.
		args.Add ("movetopath", false);
		args.Add ("orienttopath", true);
		args.Add ("time", time);
		args.Add ("easetype", "linear");
		args.Add ("islocal", true);
		args.Add ("looktime", 0.4);
		args.Add ("lookahead", 0.1);
		args.Add ("looptype", "loop");

		iTween.MoveTo (gameObject, args);
	}
	public void destroy() {
		// Stops this object's tweens, including those on children, then destroys the object two
		// seconds later.
		iTween.Stop(gameObject, true);
		Destroy(this.gameObject, 2);
	}
}
