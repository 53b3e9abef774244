using UnityEngine;

public class DrawSampleVecs : MonoBehaviour {

    /// <summary>
    /// Bright lines of length 2 show this object's local axes. Dimmer lines of length 1 show the
    /// world axes, all drawn from the object's position.
    /// </summary>
    void OnDrawGizmos()
    {
        Color c;

        c = Color.green;

        DrawHelperAtCenter(transform.up, c, 2);

        // Dimming green from 1 to 0.5 tells the world axis apart from the local one.
        c.g -= 0.5f;

        DrawHelperAtCenter(Vector3.up, c, 1);

        c       = Color.blue;

        DrawHelperAtCenter(transform.forward, c, 2);

        c.b     -= 0.5f;

        DrawHelperAtCenter(Vector3.forward, c, 1);

        c       = Color.red;

        DrawHelperAtCenter(transform.right, c, 2);

        c.r     -= 0.5f;

        DrawHelperAtCenter(Vector3.right, c, 1);
    }

    void DrawHelperAtCenter(Vector3 direction, Color color, float scale)
    {
        Gizmos.color    = color;

        Vector3 destPos = transform.position + direction * scale;

        Gizmos.DrawLine(transform.position, destPos);
    }
}
