using UnityEngine;
using System;
using System.Text;

/// <summary>
/// Encodings for the data sent to the servers.
/// </summary>
public class UtilsEx {
	
	/// <summary>
	/// The UTF-8 bytes of the text, as Base64.
	/// </summary>
	public static string ConvertStringToBase64(string text) {
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
	}
	
	/// <summary>
	/// A hex string (e.g. a push token "&lt;1a2b 3c4d&gt;") read as bytes, two digits a byte, as
	/// Base64. Characters that are not hex digits (spaces, brackets) are skipped; an odd count
	/// gets a leading 0.
	/// </summary>
	public static string ConvertHexStringToBase64(string hexString) {
		StringBuilder digits = new StringBuilder();
		foreach (char c in hexString) {
			if (Uri.IsHexDigit(c)) {
				digits.Append(c);
			}
		}
		if (digits.Length % 2 != 0) {
			digits.Insert(0, '0');
		}
		
		byte[] bytes = new byte[digits.Length / 2];
		for (int i = 0; i < bytes.Length; i++) {
			bytes[i] = Convert.ToByte(digits.ToString(i * 2, 2), 16);
		}
		return Convert.ToBase64String(bytes);
	}
}
