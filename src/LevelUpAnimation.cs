/*
 * Plays the level-up effect, then destroys its object. The sign pulses ping-pong toward scale
 * every time seconds. A second tween on this object acts as a timer for timeToStayAlive.
 * DestroyAnimation then stops the pulse and the particles, shrinks the sign to zero, and destroys
 * the object.
 */
using UnityEngine;
using System.Collections;

public class LevelUpAnimation : MonoBehaviour
{
    public GameObject lvlUpSign;
    public ParticleEmitter bigSunParticles;

    public float time = 0.25f;
    public float timeToStayAlive = 3.0f;
    public float timeToDisappear = 0.5f;

    public Vector3 scale = new Vector3(1, 1, 1);
    private float timeAlive = 0;

    void Start()
    {
        iTween.ScaleTo(lvlUpSign, new Hashtable()
		{
			{"time",time},
			{"scale",scale},
			{"easeType","linear"},
			{"loopType", "pingPong"}
        });

        // This tween is given no target scale and is used only for its onComplete timing.
        iTween.ScaleTo(gameObject, new Hashtable()
		{
			{"time",timeToStayAlive},
			{"easeType","linear"},
            {"onComplete", "DestroyAnimation"}, 
            {"onCompleteTarget", gameObject}
        });
    }

    void DestroyAnimation()
    {
        // The pulse must stop first, or the looping ping-pong tween would fight the shrink.
        iTween.Stop(lvlUpSign);
        bigSunParticles.emit = false;

        iTween.ScaleTo(lvlUpSign, new Hashtable()
		{
			{"time",timeToDisappear},
			{"scale",Vector3.zero},
			{"easeType","linear"},
            {"onComplete", "DestroyGameObject"}, 
            {"onCompleteTarget", gameObject}
        });
    }

    void DestroyGameObject()
    {
        Destroy(gameObject);
    }
}
