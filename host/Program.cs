// The start: plays the engine's part. It builds the scenes in code, steps frames and passes typed
// commands on to the game, one per line on standard input.
using System;
using System.IO;
using UnityEngine;

namespace GameHost
{
	public static class Program
	{
		/// <summary>The PlayerPrefs folder: the environment variable GAME_PREFS, else ./PlayerPrefs.</summary>
		public static string PrefsFolder()
		{
			string folder = Environment.GetEnvironmentVariable("GAME_PREFS");
			return string.IsNullOrEmpty(folder) ? System.IO.Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs") : folder;
		}

		/// <summary>A fresh engine with the game's four scenes, the first one loaded.</summary>
		public static void Start(string prefsFolder)
		{
			Engine.Reset(prefsFolder);
			SceneBuilders.Register();
			Engine.LoadScene(0);
		}

		public static int Main()
		{
			Start(PrefsFolder());
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
				foreach (string output in Commands.Run(line)) Console.WriteLine(output);
			if (!Engine.QuitRequested) Application.Quit();
			return 0;
		}
	}
}
