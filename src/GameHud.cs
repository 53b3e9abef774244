/*
 * Drives the in-game HUD. It refreshes the score, cherry and distance labels, reports a new
 * highscore once per run, and handles the pause and lightning buttons that Start registers through
 * InteractionUtils. A pause goes through onPause, which opens the pause popup with the run's
 * stats. Closing that popup starts the countdown, and only the countdown's completion resumes the
 * level and the music. The lightning button clears canTurbo, which stays false until resetTurbo
 * runs, either from fillTurbo's Invoke or from a direct call. Each icon blinks through two iTween
 * scale tweens whose completion callbacks start each other, and enableLightning or enableMagnet
 * stops the loop.
 */
using UnityEngine;
using System.Collections;

public class GameHud : MonoBehaviour
{
    public LevelController levelController;
    public CCText scoreLabel;
    public CCText cherriesLabel;
    public CCText metersLabel;
    public TextMesh currentModuleText;
    public StartCountDown countDownScr;
    public NewHighScoreAnimation newHighscoreScript;
    public GameObject pauseButton;
    // Powers
    public GameObject lightningButton;
    public GameObject boltIcon;
    public GameObject boltOverlay;
    public GameObject boldEffect;
    public GameObject magnetIcon;
    public FriendScore friendScore;

    /// <summary>
    /// Guards the lightning button against a second use. onLightningPressed clears it and only
    /// resetTurbo sets it back to true.
    /// </summary>
    bool canTurbo = true;

    /// <summary>
    /// Read once in Start, so every score this run is compared with the highscore stored when the
    /// HUD started, not one updated during play.
    /// </summary>
    int currentHighscore;
    /// <summary>
    /// Latch that makes checkForNewHighscore fire at most once for this HUD instance.
    /// </summary>
    bool hadNewHighscore;
    int currentScore;

    void Start()
    {
        boltIcon.SetActive(false);
        magnetIcon.SetActive(false);

        currentHighscore = Configuration.highestScore();

        // The callbacks are method names on this gameObject, and the HudCam camera does the hit
        // testing. OnDestroy unregisters both buttons.
        InteractionUtils.addObject(pauseButton, "onPause", gameObject, Utils.getCamera("HudCam"));
        InteractionUtils.addObject(lightningButton, "onLightningPressed", gameObject, Utils.getCamera("HudCam"));
    }

    public void gameStarted()
    {
        gameObject.SetActive(true);
        friendScore.gameStarted();
    }

    public void OnApplicationPause(bool pauseState)
    {
        // Only the going-to-background case is handled, so coming back to the app never unpauses
        // by itself; the player resumes through the popup and the countdown.
        if (pauseState)
        {
            if (!levelController.paused)
            {
                onPause();
            }
        }
    }

    void onPause()
    {
        // Pausing is ignored while any iTween runs on the countdown object, so a pause can't start
        // during the resume countdown.
        if (!levelController.paused && iTween.Count(countDownScr.gameObject) == 0)
        {
            SoundManager.playButton();
            levelController.pause(true);
            BackgroundMusic.instance.pauseMusic(true);
            PopupManager.instance.hudCam = Utils.getCamera("HudCam");
            // Distance and the longest cherry-free distance are cut to int. The last two arguments
            // name onPausePopupClosed on this object as the close callback.
            PopupManager.instance.showPausePopup((int)levelController.distancePassed,
                levelController.cherries, levelController.redCherries, levelController.greenCherries, levelController.magnets, levelController.usedMelons, levelController.usedFlashes, (int)levelController.maxDistanceNoCherries, levelController.maxCombos,
                "onPausePopupClosed", gameObject);
        }
    }

    public void onPausePopupClosed()
    {
        // Resume is not immediate. The countdown runs first, and its completion target
        // onPauseCountDownFinished unpauses the level and the music.
        startCountDown("onPauseCountDownFinished", gameObject);
    }

    public void onPauseCountDownFinished()
    {
        levelController.pause(false);
        BackgroundMusic.instance.pauseMusic(false);
    }

    public void animateNewHighscore()
    {
        newHighscoreScript.AnimateHighscore();
    }

