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
		Engine.Reset(prefsFolder);
	}

	/// <summary>Starts the engine again on the same PlayerPrefs folder, as a new launch does.</summary>
	protected void Relaunch()
	{
		Engine.Reset(prefsFolder);
	}

	public void Dispose()
	{
		if (Directory.Exists(prefsFolder)) Directory.Delete(prefsFolder, true);
	}
}
