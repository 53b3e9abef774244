using UnityEngine;

/// <summary>
/// Turns a drag into one swipe per touch. A touch that moves far enough from where it began fires
/// swipeEvent once, in the direction it moved most. Reads the cursor from CursorUtils, so it stands
/// in the scene next to it.
/// </summary>
public class SwipeDetect : MonoBehaviour
{
	public enum SwipeDirection { Left, Right, Up, Down }

	public delegate void SwipeHandler(SwipeDirection dir);
	public static event SwipeHandler swipeEvent;

	/// <summary>
	/// Distance a touch must move to be a swipe, as a fraction of the screen height.
	/// </summary>
	public float minSwipeDistance = 0.05f;

	private Vector3 startPosition;
	private bool swiped = true;

	/// <summary>
	/// LateUpdate, so the cursor state CursorUtils set in this frame's Update is read.
	/// </summary>
	void LateUpdate() {
		CursorUtils.HitState state = CursorUtils.hitState();

		if (state == CursorUtils.HitState.Down) {
			startPosition = CursorUtils.cursorPositionPx();
			swiped = false;
		} else if (!swiped && (state == CursorUtils.HitState.DownNoChange || state == CursorUtils.HitState.Up)) {
			Vector3 moved = CursorUtils.cursorPositionPx() - startPosition;
			if (moved.magnitude >= minSwipeDistance * Screen.height) {
				swiped = true;
				if (swipeEvent != null) {
					swipeEvent(direction(moved));
				}
			}
		}
	}

	private static SwipeDirection direction(Vector3 moved) {
		if (Mathf.Abs(moved.x) >= Mathf.Abs(moved.y)) {
			return moved.x < 0 ? SwipeDirection.Left : SwipeDirection.Right;
		}
		return moved.y < 0 ? SwipeDirection.Down : SwipeDirection.Up;
	}
}
