/*
 * Plays a banner in stages: AnimateHighscore drops the background in from animateFromToY above,
 * its iTween completion calls AnimateHighscoreLetters, and that coroutine spins each letter to
 * zero rotation with a staggered delay, waits, then moves the banner up. ResetAnimation then
 * restores the letters' rotations and the start position and hides everything. isAnimating blocks
 * overlapping runs until that reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class NewHighScoreAnimation : MonoBehaviour
{
    public GameObject lettersParent;
    public GameObject[] highScoreLetters;
    public float animateFromToY = 6;
    public float timeForBackgroundAnimation = 0.5f;
    public float timeForLetterAnimation = 0.5f;
    public float delayForNextLetter = 0.1f;
    public float timeToStayAlive = 1;


    private Vector3 startingPosition;

    private Quaternion[] lettersRotations; 
    bool isAnimating;
    // Use this for initialization
    void Awake()
    {
        // Caches the resting position and letter rotations that ResetAnimation puts back.
        startingPosition = transform.position;
        lettersRotations = new Quaternion[highScoreLetters.Length];
        for (int i = 0; i < highScoreLetters.Length; i++)
        {
            lettersRotations[i] = highScoreLetters[i].transform.rotation;
        }
    }


    public void AnimateHighscore()
    {
        if (isAnimating)
            return;

        isAnimating = true;
        gameObject.SetActive(true);
        iTween.MoveFrom(gameObject, iTween.Hash("time", timeForBackgroundAnimation, "y", transform.position.y + animateFromToY, "OnComplete", "AnimateHighscoreLetters", "OnCompleteTarget", gameObject));
    }

    void AnimateHighscoreLetters()
    {
        lettersParent.SetActive(true);
        StartCoroutine(AnimateNewHighscore());
    }

    IEnumerator AnimateNewHighscore()
    {
        for (int i = 0; i < highScoreLetters.Length; i++)
        {
            GameObject ob = highScoreLetters[i];
            iTween.RotateTo(ob, iTween.Hash("time", timeForLetterAnimation, "rotation", Vector3.zero, "delay", i * delayForNextLetter, "easeType","easeOutElastic"));
        }

        // With the defaults this waits 0.5 + 0.1 + 1 = 1.6 s, counted from the start of the letter
        // tweens.
        yield return new WaitForSeconds(timeForLetterAnimation + delayForNextLetter + timeToStayAlive);

        iTween.MoveTo(gameObject, iTween.Hash("time", timeForBackgroundAnimation, "y", transform.position.y + animateFromToY, "OnComplete", "ResetAnimation", "OnCompleteTarget", gameObject));
    }

    void ResetAnimation()
    {
        for (int i = 0; i < highScoreLetters.Length; i++)
        {
            // Stops any unfinished letter tween before restoring the rotation, so the tween cannot
            // overwrite the reset.
            iTween.Stop(highScoreLetters[i]);
            highScoreLetters[i].transform.rotation = lettersRotations[i];
        }
        transform.position = startingPosition;
        lettersParent.SetActive(false);
        gameObject.SetActive(false);
        isAnimating = false;
    }
}
