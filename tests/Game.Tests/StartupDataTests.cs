/*
 * Tests what the game loads at start before the title screen: the goals data and which goals are
 * current, the English strings and how Localizer fills in arguments, the balance values and the
 * daily reminder, including under a German locale. StartUntilGameScene checks that start-up threw
 * no exception. Any passed goals are stored before start so the goal selection reads them at
 * launch.
 */
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using GameHost;
using UnityEngine;
using Xunit;

public class StartupDataTests : GameTest
{
	void StartUntilGameScene()
	{
		StartToTitle();
		// Any exception during start-up would leave the loaded data partly set, so the test fails
		// here first.
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheFirstLoadsTheGoalsAndTheEnglishStrings()
	{
		StartUntilGameScene();

		// 16 goals are loaded, and with none passed the first three ids are current.
		Assert.Equal(16, GoalsData.GOALS_IDS.Length);
		Assert.Equal(new[] { "run_500", "cherries_500", "magnets_2" }, GoalsData.CURRENT_GOAL_IDS);
		Hashtable run = (Hashtable)GoalsData.GOALS_DATA["run_500"];
		Assert.Equal(new object[] { "single", "run", "meters", 500 }, new[] { run["run"], run["action"], run["type"], run["target"] });
		foreach (string id in GoalsData.GOALS_IDS)
			Assert.NotEqual("goalName_" + id, Localizer.getString("goalName_" + id));

		Assert.Equal("Tap to play", Localizer.getString("tapToPlay"));
		Assert.Equal("Run 500 m in one run", Localizer.getString("goalName_run_500", new[] { "500" }));
		Assert.Equal("3 / 10", Localizer.getString("goals_progress", new[] { "3", "10" }));
		Assert.Equal("Come and run with me in " + Configuration.APP_NAME + "!", Localizer.getString("shareMsg_mainMenu", Configuration.APP_NAME));
		// An unknown key comes back as the key itself.
		Assert.Equal("noSuchKey", Localizer.getString("noSuchKey"));
	}

	[Fact]
	public void ALanguageWithoutAFileGetsEnglishTheBalanceAndTheDailyReminder()
	{
		// The language and culture are saved here so the finally block can put them back for later
		// tests.
		string lang = System.Environment.GetEnvironmentVariable("LANG");
		CultureInfo culture = CultureInfo.CurrentCulture;
		// A German process reads decimals with a comma.
		System.Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
		// With the German culture a comma is the decimal separator, so the check below shows the
		// balance is read the same way.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			StartUntilGameScene();
		}
		finally
		{
			System.Environment.SetEnvironmentVariable("LANG", lang);
			CultureInfo.CurrentCulture = culture;
		}
		Assert.Equal(SystemLanguage.German, Application.systemLanguage);
		// 4.4 is read correctly whatever the culture.
		Assert.Equal(4.4f, Configuration.MAX_SPEED);

		string line = Debug.History.Find(l => l.StartsWith("Etcetera scheduleNotification"));
		// The captured group is the notification's id, which must be the one stored for Android.
		Match m = Regex.Match(line, @"#(\d+) in \d+s: " + Regex.Escape(Configuration.APP_NAME) + @" / Your bug misses you! Come back and run again\. / ");
		Assert.True(m.Success, line);
		Assert.Equal(int.Parse(m.Groups[1].Value), Configuration.currentNotifIdAndroid());
	}

	[Fact]
	public void CurrentGoalsSkipPassedOnesAndLeaveEmptySlots()
	{
		// Passing a goal is logged right away and stored before start.
		Configuration.passedGoal("run_500", true);
		Configuration.passedGoal("magnets_2", true);
		Assert.Contains("Flurry logEvent Goal Passed {Goal Passed=magnets_2}", Debug.History);
		PlayerPrefs.Save();

		StartUntilGameScene();
		// With run_500 and magnets_2 passed, their places are taken by the next goals not yet
		// passed.
		Assert.Equal(new[] { "cherries_500", "score_5000", "red_cherries_3" }, GoalsData.CURRENT_GOAL_IDS);

		// Every goal but the last is marked passed, and setupCurrentGoals is called again to pick
		// from what is left.
		for (int i = 0; i < GoalsData.GOALS_IDS.Length - 1; i++)
			Configuration.passedGoal(GoalsData.GOALS_IDS[i], true);
		GoalsData.setupCurrentGoals();
		// Only the last goal is left, so the other two slots stay null.
		Assert.Equal(new[] { "score_50000", null, null }, GoalsData.CURRENT_GOAL_IDS);
	}
}
