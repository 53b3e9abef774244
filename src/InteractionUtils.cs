using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes objects tappable. A tap is a touch that ends on the object's collider, seen through the
/// camera it was added with; it sends the function to the target by SendMessage. One component
/// in the scene (next to CursorUtils) checks for taps each frame.
/// </summary>
public class InteractionUtils : MonoBehaviour
{
	/// <summary>
	/// While true no tap reaches any object, for example while an ad is on screen.
	/// </summary>
	public static bool interactionDisabled = false;

	private class InteractiveObject
	{
		public GameObject obj;
		public string function;
		public GameObject target;
		public Camera camera;
	}

	private static List<InteractiveObject> objects = new List<InteractiveObject>();
	// Whether this release was already handled, should there be more than one of this component
	private static bool releaseHandled = false;

	/// <summary>
	/// Adding an object again replaces its earlier function, target and camera.
	/// </summary>
	public static void addObject(GameObject obj, string function, GameObject target, Camera camera) {
		removeObject(obj);

		InteractiveObject io = new InteractiveObject();
		io.obj = obj;
		io.function = function;
		io.target = target;
		io.camera = camera;
		objects.Add(io);
	}

	public static void removeObject(GameObject obj) {
		objects.RemoveAll(io => io.obj == obj);
	}

	/// <summary>
	/// LateUpdate, so the cursor state CursorUtils set in this frame's Update is read: the release
	/// (HitState.Up) is seen exactly once.
	/// </summary>
	void LateUpdate() {
		if (CursorUtils.hitState() != CursorUtils.HitState.Up) {
			releaseHandled = false;
			return;
		}
		if (releaseHandled) return;
		releaseHandled = true;

		if (interactionDisabled) return;

		// Objects destroyed with their scene are dropped.
		objects.RemoveAll(io => io.obj == null);

		// A copy, as a handler may add or remove objects.
		foreach (InteractiveObject io in objects.ToArray()) {
			if (!objects.Contains(io) || !io.obj.activeInHierarchy || io.target == null) continue;

			RaycastHit hit;
			if (Physics.Raycast(CursorUtils.ray(io.camera), out hit) && hit.collider.gameObject == io.obj) {
				// One tap reaches one object.
				io.target.SendMessage(io.function);
				return;
			}
		}
	}
}
