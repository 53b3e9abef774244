using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps static state (singletons, PlayerPrefs, settings), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine and a fresh PlayerPrefs folder.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefsFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Relaunch();
	}

	/// <summary>Starts the engine again on the same PlayerPrefs folder, as a new launch does,
	/// with the launch flags a new process starts with.</summary>
	protected void Relaunch()
	{
		Engine.Reset(prefsFolder);
		Configuration.DID_SHOW_FIRST_AD = false;
		Configuration.SHOW_HOME_BUTTON_AD = false;
	}

	/// <summary>Starts the game through the host and runs until GameScene is loaded.</summary>
	protected void StartToTitle()
	{
		GameHost.Program.Start(prefsFolder);
		Engine.Run(3);
		Assert.Equal(Scenes.GAME, Application.loadedLevelName);
	}

	/// <summary>Whether an active object of that name is on screen.</summary>
	protected static bool Shown(string name)
	{
		return GameHost.Commands.Find(name) != null;
	}

	public void Dispose()
	{
		if (Directory.Exists(prefsFolder)) Directory.Delete(prefsFolder, true);
	}
}
