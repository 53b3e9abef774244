// Stand-in for the Android native share plugin: share requests are logged.
using UnityEngine;

public static class NativeShareAndroid
{
	public static void ShareText( string subject, string text )
	{
		Debug.Log( "NativeShare ShareText subject: " + subject + " text: " + text );
	}

	public static void ShareImageAndText( string imagePath, string subject, string text )
	{
		Debug.Log( "NativeShare ShareImageAndText " + imagePath + " subject: " + subject + " text: " + text );
	}
}
