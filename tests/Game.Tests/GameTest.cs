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

	public void Dispose()
	{
		if (Directory.Exists(prefsFolder)) Directory.Delete(prefsFolder, true);
	}
}
