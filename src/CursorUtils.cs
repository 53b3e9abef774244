using UnityEngine;

/// <summary>
/// Handles input from either mouse or touch-based inputs and provides events for button-down,
/// button-held, and button-released as well as a 3d position where the "hit" occurred.
/// </summary>
public class CursorUtils : MonoBehaviour {

    /// <summary>
    /// All cursor state is static and shared by every CursorUtils instance. The script should run
    /// on one object only, or the state steps forward more than once per frame.
    /// </summary>
    private static CursorUtils.HitState cursorState = CursorUtils.HitState.UpNoChange;
    private static Vector2 deltaPos;
    private static float deltaT;

    private static Vector3 cursorPosition = Vector3.zero;

    private int lastTouchId;

    /// <summary>
    /// Provides base states for button presses.
    /// </summary>
    public enum HitState { Up, Down, UpNoChange, DownNoChange };

    private void Update()
    {
        // The editor and web player read the mouse, with Fire1 as the button. There deltaPos and
        // deltaT are never updated.
        if (Application.isEditor || Application.isWebPlayer)
        {
            cursorPosition = Input.mousePosition;
            if (Input.GetButtonDown("Fire1"))
            {
                // Down and Up last for one frame only. On the next Update they become DownNoChange
                // or UpNoChange, so callers can catch the press or release edge.
                cursorState = HitState.Down;
            }
            else if (Input.GetButtonUp("Fire1"))
            {
                cursorState = HitState.Up;
            }
            else if (cursorState == HitState.Down)
            {
                cursorState = HitState.DownNoChange;
            }
            else if (cursorState == HitState.Up)
            {
                cursorState = HitState.UpNoChange;
            }
        }
        else if (Input.touchCount > 0)
        {
            // If no touch matches lastTouchId, t falls back to the first touch. The fallback runs
            // on each non-matching pass, but a match breaks out of the loop first.
            Touch t;
            t = new Touch();
            // Attempt to stay with same touch
            for (int i = 0; i < Input.touches.Length; i++)
            {
                Touch thisT = Input.touches[i];
                if (thisT.fingerId == lastTouchId)
                {
                    t = thisT;
                    break;
                }
                t = Input.GetTouch(0);
            }
        
            // Remembering the finger id keeps following one finger while other fingers come and
            // go.
            lastTouchId = t.fingerId;
            cursorPosition = new Vector3(t.position.x, t.position.y, 0);
            if (t.phase == TouchPhase.Began)
            {
                cursorState = HitState.Down;
            }
            else if (t.phase == TouchPhase.Moved)
            {
                if (cursorState == HitState.Down)
                {
                    cursorState = HitState.DownNoChange;
                }
                else if (cursorState == HitState.Up)
                {
                    cursorState = HitState.UpNoChange;
                }
                // Delta values are updated only on Moved frames. On Stationary frames they keep
                // the last movement.
                deltaPos = t.deltaPosition;
                deltaT = t.deltaTime;
            }
            else if (t.phase == TouchPhase.Stationary)
            {
                if (cursorState == HitState.Down)
                {
                    cursorState = HitState.DownNoChange;
                }
                else if (cursorState == HitState.Up)
                {
                    cursorState = HitState.UpNoChange;
                }
            }
            else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
            {
                cursorState = HitState.Up;
            }
        }
        else
        {
            // With no touches, the state decays like a frame with no change. The deltas clear only
            // on the frame Up becomes UpNoChange.
            if (cursorState == HitState.Down)
            {
                cursorState = HitState.DownNoChange;
            }
            else if (cursorState == HitState.Up)
            {
                cursorState = HitState.UpNoChange;
                deltaPos = new Vector2(0,0);
                deltaT = 0;
            }
        }
    }

    public static Vector2 deltaPosition() {
        return deltaPos;
    }

    public static float deltaTime() {
        return deltaT;
    }

    /// <summary>
    /// The hit ray. Originating from a main camera and casting into the scene.
    /// </summary>
    /// <param name='cam'>
    /// Camera to use for ray origin.
    /// </param>
    public static Ray ray(Camera cam)
    {
        // A ray is built on the release frame too, so callers can hit-test where the finger
        // lifted. In the UpNoChange state a default Ray is returned.
        if (cursorState == HitState.Down || cursorState == HitState.DownNoChange || cursorState == HitState.Up)
        {
            if (cam == null)
            {
                // A null camera falls back to Camera.main.
                cam = Camera.main;
            }
            return cam.ScreenPointToRay(cursorPosition);
        }
        return new Ray();
    }

    /// <summary>
    /// The hit ray. Originating from a main camera and casting into the scene.
    /// </summary>
    public static Ray ray()
    {
        return ray(Camera.main);
    }

    /// <summary>
    /// Current state
    /// </summary>	
    public static HitState hitState()
    {
        return cursorState;
    }

    /// <summary>
    /// Gets the cursor position.
    /// </summary>
    public static Vector3 cursorPositionPx()
    {
        return cursorPosition;
    }

    /// <summary>
    /// Gets the cursor position as a 3 dimensional scene position.
    /// </summary>
    public static Vector3 cursorPosition3D(float distFromCam, Camera cam)
    {
        // The z value is the depth in front of the camera. For example, distFromCam 10 gives a
        // point 10 units along the view direction under the cursor.
        return cam.ScreenToWorldPoint(new Vector3(cursorPosition.x, cursorPosition.y, distFromCam));
    }

    /// <summary>
    /// Gets the cursor position as a 3 dimensional scene position.
    /// </summary>
    public static Vector3 cursorPosition3D(float distFromCam)
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(cursorPosition.x, cursorPosition.y, distFromCam));
    }

    /// <summary>
    /// Gets the cursor position as a 3 dimensional scene position.
    /// </summary>
    public static Vector3 cursorPosition3D(GameObject obj, Camera cam)
    {
        // This uses the straight-line distance to the object rather than depth along the view
        // axis, so objects off-centre map slightly nearer the camera than they are.
        return cam.ScreenToWorldPoint(new Vector3(cursorPosition.x, cursorPosition.y, distanceFromCam(obj,cam)));
    }

    /// <summary>
    /// Gets the cursor position as a 3 dimensional scene position.
    /// </summary>
    public static Vector3 cursorPosition3D(GameObject obj)
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(cursorPosition.x, cursorPosition.y, distanceFromCam(obj, Camera.main)));
    }


    /// <summary>
    /// This is the Euclidean distance between the two positions, not the camera-space depth.
    /// </summary>
    public static float distanceFromCam(GameObject obj, Camera cam) {
        return Vector3.Distance(obj.transform.position, cam.transform.position);
    }

    public static float distanceFromCam(GameObject obj) {
        return Vector3.Distance(obj.transform.position, Camera.main.transform.position);
    }
}
