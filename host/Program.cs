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

		/// <summary>A fresh engine with the game's four scenes, the first one loaded; or with the
		/// OpenUDID demo scene alone, when that is the scene asked for.</summary>
		public static void Start(string prefsFolder, string scene = null)
		{
			Engine.Reset(prefsFolder);
			if (scene == "OpenUDIDDemo") Engine.AddScene(scene, SceneBuilders.OpenUDIDDemo);
			else SceneBuilders.Register();
			Engine.LoadScene(0);
		}

		public static int Main(string[] args)
		{
			Start(PrefsFolder(), args.Length > 0 ? args[0] : null);
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
				foreach (string output in Commands.Run(line)) Console.WriteLine(output);
			if (!Engine.QuitRequested) Application.Quit();
			return 0;
		}
	}
}
