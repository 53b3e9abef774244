using UnityEngine;
using System.Collections;
using System.Xml;

/// <summary>
/// Loads the strings of the device language at startup (TheFirst) and hands them out by key.
/// </summary>
public class Localizer : MonoBehaviour {
	
	private const string DEFAULT_LANGUAGE = "en";
	
	private static Hashtable strings = new Hashtable();
	
	/// <summary>
	/// Reads the bundled Localisation_&lt;language id&gt; file, English where the device language has
	/// none, then sends "localisationLoaded" to this object (the daily reminder is scheduled with
	/// the loaded text).
	/// </summary>
	public IEnumerator loadLocalisationXML() {
		TextAsset xmlData = Resources.Load("Localisation_" + Configuration.getCountryId(Application.systemLanguage)) as TextAsset;
		if (xmlData == null) {
			xmlData = Resources.Load("Localisation_" + DEFAULT_LANGUAGE) as TextAsset;
		}
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(xmlData.text);
		
		Hashtable loaded = new Hashtable();
		foreach (XmlNode node in xmlDoc.SelectNodes("strings/string")) {
			loaded[node.Attributes.GetNamedItem("key").Value] = node.InnerText;
		}
		strings = loaded;
		
		gameObject.SendMessage("localisationLoaded");
		yield break;
	}
	
	/// <summary>
	/// The string of this key; the key itself until the strings are loaded or when the file has
	/// no such key.
	/// </summary>
	public static string getString(string key) {
		if (strings.ContainsKey(key)) {
			return (string)strings[key];
		}
		return key;
	}
	
	/// <summary>
	/// The string of this key with {0}, {1}... filled from args.
	/// </summary>
	public static string getString(string key, params string[] args) {
		return string.Format(getString(key), args);
	}
}
