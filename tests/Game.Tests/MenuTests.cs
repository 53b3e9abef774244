/*
 * Tests the title screen's main menu and the popups it opens (settings, statistics, goals, store,
 * upgrades, hero choice, friends) by tapping, pressing keys and reading the screen's text. Each
 * test first stores any preferences it needs and then starts the game up to the title screen's
 * buttons. Do and Text keep the screen's "name: text" lines comparable with the localized strings.
 * Store purchases, rewarded videos and sign-ins are faked through the plugin managers and the
 * Debug history, so each result comes back at once or after a few simulated seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameHost;
using Prime31;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>Starts with these stored values, up to the title screen's buttons.</summary>
	void Start(Action prefs = null)
	{
		// The values are written before Program.Start so the game reads them at launch as if a
		// previous session had stored them.
		if (prefs != null) prefs();
		// Without this save the stored values could be missing from the prefs file that the
		// started game loads from prefsFolder.
		PlayerPrefs.Save();
		Program.Start(prefsFolder);
		// 13 seconds is enough to reach the title screen with its buttons (3 s of loading and 10 s
		// on the title screen).
		Engine.Run(13);
	}

	/// <summary>
	/// Runs the commands in order and returns the screen's lines only after the last one, so a
	/// caller sees the state its whole sequence leaves behind.
	/// </summary>
	static List<string> Do(params string[] commands)
	{
		foreach (string c in commands) Commands.Run(c);
		return Commands.Screen();
	}

	/// <summary>
	/// Builds the line that Commands.Screen gives for a text object; newlines in the localized
	/// string show up as " / " there, so they are replaced the same way for the comparison.
	/// </summary>
	static string Text(string name, string key, params string[] args) { return name + ": " + Localizer.getString(key, args).Replace("\n", " / "); }
	/// <summary>
	/// The hero screen needs 2 s to come up before its upgrades button can be tapped.
	/// </summary>
	static List<string> ToUpgrades() { return Do("tap mainMenuButton", "tap chooseHeroButton", "wait 2", "tap upgradesButton"); }

	[Fact]
	public void TheMenuOpensEachChildThatClosesWithItsButtonOrEscape()
	{
		Start();
		List<string> menu = Do("tap mainMenuButton");
		Assert.Contains("charName: Speedy", menu);
		Assert.Contains("lockedCountText: 2", menu);
		// Each row is the button to tap, the popup it opens, one of that popup's text objects and
		// the localization key that object should show.
		string[,] children = {
			{ "settingsButton", "SettingsMenuPopup", "soundText", "settings_sound" },
			{ "statisticsButton", "StatisticsPopup", "statisticsLabel", "statistics_statistics" },
			{ "goalsButton", "GoalsPopup", "multiplierLabelText", "goals_multiplier" },
			{ "buyFruitsButton", "StorePopup", "buyFruitsText", "buyFruits_buyFruits" } };
		// Each popup is opened twice, once closed with its own button and once with Escape, so
		// both ways of closing are checked.
		for (int i = 0; i < children.GetLength(0); i++)
			foreach (string close in new[] { "tap closeButton", "key escape" })
			{
				Assert.Contains(Text(children[i, 2], children[i, 3]), Do("tap " + children[i, 0], "wait 1"));
				Do(close);
				Assert.False(Shown(children[i, 1] + "(Clone)"), children[i, 1] + " " + close);
				// After a child closes, the menu's buttons move back in with iTween, so a running
				// tween on statisticsButton shows the slide has started.
				Assert.True(Shown("MainMenuPopup(Clone)") && iTween.Count(Commands.Find("statisticsButton")) > 0, "the menu slides back in");
			}
		Do("tap shareButton");
		// Sharing is only recorded in the Debug history by the fake plugin, so the test checks the
		// log line.
		Assert.Contains(Debug.History, l => l.StartsWith("NativeShare ShareText"));
		Do("key escape");
		Assert.False(Shown("MainMenuPopup(Clone)"));
	}

	[Fact]
	public void EscapeClosesOnlyTheCurrentScreen()
	{
		Start();
		// The completed goals popup opens on top of the goals popup, so the two escapes below
		// close them one at a time.
		Assert.Contains(Text("completedGoalsText", "completedGoals_completedGoals"), Do("tap mainMenuButton", "tap goalsButton", "tap completedGoalsButton"));
		Do("key escape");
		Assert.False(Shown("CompletedGoalsPopup(Clone)"));
		Assert.True(Shown("GoalsPopup(Clone)"));
		Do("key escape");
		Assert.False(Shown("GoalsPopup(Clone)"));

		// The free popup has no Escape of its own, and the store under it waits.
		Assert.Contains(Text("titleText", "freePopup_title"), Do("tap buyFruitsButton", "tap freeButton", "key escape"));
		Assert.True(Shown("StorePopup(Clone)"));
		Do("tap closeButton", "key escape");
		Assert.False(Shown("FreePopup(Clone)") || Shown("StorePopup(Clone)"));
		Assert.True(Shown("MainMenuPopup(Clone)"));
	}

	[Fact]
	public void SoundOffStaysOffAfterARestart()
	{
		Start();
		// Quitting must store the sound setting, because the second Start launches the game again
		// from the same prefsFolder.
		Do("tap mainMenuButton", "tap settingsButton", "tap soundButton", "quit");
		Start();
		// With sound off the listener's volume is 0 from the very start, not only once settings
		// are opened.
		Assert.Equal(0f, AudioListener.volume);
		Do("tap mainMenuButton", "tap settingsButton");
		Assert.True(Shown("soundOff") && !Shown("soundOn"));
	}

	[Fact]
	public void AStoreItemIsRefusedUnpaidAndCreditedWhenBillingConfirmsThePurchase()
	{
		Start();
		// Before billing has reported support, the purchase is refused with an OK popup and
		// nothing is charged.
		Assert.Contains(Text("textField", "youHaveNoPermission"), Do("tap mainMenuButton", "tap buyFruitsButton", "tap cherries2"));
		Do("tap okButton");
		Assert.False(Shown("OkPopup(Clone)"));

		// Billing support is reported by calling the manager's event directly, as the store plugin
		// would.
		GoogleIABManager.billingSupported();
		Do("tap cherries2");
		Assert.Contains("GoogleIAB purchaseProduct blgp_cherries_2", Debug.History);
		// The purchase request alone does not credit anything; the cherries come only with the
		// success event.
		Assert.Equal(0, Configuration.cherries());
		// The success event carries the same product id that was requested, and it credits 10000
		// cherries.
		GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = "blgp_cherries_2" });
		Assert.Equal(10000, Configuration.cherries());
		// The confirmation text gets the amount twice, and it appears one short wait after the
		// event.
		Assert.Contains(Text("textField", "youJustBoughtCherries", "10000", "10000"), Do("wait 0.1"));
	}

	[Fact]
	public void TheRewardedVideoGivesTwentyMelonsThenWaitsFiveMinutes()
	{
		Start();
		// The rewarded video finishes within the 2 s wait and pays its 20 melons at once.
		Do("tap mainMenuButton", "tap buyFruitsButton", "tap videoButton", "wait 2");
		Assert.Equal(20, Configuration.melons());
		List<string> screen = Commands.Screen();
		Assert.Contains(Text("textField", "scratchCard_winMelons", "20"), screen);
		// The 5-minute wait has already counted down 3 s by the time the popup shows.
		Assert.Contains("labelText: 04:57", screen);
		// Another 60 s takes 04:57 to 03:57, and tapping the button during the wait pays nothing.
		Assert.Contains("labelText: 03:57", Do("tap okButton", "tap videoButton", "wait 60"));
		Assert.Equal(20, Configuration.melons());
		// 240 s more (about 5 minutes in all) ends the wait and the button offers the video again.
		Assert.Contains(Text("labelText", "continue_watchVideo"), Do("wait 240"));
		Do("tap videoButton", "wait 2");
		Assert.Equal(40, Configuration.melons());
	}

	[Fact]
	public void TheVideoWaitThatRanOutInTheBackgroundIsOverOnReturn()
	{
		Start();
		Do("tap mainMenuButton", "tap buyFruitsButton", "tap videoButton", "wait 2", "tap okButton", "background");
		// The background command stores the time of leaving in previousTimestamp.
		double saved = double.Parse(PlayerPrefs.GetString("previousTimestamp"));
		// Moving the saved time 301 s back makes the absence longer than the 300 s wait, so the
		// wait should be over on return.
		PlayerPrefs.SetString("previousTimestamp", (saved - 301).ToString());
		Assert.Contains(Text("labelText", "continue_watchVideo"), Do("foreground", "wait 1"));
		Do("tap videoButton", "wait 2");
		Assert.Equal(40, Configuration.melons());
	}

	[Fact]
	public void UpgradesAreBoughtWithCherriesOrSendThePlayerToTheStore()
	{
		// 1600 cherries pay the 500 of the first magnet level and then the lightning, which leaves
		// 100.
		Start(() => Configuration.cherries(1600));
		Assert.Contains("magnetDurationPrice: 500", ToUpgrades());
		Assert.False(Shown("enabledGo"));
		// Buying shows enabledGo and raises the price for the next level from 500 to 2000.
		Do("tap magnetDurationBuy");
		Assert.True(Shown("enabledGo"));
		Assert.Equal(1, Configuration.upgrade("magnetDuration"));
		Assert.Contains("magnetDurationPrice: 2000", Commands.Screen());
		Assert.Contains(Debug.History, l => l.StartsWith("Flurry logEvent Upgrade Magnet Duration {By Session="));
		Do("tap lightningBuy");
		// 1600 − 500 − 1000 = 100, so the lightning costs 1000.
		Assert.Equal(1, Configuration.lightnings());
		Assert.Equal(100, Configuration.cherries());

		// 100 cherries cannot pay the 2000 of the next level, so the store opens instead and the
		// level stays at 1.
		Do("tap magnetDurationBuy");
		Assert.True(Shown("StorePopup(Clone)"));
		Assert.Equal(1, Configuration.upgrade("magnetDuration"));
		// The first Escape closes the store and the second closes the upgrades popup.
		Do("key escape", "key escape");
		Assert.False(Shown("UpgradesPopup(Clone)"));
	}

	[Fact]
	public void TheUpgradePriceGrowsWithTheLevelUpToTheFifth()
	{
		// base + (base*(level+1) + base*COEF)*level, with base 500 and COEF 1
		Start(() => { Configuration.cherries(20500); Configuration.upgrade("magnetDuration", 3); });
		// At level 3: 500 + (500·4 + 500)·3 = 500 + 7500 = 8000.
		Assert.Contains("magnetDurationPrice: 8000", ToUpgrades());
		// At level 4: 500 + (500·5 + 500)·4 = 500 + 12000 = 12500, and 8000 + 12500 uses up all
		// 20500 cherries.
		Assert.Contains("magnetDurationPrice: 12500", Do("tap magnetDurationBuy"));
		Do("tap magnetDurationBuy");
		Assert.Equal(5, Configuration.upgrade("magnetDuration"));
		Assert.Equal(0, Configuration.cherries());
		// At level 5 the buy button is replaced by the max icon.
		Assert.True(Shown("maxIcon") && !Shown("magnetDurationBuy"));
	}

	[Fact]
	public void LockedHeroesAndAffordableUpgradesAreCounted()
	{
		// Level 1: of the levelled upgrades only magnet and lightning duration are open.
		Start(() => { Configuration.cherries(600); Configuration.upgrade("magnetDuration", 5); Configuration.unlockedCharacter("bug2", true); });
		// Unlocking bug2 before start takes the locked count from 2 to 1.
		Assert.Contains("lockedCountText: 1", Do("tap mainMenuButton"));
		// Magnet duration is already at level 5, so of the two open upgrades only lightning
		// duration is counted as affordable with 600 cherries.
		Assert.Contains("upgradesCountText: 1", Do("tap chooseHeroButton", "wait 2"));
		// Closing the upgrades mid-pulse restarts the badge's pulse around its own size.
		Transform badge = Commands.Find("upgradesCount").transform;
		// Each round closes the upgrades popup 0.3 s into the badge's pulse, so the pulse is
		// restarted mid-way five times.
		for (int i = 0; i < 5; i++) Do("tap upgradesButton", "wait 0.3", "key escape");
		float largest = 0;
		for (int frame = 0; frame < 100; frame++, Engine.Step()) largest = Math.Max(largest, badge.localScale.y);
		// Over 100 frames the badge never grows past its own scale of 1 (to 3 decimals), so the
		// restarts did not add up.
		Assert.Equal(1f, largest, 3);
		// Buying lightning duration spends the cherries, which leaves nothing affordable, so the
		// badge is hidden.
		Do("tap upgradesButton", "tap lightningDurationBuy", "key escape");
		Assert.False(Shown("upgradesCount"));
	}

	[Fact]
	public void HeroesUnlockWithEitherFruitFromTheirLevelAndPlay()
	{
		// 15000 cherries pay Sparky's price, and 40 melons are not yet enough for Dizzy.
		Start(() => { Configuration.cherries(15000); Configuration.melons(40); });
		// The home button goes back to the game scene, which then needs its 13 s again.
		Do("tap mainMenuButton", "tap chooseHeroButton", "wait 2", "tap homeButton");
		Assert.Equal(Scenes.GAME, Application.loadedLevelName);
		Engine.Run(13);
		List<string> sparky = Do("tap mainMenuButton", "tap chooseHeroButton", "wait 2", "swipe left", "wait 1");
		Assert.Contains("charName: Sparky", sparky);
		Assert.Contains("priceText: 15000", sparky);
		// The camera stands in the hero screen's position after the swipe.
		Assert.True(Camera.main.transform.position == new Vector3(0, 1, -3.5f));

		// Below the required level (3) the level label shakes and nothing is charged.
		Do("tap unlockButton");
		Assert.True(iTween.Count(Commands.Find("levelRequired")) > 0);
		Assert.False(Configuration.unlockedCharacter("bug2"));
		// From here the heroes ask level 1 (the balance data is loaded again at each start).
		foreach (string bug in CharacterData.BUGS_IDS) ((Hashtable)CharacterData.BUGS_DATA[bug])["levelReq"] = 1;

		// With the level lowered, the tap charges the 15000 cherries and shows the play button.
		Do("tap unlockButton");
		Assert.True(Configuration.unlockedCharacter("bug2") && Shown("playButton"));
		Assert.Contains("Flurry logEvent Character Unlocked {Character Unlocked=Sparky}", Debug.History);
		Assert.Equal(0, Configuration.cherries());
		// With 0 cherries and 40 melons Dizzy cannot be paid, so the store opens.
		Assert.Contains("charName: Dizzy", Do("tap rightArrow", "wait 1", "tap unlockButton"));
		Assert.True(Shown("StorePopup(Clone)"));
		// 50 melons are enough for Dizzy, and the unlock spends them all.
		Configuration.melons(50);
		Do("key escape", "tap unlockButton");
		Assert.True(Configuration.unlockedCharacter("bug3"));
		Assert.Equal(0, Configuration.melons());

		// Playing starts the game with the hero shown, here Sparky (bug2), as the current
		// character.
		Do("tap leftArrow", "wait 1", "tap playButton");
		Assert.Equal(Scenes.GAME, Application.loadedLevelName);
		Assert.Equal("bug2", Configuration.currentCharacterId());
	}

	[Fact]
	public void TheFriendsPopupSignsInAndListsTheKeptBestThatTheNextLaunchLoadsAtStart()
	{
		// The best score of 300 is stored before launch so the friends list shows it as the
		// player's own row.
		Start(() => Configuration.highestScore(300));
		List<string> rows = Do("tap friendsButton");
		Assert.DoesNotContain(Text("loadingText", "loading"), rows);
		// Only the ranking's lines are kept, in screen order, so the single row is position 1,
		// "Me" and 300.
		Assert.Equal(new[] { "positionText: 1", "nameText: Me", "scoreText: 300" },
			rows.FindAll(l => l.StartsWith("positionText") || l.StartsWith("nameText") || l.StartsWith("scoreText")));
		Do("key escape");
		Assert.False(Shown("FriendsPopup(Clone)"));

		// Quitting and relaunching starts a second session on the same stored data.
		Application.Quit();
		Relaunch();
		Start();
		// The score shown earlier is loaded at start by the next launch.
		Assert.Equal(300, AchievementsAndScoresOperations.instance.loadedScores[0].value);
		Do("tap mainMenuButton", "tap statisticsButton", "tap leaderboardButton");
		// The leaderboard is opened with the loaded best score.
		Assert.Contains(Debug.History, l => l.StartsWith("PlayGameServices showLeaderboards YOUR_SCORE_LEADERBOARD_ID: 300;"));
	}

	[Fact]
	public void ResettingCompletedGoalsClearsTheMultiRunTotals()
	{
		Start(() => { Configuration.distanceMultipleRuns(900); Configuration.cherriesMultipleRuns(80); Configuration.scoreMultipleRuns(5000); });
		// No on the reset question keeps all the totals.
		Do("tap mainMenuButton", "tap goalsButton", "tap completedGoalsButton", "tap resetButton", "tap noButton");
		Assert.Equal(900, Configuration.distanceMultipleRuns());
		Do("tap resetButton", "tap yesButton");
		// Yes resets all three totals, so their sum is 0.
		Assert.Equal(0, Configuration.distanceMultipleRuns() + Configuration.cherriesMultipleRuns() + Configuration.scoreMultipleRuns());
	}
}
