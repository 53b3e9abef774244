/*
 * Stores booleans in PlayerPrefs as the ints 1 and 0. An absent key reads as false unless a
 * default is given.
 */
using UnityEngine;

public class PlayerPrefsProxy : MonoBehaviour 
{
	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static bool GetBool(string key)
	{
		return PlayerPrefs.GetInt(key) == 1;
	}
	
	public static bool GetBool(string key, bool defaultValue)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return GetBool(key);
		}
		return defaultValue;
	}
}
