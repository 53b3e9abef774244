/*
 * Pins the object to an edge or the centre of the HUD camera's view, once in Awake. Each case
 * turns a screen point into a world point at the object's depth from the camera. The horizontal
 * switch replaces only x and the vertical switch replaces only y, so the two alignments combine.
 */
using UnityEngine;

public class HUDAlign : MonoBehaviour
{
    public Camera hudCam;
    public HAlign hAlign;
    public VAlign vAlign;
    public float baseX = 0;
    public float baseY = 0;

    void Awake()
    {
        if (hudCam == null)
        {
            hudCam = Utils.getCamera("HudCam");
        }

        switch (hAlign)
        {
            case HAlign.Left:
                // The depth comes from CursorUtils.distanceFromCam, so the world point lies in the
                // object's own plane.
                Vector3 pos = hudCam.ScreenToWorldPoint(new Vector3(0, 0, CursorUtils.distanceFromCam(gameObject, hudCam)));
                transform.position = new Vector3(pos.x + baseX, transform.position.y, transform.position.z);
                break;

            case HAlign.Right:
                pos = hudCam.ScreenToWorldPoint(new Vector3(Screen.width, 0, CursorUtils.distanceFromCam(gameObject, hudCam)));
                // Right subtracts baseX, so a positive offset moves the object inward from the
                // edge. Left and Center add it.
                transform.position = new Vector3(pos.x - baseX, transform.position.y, transform.position.z);
                break;

            case HAlign.Center:
                // Screen.width / 2 is integer division, so a 1081-pixel width gives 540.
                pos = hudCam.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0, CursorUtils.distanceFromCam(gameObject, hudCam)));
                transform.position = new Vector3(pos.x + baseX, transform.position.y, transform.position.z);
                break;
        }

        switch (vAlign)
        {
            case VAlign.Top:
                Vector3 pos = hudCam.ScreenToWorldPoint(new Vector3(0, Screen.height, CursorUtils.distanceFromCam(gameObject, hudCam)));
                // Top subtracts baseY, so a positive offset moves the object down from the top
                // edge. Bottom and Center add it.
                transform.position = new Vector3(transform.position.x, pos.y - baseY, transform.position.z);
                break;

            case VAlign.Bottom:
                pos = hudCam.ScreenToWorldPoint(new Vector3(0, 0, CursorUtils.distanceFromCam(gameObject, hudCam)));
                transform.position = new Vector3(transform.position.x, pos.y + baseY, transform.position.z);
                break;

            case VAlign.Center:
                pos = hudCam.ScreenToWorldPoint(new Vector3(0, Screen.height / 2, CursorUtils.distanceFromCam(gameObject, hudCam)));
                transform.position = new Vector3(transform.position.x, pos.y + baseY, transform.position.z);
                break;
        }
    }
}
