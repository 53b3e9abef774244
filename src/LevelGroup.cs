/*
 * Shows the player's level and a progress bar. setupLevel resets the bar's x scale to 0, then
 * tweens it to LevelUtils.getPartLevel(). It runs from Start and again from GoalsPopup, replaying
 * the fill.
 */
using UnityEngine;
using System.Collections;

public class LevelGroup : MonoBehaviour
{
    public CCText levelText;
    public GameObject bar;

	void Start ()
    {
        setupLevel();
	}

    public void setupLevel()
    {
        this.levelText.Font = FontLocalizer.getFont();
        this.levelText.renderer.materials = new Material[] { FontLocalizer.getSmooth() };
        levelText.Text = Localizer.getString("mainMenu_level", new string[] { LevelUtils.getRealLevel().ToString() });
        bar.transform.localScale = new Vector3(0, 1, 1);
        iTween.ScaleTo(bar, new Hashtable()
        {
            {"x", LevelUtils.getPartLevel()},
            {"delay", 0.5f},
            {"time", 1},
            {"easetype", "easeOutSine"}
        });

    }
}
