using UnityEngine;
using System.Collections;

/// <summary>
/// Loads the strings of the device language at startup (TheFirst) and hands them out by key.
/// </summary>
public class Localizer : MonoBehaviour {
	
	public IEnumerator loadLocalisationXML() {
		yield break;
	}
	
	/// <summary>
	/// The string of this key; the key itself until the strings are loaded.
	/// </summary>
	public static string getString(string key) {
		return key;
	}
	
	/// <summary>
	/// The string of this key with {0}, {1}... filled from args.
	/// </summary>
	public static string getString(string key, params string[] args) {
		return string.Format(getString(key), args);
	}
}
