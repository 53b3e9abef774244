// Stand-in for the Distimo Android SDK: start-up is logged.
using UnityEngine;

public static class DistimoAndroid
{
	public static void Initialize( string sdkKey )
	{
		Debug.Log( "Distimo Initialize " + sdkKey );
	}
}