    void onLightningPressed()
    {
        // All five conditions must hold: tutorial passed, no magnet or lightning active, canTurbo
        // still true, and at least one stored lightning.
        if (Configuration.tutorialPassed() &&
            !MagnetContoller.instance.hasMagnet &&
            !LightningController.instance.hasLightning &&
                        canTurbo &&
            Configuration.lightnings() > 0)
        {
            canTurbo = false;
            levelController.gotLightning();
            // Drops the overlay's _Cutoff near zero. fillTurbo later animates it back up to 1.
            boltOverlay.renderer.material.SetFloat("_Cutoff", 0.01f);
        }
    }

    public void enableLightning(bool status)
    {
        // Resets the scale and stops the tweens before toggling, so a blink stopped mid-cycle
        // doesn't leave the icon shrunk.
        boltIcon.transform.localScale = new Vector3(1, 1, 1);
        iTween.Stop(boltIcon);

        boltIcon.SetActive(status);
    }

    public void fillTurbo()
    {
        // Two clocks of the same length run here. Invoke re-enables the button through resetTurbo,
        // and the ValueTo raises _Cutoff linearly from 0.01 to 1 through onfillTurboTimerUpdate.
        Invoke("resetTurbo", LightningController.FILL_TURBO_TIME);

        iTween.ValueTo(boltOverlay, new Hashtable()
        {
            {"name", "fillTurbo"},
            {"from", 0.01f}, 
            {"to", 1f},
            {"time", LightningController.FILL_TURBO_TIME},
            {"delay", 0},
            {"easetype", "linear"},
            {"oncomplete", "onfillTurboTimerComplete"}, 
            {"oncompletetarget", gameObject}, 
            {"onupdate", "onfillTurboTimerUpdate"}, 
            {"onupdatetarget", gameObject}
        });

        // The particle effect starts at local y -1 and rises to 1 in one second less than the fill
        // time. Its emission stops when the fill tween completes.
        boldEffect.transform.localPosition = new Vector3(0, -1, -0.2f);
        boldEffect.particleEmitter.emit = true;
        iTween.MoveTo(boldEffect, new Hashtable()
        {
            {"y", 1},
            {"time", LightningController.FILL_TURBO_TIME - 1},
            {"islocal", true},
            {"easetype", "linear"}
        });
    }

    void onfillTurboTimerComplete()
    {
        print("onfillTurboTimerComplete");
        boldEffect.particleEmitter.emit = false;
    }

    void onfillTurboTimerUpdate(float val)
    {
        boltOverlay.renderer.material.SetFloat("_Cutoff", val);
    }

    public void resetTurbo()
    {
        resetTurbo(false);
    }

    /// <summary>
    /// With stopTween true, the fill tween on boltOverlay is stopped first. The parameterless
    /// overload, which the Invoke targets, leaves running tweens alone.
    /// </summary>
    public void resetTurbo(bool stopTween)
    {
        if (stopTween)
        {
            iTween.Stop(boltOverlay);
        }

        canTurbo = true;
        // _Cutoff 1 is the same end value the fill tween reaches.
        boltOverlay.renderer.material.SetFloat("_Cutoff", 1);
        boldEffect.particleEmitter.emit = false;
    }

    public void lightningStartBlink()
    {
        lightningStartScaleUp();
    }

    /// <summary>
    /// Shrinks the icon by 0.3 on each axis from its current scale over 0.2 s. Despite its name,
    /// onLightningScaledUp then grows it back by 0.3, so a scale of 1 goes 1 → 0.7 → 1 in an
    /// endless loop.
    /// </summary>
    void lightningStartScaleUp()
    {
        iTween.ScaleTo(boltIcon, new Hashtable()
        {
            {"x", boltIcon.transform.localScale.x - 0.3f},
            {"y", boltIcon.transform.localScale.y - 0.3f},
            {"z", boltIcon.transform.localScale.z - 0.3f},
            {"time", 0.2},
            {"easetype", "easeInBack"},
            {"onComplete", "onLightningScaledUp"},
            {"onCompleteTarget", gameObject}
        });
    }

    void onLightningScaledUp()
    {
        lightningStartScaleDown();
    }

