// Stand-in for the Parse push Android plugin: channel subscriptions are logged.
using UnityEngine;

/// <summary>
/// Calls only log; no channel is registered with Parse.
/// </summary>
public static class ParsePushAndroid
{
	public static void Subscribe( string channel )
	{
		Debug.Log( "ParsePush Subscribe " + channel );
	}

	public static void Subscribe( string[] channels )
	{
		Debug.Log( "ParsePush Subscribe " + string.Join( ", ", channels ) );
	}

	public static void Unsubscribe( string channel )
	{
		Debug.Log( "ParsePush Unsubscribe " + channel );
	}

	public static void Unsubscribe( string[] channels )
	{
		Debug.Log( "ParsePush Unsubscribe " + string.Join( ", ", channels ) );
	}
}
