// The host's typed commands: tap NAME (an object, else a GUI button's text), key escape,
// swipe left|right|up|down, wait SECONDS, send NAME METHOD [ARG], screen, background, foreground, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GameHost
{
	/// <summary>
	/// Parses one typed line, acts on the running game and returns the lines to print, empty when
	/// the command succeeded quietly. Commands that change the game then step a few frames so the
	/// change shows before the next line is read. The tap and send commands locate objects through
	/// Find, and the screen command reports through Screen.
	/// </summary>
	public static class Commands
	{
		public static List<string> Run(string line)
		{
			List<string> output = new List<string>();
			// At most four words, with the fourth keeping the rest of the line and its spaces, so
			// the ARG of send may contain spaces.
			string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return output;
			switch (words[0])
			{
				case "tap":
					// The name is everything after "tap ": for "tap Play Button" it is "Play
					// Button".
					string name = words.Length > 1 ? line.Trim().Substring(4).Trim() : "";
					GameObject target = Find(name);
					// A matching object wins over a GUI button with the same text.
					if (target != null) Input.Tap(target);
					else if (GUILayout.Drawn.Contains(name)) GUILayout.Tap(name);
					else { output.Add("no active object or GUI button named " + name); break; }
					Frames(3);
					break;
				case "key":
					if (words.Length < 2 || words[1] != "escape") { output.Add("keys: escape"); break; }
					Input.PressKey(KeyCode.Escape);
					Frames(3);
					break;
				case "swipe":
					Vector2 delta;
					if (words.Length < 2 || !Swipes.TryGetValue(words[1], out delta)) { output.Add("swipe left|right|up|down"); break; }
					Input.Drag(delta, 5);
					Frames(7);
					break;
				case "wait":
					float seconds;
					// The invariant culture makes "0.5" mean half a second on any locale.
					if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { output.Add("wait SECONDS"); break; }
					Engine.Run(seconds);
					break;
				case "send":
					// Both NAME and METHOD are needed; with fewer words the receiver stays null
					// and the usage line is printed.
					GameObject receiver = words.Length > 2 ? Find(words[1]) : null;
					if (receiver == null) { output.Add("send NAME METHOD [ARG]: no active object named " + (words.Length > 1 ? words[1] : "")); break; }
					// The optional ARG is passed as a string, and a method missing on the receiver
					// is no error.
					receiver.SendMessage(words[2], words.Length > 3 ? words[3] : null, SendMessageOptions.DontRequireReceiver);
					Frames(3);
					break;
				case "screen":
					output.AddRange(Screen());
					break;
				case "background":
				case "foreground":
					Engine.Pause(words[0] == "background");
					Frames(3);
					break;
				case "quit":
					Application.Quit();
					break;
				default:
					output.Add("commands: tap NAME, key escape, swipe left|right|up|down, wait SECONDS, send NAME METHOD [ARG], screen, background, foreground, quit");
					break;
			}
			return output;
		}

		static readonly Dictionary<string, Vector2> Swipes = new Dictionary<string, Vector2>
		{
			{ "left", new Vector2(-200, 0) }, { "right", new Vector2(200, 0) },
			{ "up", new Vector2(0, 200) }, { "down", new Vector2(0, -200) },
		};

		static void Frames(int count)
		{
			// Stops early once quit is requested, so no frame follows a quit.
			for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Step();
		}

		/// <summary>The newest active object of that name: a popup opened last lies on top.</summary>
		public static GameObject Find(string name)
		{
			GameObject found = null;
			foreach (Transform t in Object.FindObjectsOfType(typeof(Transform)))
				if (t.name == name) found = t.gameObject;
			return found;
		}

		/// <summary>What a player would read: the active objects that show text, with their text.</summary>
		public static List<string> Screen()
		{
			List<string> lines = new List<string> { "-- scene " + Application.loadedLevelName + " --" };
			foreach (Component c in Object.FindObjectsOfType(typeof(Component)))
			{
				string text = c is CCText ? ((CCText)c).Text : c is TextMesh ? ((TextMesh)c).text : c is GUIText ? ((GUIText)c).text : null;
				// Renderer components themselves are skipped; text counts only if its object has
				// no renderer or an enabled one, and line breaks become " / ".
				if (!string.IsNullOrEmpty(text) && (!(c is Renderer) && (c.renderer == null || c.renderer.enabled)))
					lines.Add(c.name + ": " + text.Replace("\n", " / "));
			}
			foreach (string button in GUILayout.Drawn) lines.Add("GUI button: " + button);
			return lines;
		}
	}
}