    void lightningStartScaleDown()
    {
        iTween.ScaleTo(boltIcon, new Hashtable()
        {
            {"x", boltIcon.transform.localScale.x + 0.3f},
            {"y", boltIcon.transform.localScale.y + 0.3f},
            {"z", boltIcon.transform.localScale.z + 0.3f},
            {"time", 0.2},
            {"easetype", "easeOutElastic"},
            {"onComplete", "onLightningScaledDown"},
            {"onCompleteTarget", gameObject}
        });
    }

    void onLightningScaledDown()
    {
        lightningStartScaleUp();
    }

    /// <summary>
    /// Same reset-then-toggle order as enableLightning, applied to the magnet icon.
    /// </summary>
    public void enableMagnet(bool status)
    {
        magnetIcon.transform.localScale = new Vector3(1, 1, 1);
        iTween.Stop(magnetIcon);

        magnetIcon.SetActive(status);
    }

    public void magnetStartBlink()
    {
        magnetStartScaleUp();
    }

    void magnetStartScaleUp()
    {
        // Mirrors the lightning blink: minus 0.3 with easeInBack, then plus 0.3 with
        // easeOutElastic, looping through the two callbacks.
        iTween.ScaleTo(magnetIcon, new Hashtable()
        {
            {"x", magnetIcon.transform.localScale.x - 0.3f},
            {"y", magnetIcon.transform.localScale.y - 0.3f},
            {"z", magnetIcon.transform.localScale.z - 0.3f},
            {"time", 0.2},
            {"easetype", "easeInBack"},
            {"onComplete", "onMagnetScaledUp"},
            {"onCompleteTarget", gameObject}
        });
    }

    void onMagnetScaledUp()
    {
        magnetStartScaleDown();
    }

    void magnetStartScaleDown()
    {
        iTween.ScaleTo(magnetIcon, new Hashtable()
        {
            {"x", magnetIcon.transform.localScale.x + 0.3f},
            {"y", magnetIcon.transform.localScale.y + 0.3f},
            {"z", magnetIcon.transform.localScale.z + 0.3f},
            {"time", 0.2},
            {"easetype", "easeOutElastic"},
            {"onComplete", "onMagnetScaledDown"},
            {"onCompleteTarget", gameObject}
        });
    }

    void onMagnetScaledDown()
    {
        magnetStartScaleUp();
    }

    public void updateCherries(int amount)
    {
        cherriesLabel.Text = amount.ToString();
    }

    public void updateDistance(float distancePassed)
    {
        // The label shows the truncated argument, so 123.8 becomes "123m".
        metersLabel.Text = ((int)distancePassed).ToString() + "m";

        // The score uses the controller's own distance, cherries and multiplier, not the argument.
        // That same value goes to the label, the friend comparison and the highscore check.
        currentScore = LevelUtils.score((int)levelController.distancePassed, levelController.cherries, levelController.multiplier);
        scoreLabel.Text = currentScore.ToString();
        friendScore.updateScore(currentScore);

        checkForNewHighscore(currentScore);
    }

    /// <summary>
    /// This overload passes a completion callback through. The parameterless one below passes none.
    /// </summary>
    public void startCountDown(string complete, GameObject target)
    {
        countDownScr.startCountDown(complete, target);
    }

    public void startCountDown()
    {
        countDownScr.startCountDown(null, null);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape, the Android back key, opens the pause popup only when the level isn't
            // already paused.
            if (!levelController.paused)
            {
                onPause();
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (levelController.paused && PopupManager.isPopupActive())
            {
                PopupManager.instance.clearPopups();
            }
        }
    }

    void checkForNewHighscore(int currentScore)
    {
        // Once latched, later score updates return at once.
        if (hadNewHighscore)
        {
            return;
        }

        if (currentScore > currentHighscore)
        {
            hadNewHighscore = true;
            // The animation needs a positive stored highscore. With a stored 0, a score of 5 still
            // sets the latch, but nothing animates.
            if (Configuration.highestScore() > 0)
            {
                animateNewHighscore();
            }
        }
    }

    public void OnDestroy()
    {
        // Removes the button registrations made in Start.
        InteractionUtils.removeObject(pauseButton);
        InteractionUtils.removeObject(lightningButton);
    }
}
