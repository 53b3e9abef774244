/*
 * Tests a run in the game scene: starting from the title screen, the bug runs forward, and
 * pickups, cherries and obstacles are placed ahead of it in chosen lanes to set off power-ups,
 * combos, the continue popup and the end of the run. Until steps the engine frame by frame until a
 * condition holds, and the Level and Bug properties read the running LevelController. Some tests
 * change static values of Configuration, Module or Time, and these are put back in finally blocks
 * or in Dispose so later tests start from the defaults.
 */
using System;
using System.Collections.Generic;
using GameHost;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RunTests : GameTest, IDisposable
{
	/// <summary>
	/// The LevelController of the current game scene; it only exists once Begin has loaded the
	/// scene.
	/// </summary>
	static LevelController Level { get { return LevelController.instance; } }
	static Vector3 Bug { get { return Level.character.transform.position; } }

	/// <summary>
	/// Time.timeScale is static and is set to 4 by one test, so it is reset here before the base
	/// class disposes the rest.
	/// </summary>
	void IDisposable.Dispose()
	{
		Time.timeScale = 1f;
		Dispose();
	}

	/// <summary>To GameScene, tap to play, and on through the camera's move to the run.</summary>
	void Begin(bool tutorialPassed = true)
	{
		// The seed is set after start so the placement of sections and pickups is the same on each
		// run.
		Program.Start(prefsFolder);
		UnityEngine.Random.seed = 1;
		Configuration.tutorialPassed(tutorialPassed);
		// 3 s reach the game scene, and 1.6 s after the tap let the camera finish moving into
		// position.
		Engine.Run(3);
		Commands.Run("tap TapToPlay");
		Engine.Run(1.6f);
	}

	static void Until(Func<bool> condition, float seconds)
	{
		// Steps at 60 frames per second until the condition holds, so 1.5 s allow 90 steps; the
		// condition is checked once more after the loop so a timeout fails with the wait named.
		for (int i = Mathf.CeilToInt(seconds * 60); i > 0 && !condition(); i--) Engine.Step();
		Assert.True(condition(), "not within " + seconds + " s");
	}

	/// <summary>A pickup or obstacle this many metres ahead of the bug, in a lane (0 left, 1 middle, 2 right).</summary>
	static GameObject Ahead(GameObject prefab, float metres, int lane = 1)
	{
		// lane − 1 gives x −1, 0 or 1 for the left, middle and right lanes, and z is counted from
		// the bug's current position.
		return (GameObject)Object.Instantiate(prefab, new Vector3(lane - 1, 0, Bug.z + metres), Quaternion.identity);
	}

	/// <summary>
	/// The first obstacle prefab of any Module in the scene, used as an obstacle that stops the
	/// run.
	/// </summary>
	static GameObject Rock { get { return ((Module)Object.FindObjectOfType<Module>()).obstaclesPrefabs[0]; } }

	static List<string> Placed()
	{
		List<Module> modules = new List<Module>();
		// Only modules below y 100 are counted, sorted by z so the list reads from behind the bug
		// to ahead of it.
		foreach (Module m in Object.FindObjectsOfType(typeof(Module))) if (m.transform.position.y < 100) modules.Add(m);
		modules.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
		return modules.ConvertAll(m => m.name);
	}

	[Fact]
	public void ARunEndsAtAnObstacleWithItsStatsStoredAndTheEndGamePopupThatPromptsAReviewFromTheSecondRun()
	{
		Begin();
		Configuration.cherries(100);
		Configuration.totalGames(2);
		Configuration.highestScore(30);
		// The run passes "Collect 500 cherries in total" and, with it, a level.
		Configuration.cherriesMultipleRuns(500);
		// XP_PER_LEVEL − 1 passed goals leave the player one goal short of a level, so the cherry
		// goal passed in this run raises it.
		for (int goal = 1; goal < Configuration.XP_PER_LEVEL; goal++) LevelUtils.passedLevel();
		Until(() => Shown("ContinuePopup(Clone)"), 30);
		float distance = Level.distancePassed;
		// With no save used yet, the continue offer costs 6 melons.
		Assert.Equal(6, Commands.Find("ContinuePopup(Clone)").GetComponent<ContinuePopup>().priceMelons);

		Until(() => Shown("EndGamePopup(Clone)"), 6);
		Engine.Step();
		// Once the end game popup shows, the distance no longer grows.
		Assert.Equal(distance, Level.distancePassed);
		// The score stored and shown is metres plus cherries, without the level multiplier.
		int metres = (int)distance, score = metres + Level.cherries;
		// The run's cherries are added to the 100 stored before it, and the total game count goes
		// from 2 to 3.
		Assert.Equal(100 + Level.cherries, Configuration.cherries());
		Assert.Equal(3, Configuration.totalGames());
		Assert.Equal(metres, Configuration.totalDistance());
		Assert.Equal(metres, Configuration.longestRun());
		Assert.Equal(score, Configuration.highestScore());
		Assert.Equal(Level.cherries, Configuration.cherriesMultipleRuns());
		Assert.Contains("distanceText: " + metres + " m", Commands.Screen());
		Assert.Contains("scoreText: " + score, Commands.Screen());
		Assert.Contains(Debug.History, l => l.StartsWith("ADS_ENABLED"));
		Assert.Contains(Debug.History, l => l.StartsWith("Etcetera askForReview") && l.Contains(Localizer.getString("pleaseReview")));
		Assert.True(Shown("androidIcon") && !Shown("iosIcon"));
		// The level up sign appears 1.1 s after the popup and is gone again 5 s later.
		Engine.Run(1.1f);
		Assert.True(Shown("lvlUpSign"));
		Commands.Run("tap shareButton");
		Engine.Run(5);
		Assert.False(Shown("lvlUpSign"));
		Assert.Contains("goalName: Score 5000 points in one run", Commands.Screen());
		Assert.Contains(Debug.History, l => l.StartsWith("NativeShare ShareImageAndText " + System.IO.Path.Combine(prefsFolder, "endgameshareshot.png")));
		// The first end of run only asks for a review; the prompt itself is logged after the
		// second end of run.
		Assert.DoesNotContain(Debug.History, l => l.StartsWith("Etcetera review prompt"));

		Commands.Run("tap tryAgainButton");
		// A rock 2 m ahead ends the new run quickly.
		Ahead(Rock, 2);
		Until(() => Shown("EndGamePopup(Clone)"), 10);
		Engine.Step();
		Assert.Contains(Debug.History, l => l.StartsWith("Etcetera review prompt: " + Localizer.getString("pleaseReview")));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ASaveCostsMelonsLessPerUpgradeAndTheRunGoesOnAfterTheCountdown()
	{
		Begin();
		// With saveMeCost at level 2, a save costs 4 of the 8 melons.
		Configuration.melons(8);
		Configuration.upgrade("saveMeCost", 2);
		Ahead(Rock, 2);
		Until(() => Shown("ContinuePopup(Clone)"), 2);
		Commands.Run("tap saveMeButton");
		Assert.Equal(4, Configuration.melons());
		Assert.Equal(1, Level.saveMeUsed);
		Assert.Equal(4, Level.usedMelons);
		Assert.False(Shown("ContinuePopup(Clone)"));

		float distance = Level.distancePassed;
		// The countdown after a save keeps the bug still for 2 s; by 3 s it runs on and covers
		// more than a metre.
		Engine.Run(2);
		Assert.Equal(distance, Level.distancePassed);
		Engine.Run(1);
		Assert.True(Level.distancePassed > distance + 1);
		Assert.False(Shown("EndGamePopup(Clone)"));
	}

	[Fact]
	public void PauseStopsTheRunAndItsTimersUntilTheResumeCountdownEnds()
	{
		Begin();
		Ahead(Prefabs.instance.magnetPrefab, 1);
		Until(() => MagnetContoller.instance.hasMagnet, 1);
		Commands.Run("key escape");
		Assert.True(Shown("PausePopup(Clone)"));
		Assert.Contains("goalName: Run 500 m in one run", Commands.Screen());
		float distance = Level.distancePassed;
		// 12 s of pause leave the distance the same and do not end the magnet.
		Engine.Run(12);
		Assert.Equal(distance, Level.distancePassed);

		Commands.Run("tap resumeButton");
		// The resume countdown still holds the run paused after 2 s and lets it go by 3 s.
		Engine.Run(2);
		Assert.True(Level.paused);
		Engine.Run(1);
		Assert.False(Level.paused);
		Assert.True(Level.distancePassed > distance);
		Assert.True(MagnetContoller.instance.hasMagnet);

		// Going to the background during a run opens the pause popup and logs the exit event.
		Commands.Run("background");
		Assert.True(Shown("PausePopup(Clone)"));
		Assert.Contains("Flurry logEvent Exit {Screen=Main Screen}", Debug.History);
	}

	[Fact]
	public void TurboFromTheHudButtonUsesAStoredLightningAndRefillsAfterIt()
	{
		Begin();
		Configuration.lightnings(2);
		Commands.Run("tap lightningButton");
		Assert.Equal(1, Configuration.lightnings());
		Assert.Equal(1, Level.usedFlashes);
		// Turbo widens the camera to 90° and more than 5.5 m are covered in its first second.
		Assert.Equal(90f, Level.mainCamera.fieldOfView);
		Assert.True(Shown("boltIcon"));
		float distance = Level.distancePassed;
		Engine.Run(1);
		Assert.True(Level.distancePassed - distance > 5.5f);

		// After 5.5 s in all the turbo is over, the field of view is back at 60° and the bolt
		// effect is emitting again.
		Engine.Run(4.5f);
		Assert.False(LightningController.instance.hasLightning);
		Assert.Equal(60f, Level.mainCamera.fieldOfView);
		Assert.False(Shown("boltIcon"));
		Assert.True(Commands.Find("boldEffect").particleEmitter.emit);
	}

	[Fact]
	public void SectionsComeTutorialFirstThenEasyThenNormalWithATransitionEveryTypeChange()
	{
		Begin(false);
		try
		{
			float distance = Level.distancePassed;
			Engine.Run(1);
			// The run starts at about 2.8 m per second.
			Assert.Equal(2.8f, Level.distancePassed - distance, 1);
			Until(() => Placed().Count == 2, 5);
			Assert.Equal(new[] { "moduleStart", "moduleTutorial_1" }, Placed());
			// The tutorial counts as passed once the bug has covered at least 40 m, and then the
			// easy sections follow.
			Until(() => Configuration.tutorialPassed(), 14);
			Assert.True(Level.distancePassed >= 40);
			Assert.Equal(new[] { "moduleTutorial_1", "moduleEasy_1" }, Placed());

			// EASY_MODE 0 makes the next section a normal one.
			Configuration.EASY_MODE = 0;
			Until(() => Placed().Contains("module_1"), 8);
			Assert.Equal(new[] { "moduleEasy_1", "module_1" }, Placed());
			// A change distance of 50 brings a transition section soon after the switch to normal
			// sections.
			Configuration.MODULE_TYPE_CHANGE_DISTANCE = 50;
			Until(() => Placed().Contains("moduleTransition"), 8);
			Assert.Equal(new[] { "module_1", "moduleTransition" }, Placed());
			Assert.Empty(Engine.Exceptions);
		}
		finally
		{
			// These static values would stay changed for later tests, so they are put back to 1000
			// and 150.
			Configuration.EASY_MODE = 1000;
			Configuration.MODULE_TYPE_CHANGE_DISTANCE = 150;
		}
	}

	[Fact]
	public void TheScoreIsMetresAndCherriesTimesTheLevelThatPassedGoalsRaise()
	{
		StartToTitle();
		// XP_PER_LEVEL passed goals raise the level from 1 to 2.
		for (int goal = 0; goal < Configuration.XP_PER_LEVEL; goal++) LevelUtils.passedLevel();
		Assert.Equal(2, LevelUtils.getRealLevel());
		LevelUtils.passedLevel();
		// One more goal is 1 / XP_PER_LEVEL of the way to the next level.
		Assert.Equal(1f / Configuration.XP_PER_LEVEL, LevelUtils.getPartLevel(), 3);
		// The summary's score has no multiplier; the HUD's has.
		Assert.Equal(120, LevelUtils.score(100, 20));
		PlayerPrefs.Save();

		// The level is saved first so the next launch starts the run with the multiplier 2.
		Begin();
		Engine.Run(3);
		Assert.Equal(2, Level.multiplier);
		// The HUD's score is (metres + cherries) · 2.
		Assert.Contains("scoreLabel: " + ((int)Level.distancePassed + Level.cherries) * 2, Commands.Screen());
	}

	[Fact]
	public void PickupsKeepComingAfterOneIsMissedOnASectionThatComesBack()
	{
		Begin();
		// Raising this value places power-ups far more often.
		Module.SHOULD_PLACE_POWER_UP = 100;
		// No obstacle in the way: the bug runs the middle lane and misses every pickup (the side lanes).
		foreach (CollisionObject log in Object.FindObjectsOfType(typeof(CollisionObject))) log.transform.position += Vector3.up * 50;
		// Four times speed lets 250 m pass within 30 simulated seconds.
		Time.timeScale = 4;
		Until(() => Level.distancePassed > 250, 30);
		int placed = Object.FindObjectsOfType(typeof(PowerUp)).Length;
		// Green cherries are counted with the power-ups as pickups.
		foreach (Cherry c in Object.FindObjectsOfType(typeof(Cherry))) if (c.cherryType == CherryType.GREEN) placed++;
		Assert.True(placed >= 3, placed + " pickups in 250 m");
	}

	[Fact]
	public void CherriesInARowRaiseThePitchAndMakeCombosAndGapsAreTheRunWithoutCherries()
	{
		Begin();
		// The yellow and green cherry upgrades raise what those cherries are worth.
		Configuration.upgrade("yellowCherryAmount", 2);
		Configuration.upgrade("greenCherryAmount", 1);
		// All placed cherries are removed, and one step lets the removal take effect, so only the
		// ones placed below are counted.
		foreach (Cherry c in Object.FindObjectsOfType(typeof(Cherry))) Object.Destroy(c.gameObject);
		Engine.Step();
		float start = Bug.z;
		for (int i = 0; i < 10; i++) Ahead(Prefabs.instance.redCherryPrefab, 2 + i);
		Ahead(Prefabs.instance.yellowCherryPrefab, 16);
		Ahead(Prefabs.instance.greenCherryPrefab, 17);
		for (int i = 0; i < 3; i++) Ahead(Prefabs.instance.redCherryPrefab, 18 + i);
		Until(() => Bug.z > start + 21, 10);

		// 26 cherries in all: the ten reds, the yellow's worth, three more reds and the green's
		// worth, as the upgrades set them.
		Assert.Equal(10 + 3 + 10 + 3, Level.cherries);
		Assert.Equal(13, Level.redCherries);
		Assert.Equal(1, Level.greenCherries);
		// The two rows of reds make two combos, and the last one shows x1.
		Assert.Equal(2, Level.maxCombos);
		Assert.Equal(1.5f, CherrySoundManager.instance.audio.pitch, 3);
		Assert.Contains("comboText: x1", Commands.Screen());
		// The longest gap is from the last red of the first row at 11 m to the yellow at 16 m,
		// about 5 m.
		Assert.InRange(Level.maxDistanceNoCherries, 4.8f, 5.2f);
	}

	[Fact]
	public void TheShieldTakesAShieldableObstacleOnly()
	{
		Begin();
		Ahead(Prefabs.instance.shieldPrefab, 1);
		// Only the first rock may be taken by the shield; the one at 5 m is not, so it ends the
		// run.
		Ahead(Rock, 3).GetComponent<CollisionObject>().shieldable = true;
		Ahead(Rock, 5);
		Until(() => ShieldController.instance.hasShield, 1);
		Engine.Run(1);
		Assert.False(Level.paused);
		Until(() => Shown("ContinuePopup(Clone)"), 2);
		// The bug got past the shielded rock at z 3 before it stopped.
		Assert.True(Bug.z > 4);
	}

	[Fact]
	public void EachTimerEndsAndGivesBackWhatItChanged()
	{
		Begin(false);
		foreach (Cherry c in Object.FindObjectsOfType(typeof(Cherry))) Object.Destroy(c.gameObject);
		// Each power-up prefab is read by reflection from the Prefabs field named after its id.
		foreach (string id in new[] { "magnet", "flash", "mist", "drunken", "shield" })
			Ahead((GameObject)typeof(Prefabs).GetField(id + "Prefab").GetValue(Prefabs.instance), 1);
		// A red cherry in the left lane 6 m ahead is picked up only if the magnet pulls it in.
		Ahead(Prefabs.instance.redCherryPrefab, 6, 0);
		Engine.Run(1);
		Assert.True(Shown("magnetIcon") && Shown("boltIcon") && ShieldController.instance.hasShield);
		Assert.Equal(90f, Level.mainCamera.fieldOfView);
		Commands.Run("swipe left");
		Engine.Run(0.2f);
		// While drunk, a left swipe moves the bug to the right lane, x 1, and a right swipe brings
		// it back to 0.
		Assert.Equal(1f, Bug.x, 2);
		Commands.Run("swipe right");
		Engine.Run(0.8f);
		Assert.Equal(0f, Bug.x, 2);
		Assert.Equal(1, Level.cherries);
		// The mist brings the fog's end in to 4.
		Assert.Equal(4f, RenderSettings.fogEndDistance, 2);

		// After 12 s more every power-up has ended and the camera, icons and fog are back to their
		// defaults.
		Engine.Run(12);
		Assert.False(MagnetContoller.instance.hasMagnet || LightningController.instance.hasLightning || MistController.instance.hasMist
			|| ShieldController.instance.hasShield || DrunkController.instance.isDrunk);
		Assert.False(Shown("magnetIcon") || Shown("boltIcon"));
		Assert.Equal(60f, Level.mainCamera.fieldOfView);
		Assert.Equal(10f, RenderSettings.fogEndDistance, 2);
		Commands.Run("swipe left");
		Engine.Run(0.2f);
		// When drunk is over, a left swipe moves the bug left again, to x −1.
		Assert.Equal(-1f, Bug.x, 2);
	}
}
