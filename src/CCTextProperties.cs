/*
 * Keeps a CCText's alpha in step with the alpha of its materials' shadow or outline colour and of
 * an optional vertical colorer. Tweens use iTween ValueTo and call changeAlphaTo by name on each
 * update. In continuous mode, each tween's oncomplete restarts startAlphaTweening, so the alpha
 * swings back and forth. While that mode runs, one-shot tweens and setAlphaTo are ignored. Awake
 * needs a CCText component on the same GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CCTextProperties : MonoBehaviour {
    public CCTextVerticalColorer verticalColorer;
    public bool continuousTweeningAlpha;
    private CCText textField;

    void Awake() {
        textField = gameObject.GetComponent<CCText>();
        // Reapplies the text's current alpha so the materials and colorer match it from the start.
        changeAlphaTo(textField.Color.a);
    }

    private void changeAlphaTo(float alpha) {
        // Clamps to 0..1, so 1.4 becomes 1 and -0.2 becomes 0.
        float a = alpha;
        if (alpha > 1f)
            a = 1;
        else if (alpha < 0) a = 0;
        
        string prop;
        Color color;

        // Reading renderer.materials gives this renderer its own material copies, so other objects
        // sharing those materials are left unchanged.
        foreach (Material mtl in gameObject.renderer.materials) {
            // A material with both properties only has its shadow colour changed; a material with
            // neither is skipped.
            if (mtl.HasProperty("_ShadowColor")) {
                color = mtl.GetColor("_ShadowColor");
                prop = "_ShadowColor";

            } else if (mtl.HasProperty("_OutlineColor")) {
                color = mtl.GetColor("_OutlineColor");
                prop = "_OutlineColor";
            }
            else
                continue;

            color.a = a;
            mtl.SetColor(prop, color);
        }

        if (verticalColorer != null) {
            color = verticalColorer.topColor;
            color.a = a;
            verticalColorer.topColor = color;

            color = verticalColorer.bottomColor;
            color.a = a;
            verticalColorer.bottomColor = color;
        }

        color = textField.Color;
        color.a = a;
        textField.Color = color;
    }
    
    public void startContinuousTweenInOutAlpha(float time) {
        continuousTweeningAlpha = true;
        startAlphaTweening(time);          
    }

    public void startAlphaTweening(float time) {
        if (continuousTweeningAlpha) {
            float currentAlpha = textField.Color.a;
            float nextAlpha = 0f;

            // Picks the opposite end: alpha 0.3 tweens to 1, and alpha 0.8 tweens to 0.
            if (currentAlpha <= 0.5f)
                nextAlpha = 1f;

            // ignoretimescale keeps it running while the game is paused. oncomplete calls back
            // with the same time, looping until continuousTweeningAlpha is cleared.
            iTween.ValueTo(gameObject,
                       iTween.Hash(
					   "ignoretimescale", true,
                       "from", currentAlpha,
                       "to", nextAlpha,
                       "time", time,
                       "onupdatetarget", gameObject,
                       "onupdate", "changeAlphaTo",
                       "easetype", iTween.EaseType.linear,
                       "oncomplete", "startAlphaTweening",
                       "oncompletetarget", gameObject,
                       "oncompleteparams", time
                       )
                       );
        }
    }

    public void tweenOnUpdateCallBack(float newValue) {
        changeAlphaTo(newValue);
    }

    public void stopContinuousTweenInOutAlpha() {
        continuousTweeningAlpha = false;
        // Stops every iTween on this GameObject, not only the alpha loop.
        iTween.Stop(gameObject);
    }

    public void tweenAlphaTo(float alpha, float time, float delay, string callbackFunction, GameObject callbackTarget, Hashtable param) {
        // Ignored while continuous mode runs, so it never competes with the loop.
        if (!continuousTweeningAlpha) {
			
            float currentAlpha = textField.Color.a;

			var tweenParams = new Hashtable{						
				{"ignoretimescale", true},
				{"from", currentAlpha},
				{"to", alpha},
				{"time", time},
				{"onupdatetarget", gameObject},
				{"onupdate", "changeAlphaTo"},
				{"easetype", iTween.EaseType.linear}
			};
			// An empty callback name means no completion callback; oncompleteparams is only added
			// when param is given.
			if(callbackFunction != string.Empty){
				tweenParams.Add("oncomplete", callbackFunction);
				tweenParams.Add("oncompletetarget",   callbackTarget);
				if(param != null){
					tweenParams.Add("oncompleteparams", param);
				}
			}

			// Starts at once only when delay is exactly 0; otherwise the coroutine waits in scaled
			// time, unlike the tween itself.
			if(delay == 0.0f){
				iTween.ValueTo(gameObject,tweenParams);
			}else{
				StartCoroutine(CoroutineTweenAlphaTo(delay, tweenParams));
			}

        }
    }
	
	IEnumerator CoroutineTweenAlphaTo(float delay, Hashtable tweenParams){
		yield return new WaitForSeconds(delay);
		iTween.ValueTo(gameObject,tweenParams);
	}
		

    public void tweenAlphaTo(float alpha, float time) {
		tweenAlphaTo(alpha, time, 0f, string.Empty, null, null);
    }

	 public void tweenAlphaTo(float alpha, float time, float delay) {
		tweenAlphaTo(alpha, time, delay, string.Empty, null, null);
    }

    public void setAlphaTo(float alpha) {
        if (!continuousTweeningAlpha) {
            changeAlphaTo(alpha);
        }
    }

    void OnDestroy() {
        // Stops tweens on this object so none keep calling back into the destroyed component.
        iTween.Stop(gameObject);
    }
}
