// Stand-in for the OpenUDID plugins (OpenUDID, Prime31 OpenUdidAndroid): one id made on first use and kept in PlayerPrefs.
using System;
using UnityEngine;

public static class OpenUDID
{
	const string IdKey = "StandIn.OpenUDID";
	const string OptOutKey = "StandIn.OpenUDID.OptOut";

	// Opted out, the device gives no id.
	public static string value()
	{
		if( PlayerPrefs.GetInt( OptOutKey, 0 ) == 1 )
		{
			Debug.Log( "OpenUDID value: opted out, no id" );
			return string.Empty;
		}
		if( !PlayerPrefs.HasKey( IdKey ) )
			PlayerPrefs.SetString( IdKey, Guid.NewGuid().ToString( "N" ) );
		var id = PlayerPrefs.GetString( IdKey );
		Debug.Log( "OpenUDID value " + id );
		return id;
	}

	public static string GetUDID()
	{
		return value();
	}

	public static void setOptOut( bool optOut )
	{
		Debug.Log( "OpenUDID setOptOut " + optOut );
		PlayerPrefs.SetInt( OptOutKey, optOut ? 1 : 0 );
	}
}

namespace Prime31
{
	public static class OpenUdidAndroid
	{
		public static string getOpenUDID()
		{
			return OpenUDID.value();
		}
	}
}
