/*
 * Shows one goal row: the localized goal name, a tick once the goal is passed, and a
 * progress-against-target line for goals whose data has run equal to "multiple". The goal's
 * parameters come from GoalsData.GOALS_DATA keyed by id, so id must be set before either
 * updateData overload runs. The one-argument overload reads accumulated totals from Configuration.
 * The longer overload adds the just-finished run's values to those totals. resetAndUpdate fades
 * the texts out after three seconds, then onAlphaZero refreshes the row with the one-argument
 * overload and fades it back in.
 */
using UnityEngine;
using System.Collections;

public class Goal : MonoBehaviour
{
    public GameObject checkBox;
    public GameObject tick;
    public CCText goalName;
    public CCText goalDescrtiption;
    public string id;

    void Start()
    {
        // Start gives both texts the smooth material. The end-of-run overload later swaps the name
        // to shadow and outline materials.
        this.goalName.Font = FontLocalizer.getFont();
        this.goalName.renderer.materials = new Material[] { FontLocalizer.getSmooth() };
        this.goalDescrtiption.Font = FontLocalizer.getFont();
        this.goalDescrtiption.renderer.materials = new Material[] { FontLocalizer.getSmooth() };
    }

    public void updateData(bool animateTick)
    {
        // With "as", an entry that isn't a Hashtable gives null, so the id must map to a Hashtable
        // entry.
        Hashtable goalData = GoalsData.GOALS_DATA[id] as Hashtable;

        // The localized name receives the goal's target as its only argument, so one string key
        // serves every target value.
        goalName.Text = Localizer.getString("goalName_" + id, new string[] { goalData["target"].ToString() });

        int target;
        int progress;
        if (Configuration.passedGoal(id))
        {
            if (animateTick)
            {
                tick.SetActive(true);
                // MoveFrom and ScaleFrom start the tick at local (10, 18) at scale 5. After a 1.5
                // s delay it settles into its placed position and scale over 0.5 s.
                iTween.MoveFrom(tick, new Hashtable()
                {
                    {"x", 10},
                    {"y", 18},
                    {"islocal", true},
                    {"time", 0.5f},
                    {"delay", 1.5f},
                    {"easetype", "easeInQuint"}
                });

                iTween.ScaleFrom(tick, new Hashtable()
                {
                    {"x", 5},
                    {"y", 5},
                    {"islocal", true},
                    {"time", 0.5f},
                    {"delay", 1.5f},
                    {"easetype", "easeInQuint"}
                });
            }
            else
            {
                tick.SetActive(true);
            }

            goalDescrtiption.Text = string.Empty;
        }
        else
        {
            tick.SetActive(false);

            // Compute if it's a game with a goal
            if ((string)goalData["run"] == "multiple")
            {
                // An unboxing cast, so "target" must be stored as a boxed int.
                target = (int)goalData["target"];
                progress = 0;

                // An action or type with no matching case leaves progress at 0, so the row reads 0
                // against the target.
                switch ((string)goalData["action"])
                {
                    case "run":
                        progress = Configuration.distanceMultipleRuns();
                        break;

                    case "collect":
                        switch ((string)goalData["type"])
                        {
                            case "cherries":
                                progress = Configuration.cherriesMultipleRuns();
                                break;

                            case "green_cherries":
                                progress = Configuration.greenCherriesMultipleRuns();
                                break;

                            case "magnets":
                                progress = Configuration.magnetsMultipleRuns();
                                break;
                        }
                        break;

                    case "use":
                        switch ((string)goalData["type"])
                        {
                            case "flashes":
                                progress = Configuration.flashesMultipleRuns();
                                break;
                        }
                        break;

                    case "score":
                        progress = Configuration.scoreMultipleRuns();
                        break;
                }

                // The progress string gets the progress first and the target second.
                goalDescrtiption.Text = Localizer.getString("goals_progress", new string[] { progress.ToString(), target.ToString() });
            }
            else
            {
                goalDescrtiption.Text = string.Empty;
            }
        }
    }

