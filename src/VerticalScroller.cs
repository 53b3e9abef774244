/*
 * Scrolls a menu vertically under pointer drags. While the pointer is held, the object follows its
 * y delta. A fast release starts inertia that decays to zero. Every frame the content is clamped
 * so its bounds stay past the screen-edge limits. Other menu items read isMoved to ignore a
 * release that ended a drag.
 */
using UnityEngine;

public class VerticalScroller : MonoBehaviour
{
    [HideInInspector]
    public float initialPosY;
    
    public float minBound = -10f;
    public float maxBound = 10f;

    private float SCROLL_SPEED = 0.01f;
    
    private float INERTIA_DURATION = 2f;
    private float MIN_DELTA_POSITION = 0.05f;
    private int MIN_DELTA_POS_AUTOSCROLL = 3;
    
    private float DPI_COEF = 960f;
    
    private bool moved = false;
    private int scrollVelocity = 0;
    
    private float timeTouchPhaseEnded;
    
    private Bounds bounds;
    private Camera hudCam;
    
    void Start() 
    {
        hudCam = Utils.getCamera("HudCam");

        // Starting from the pivot with zero size keeps the pivot inside the bounds.
        bounds = new Bounds(transform.position, Vector3.zero);
        Renderer[] childRenderers = gameObject.GetComponentsInChildren<Renderer>();
        foreach(Renderer r in childRenderers)
        {
            bounds.Encapsulate(r.bounds);
        }
        // The renderers' bounds are in world space; LateUpdate transforms them as local points.
        bounds.SetMinMax(transform.InverseTransformPoint(bounds.min), transform.InverseTransformPoint(bounds.max));

        // The serialized bounds are margins: minBound becomes the world y of the screen bottom
        // plus the margin, and maxBound the world y of the top minus the margin, both at this
        // object's camera distance.
        minBound = hudCam.ScreenToWorldPoint(new Vector3(0f, 0f, CursorUtils.distanceFromCam(this.gameObject, hudCam))).y + minBound;
        maxBound = hudCam.ScreenToWorldPoint(new Vector3(0f, Screen.height, CursorUtils.distanceFromCam(this.gameObject, hudCam))).y - maxBound;
        scrollTo(initialPosY);
    }
    
    private void scrollTo(float posY)
    {
        transform.position = new Vector3(transform.position.x, posY, transform.position.z);
    }
    
    public bool isMoved()
    {
        return moved;
    }
    
    void LateUpdate() 
    {
        if(CursorUtils.hitState() == CursorUtils.HitState.DownNoChange) {
            // Deltas under 0.05 are ignored, so a resting finger does not mark the menu as moved.
            if(Mathf.Abs(CursorUtils.deltaPosition().y) >= MIN_DELTA_POSITION)
            {
                moved = true;
                transform.position += new Vector3(0f, CursorUtils.deltaPosition().y*SCROLL_SPEED, 0f);
            }
        }
        
        if(CursorUtils.hitState() == CursorUtils.HitState.Up) {
            if(Mathf.Abs(CursorUtils.deltaPosition().y) >= MIN_DELTA_POS_AUTOSCROLL)
            {
                // Only a release delta of 3 or more starts inertia; for example, a delta of 5
                // gives a velocity of 400.
                scrollVelocity = (int)(CursorUtils.deltaPosition().y*80f);
                print(scrollVelocity);
            }
            else {
                scrollVelocity = 0;
            }
            timeTouchPhaseEnded = Time.time;
        }
        
        if(CursorUtils.hitState() == CursorUtils.HitState.UpNoChange) {
            moved = false;
            
            if(scrollVelocity != 0)
            {
                // t is 0 at release and Lerp clamps it at 1. With velocity 400, the speed is 200
                // one second after release and 0 from two seconds on.
                float t = (Time.time - timeTouchPhaseEnded)/INERTIA_DURATION;
                
                float frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);
                transform.position += new Vector3(0f, frameVelocity*Time.deltaTime*SCROLL_SPEED, 0f);
                
                if(t >= INERTIA_DURATION) {
                    scrollVelocity = 0;
                }
            }
        }
        
        // If the content's bottom sits above the lower limit it is pulled down, and if its top
        // sits below the upper limit it is pushed up; both stop inertia. Content shorter than the
        // span meets both checks, and the second, which runs last, decides.
        if(transform.TransformPoint(bounds.min).y > minBound)
        {
            float yOffset = transform.TransformPoint(bounds.min).y - minBound;
            transform.position -= new Vector3(0f, yOffset, 0f);
            scrollVelocity = 0;
        }
        if(transform.TransformPoint(bounds.max).y < maxBound)
        {
            float yOffset = maxBound - transform.TransformPoint(bounds.max).y;
            transform.position += new Vector3(0f, yOffset, 0f);
            scrollVelocity = 0;
        }
    }
}
