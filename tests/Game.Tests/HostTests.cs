/*
 * Drives the whole game from its first scene through the host's Program, Engine and Commands
 * helpers, stepping simulated seconds and reading back the scene name, the active objects and the
 * screen's text. The first test follows the start-up path from TheZero through the loading bar to
 * the game scene's title screen. The second sends input commands through the running game and
 * checks that quitting asks the engine to stop and writes the stored preferences into prefsFolder.
 */
using GameHost;
using UnityEngine;
using Xunit;

public class HostTests : GameTest
{
	[Fact]
	public void FromTheZeroTheGameReachesTheTitleScreen()
	{
		Program.Start(prefsFolder);
		Assert.Equal("TheZero", Application.loadedLevelName);

		// At 0.1 s the bar has not grown yet; 3 s more reach the game scene, and the further 10 s
		// let the title screen come up.
		Engine.Run(0.1f);
		Assert.Equal(0f, Commands.Find("LoadingBar").transform.localScale.x);
		Engine.Run(3);
		Assert.Equal(Scenes.GAME, Application.loadedLevelName);
		Engine.Run(10);

		foreach (string name in new[] { "TitleMain", "logo", "TapToPlay", "eyes", "mainMenuButton", "friendsButton" })
			Assert.True(Commands.Find(name) != null, name + " is not active");
		Assert.Contains("tapToPlayText: Tap to play", Commands.Screen());
		// TheFirst is created before the game scene loads and must survive the scene change.
		Assert.True(Commands.Find("TheFirst") != null, "the services stay for the whole game");
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CommandsReachTheGameAndQuitEndsIt()
	{
		Program.Start(prefsFolder);
		// 13 seconds is the same 3 + 10 that the first test needs to reach the title screen.
		Commands.Run("wait 13");

		Commands.Run("key escape");
		Assert.True(Commands.Find("YesNoPopup(Clone)") != null);
		Commands.Run("tap noButton");
		// Unity removes destroyed objects only at the end of a frame, so one step is needed before
		// the popup is gone.
		Engine.Step();
		Assert.True(Commands.Find("YesNoPopup(Clone)") == null);

		Assert.StartsWith("no active object", Commands.Run("tap nothing")[0]);
		Commands.Run("quit");
		Assert.True(Engine.QuitRequested);
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(prefsFolder, "PlayerPrefs.json")));
	}
}