    /** Used when we go back from the game to update the goals */
    public void updateData(bool animateTick, int distancePassed, int cherries, int redCherries, int greenCherries, int magnets, int usedMelons, int usedFlashes, int maxDistanceNoCherries, int maxCombos)
    {
        Hashtable goalData = GoalsData.GOALS_DATA[id] as Hashtable;

        this.goalName.Font = FontLocalizer.getFont();
        // Unlike Start, this overload reapplies the font and gives the name shadow and outline
        // materials.
        this.goalName.renderer.materials = new Material[] { FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black) };
        goalName.Text = Localizer.getString("goalName_" + id, new string[] { goalData["target"].ToString() });

        // Uses the two-argument LevelUtils.score, with no multiplier argument, unlike the HUD's
        // three-argument call.
        int score = LevelUtils.score(distancePassed, cherries);

        int target;
        int progress;
        if (Configuration.passedGoal(id))
        {
            if (animateTick)
            {
                tick.SetActive(true);
                iTween.MoveFrom(tick, new Hashtable()
                {
                    {"x", 10},
                    {"y", 18},
                    {"islocal", true},
                    {"time", 0.5f},
                    {"delay", 1.5f},
                    {"easetype", "easeInQuint"}
                });

                iTween.ScaleFrom(tick, new Hashtable()
                {
                    {"x", 5},
                    {"y", 5},
                    {"islocal", true},
                    {"time", 0.5f},
                    {"delay", 1.5f},
                    {"easetype", "easeInQuint"}
                });
            }
            else
            {
                tick.SetActive(true);
            }

            goalDescrtiption.Text = string.Empty;
        }
        else
        {
            tick.SetActive(false);

            // Compute if it's a game with a goal
            if ((string)goalData["run"] == "multiple")
            {
                target = (int)goalData["target"];
                progress = 0;

                switch ((string)goalData["action"])
                {
                    // Have to add because we didn't store these values in prefs yet due to the game ending maybe
                    case "run":
                        // The run's values are added to the stored totals. For example, 300 m this
                        // run plus 1200 m stored shows 1500.
                        progress = distancePassed + Configuration.distanceMultipleRuns();
                        break;

                    case "collect":
                        switch ((string)goalData["type"])
                        {
                            case "cherries":
                                progress = cherries + Configuration.cherriesMultipleRuns();
                                break;

                            case "green_cherries":
                                progress = greenCherries + Configuration.greenCherriesMultipleRuns();
                                break;

                            case "magnets":
                                progress = magnets + Configuration.magnetsMultipleRuns();
                                break;
                        }
                        break;

                    case "use":
                        switch ((string)goalData["type"])
                        {
                            case "flashes":
                                progress = usedFlashes + Configuration.flashesMultipleRuns();
                                break;
                        }
                        break;

                    case "score":
                        progress = score + Configuration.scoreMultipleRuns();
                        break;
                }

                goalDescrtiption.Text = Localizer.getString("goals_progress", new string[] { progress.ToString(), target.ToString() });
            }
            else
            {
                goalDescrtiption.Text = string.Empty;
            }
        }
    }

    /// <summary>
    /// A coroutine, so callers must run it with StartCoroutine. After 3 s it hides the tick and
    /// fades both texts to alpha 0 over 1 s. Only the name fade carries the onAlphaZero callback.
    /// </summary>
    public IEnumerator resetAndUpdate()
    {
        yield return new WaitForSeconds(3);

        tick.SetActive(false);

        CCTextProperties nameProps = goalName.gameObject.GetComponent<CCTextProperties>();
        nameProps.tweenAlphaTo(0, 1, 0, "onAlphaZero", gameObject, null);

        CCTextProperties descProps = goalDescrtiption.gameObject.GetComponent<CCTextProperties>();
        descProps.tweenAlphaTo(0, 1);
    }

    void onAlphaZero()
    {
        // Refreshes from the stored Configuration totals, without animating the tick, then fades
        // both texts back to full alpha over 1 s.
        updateData(false);

        CCTextProperties nameProps = goalName.GetComponent<CCTextProperties>();
        nameProps.tweenAlphaTo(1, 1);

        CCTextProperties descProps = goalDescrtiption.GetComponent<CCTextProperties>();
        descProps.tweenAlphaTo(1, 1);
    }

    public void enable(bool status)
    {
        // Only false has an effect. It hides the tick, both texts and the checkbox.
        if (status)
        {

        }
        else
        {
            tick.SetActive(false);
            goalName.gameObject.SetActive(false);
            goalDescrtiption.gameObject.SetActive(false);
            checkBox.SetActive(false);
        }
    }
}
