// Stand-in for the Prime31 Flurry Android plugin: analytics calls are logged, ad spaces log the request and never fill.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum FlurryAdPlacement
{
	PLACEMENT_FULL_SCREEN
}

public static class FlurryAndroid
{
	public static void setContinueSessionMillis( long milliseconds )
	{
		Debug.Log( "Flurry setContinueSessionMillis " + milliseconds );
	}

	public static void onStartSession( string apiKey, bool initializeAds, bool enableTestAds, bool enableLogging )
	{
		Debug.Log( "Flurry onStartSession " + apiKey + " ads: " + initializeAds + " testAds: " + enableTestAds + " logging: " + enableLogging );
	}

	public static void logEvent( string eventName, Dictionary<string, string> parameters, bool isTimed = false )
	{
		var pairs = parameters == null ? "" : string.Join( ", ", parameters.Select( p => p.Key + "=" + p.Value ) );
		Debug.Log( "Flurry logEvent " + eventName + " {" + pairs + "}" + ( isTimed ? " timed" : "" ) );
	}

	/// <summary>
	/// No event follows the fetch in this stub, so a caller waiting for spaceDidReceiveAdEvent or
	/// spaceDidFailToReceiveAdEvent never hears back, unlike the Flurry plugin, which reports the
	/// fetch result through one of them.
	/// </summary>
	public static void fetchAdsForSpace( string adSpace, FlurryAdPlacement placement )
	{
		Debug.Log( "Flurry fetchAdsForSpace " + adSpace + " " + placement + " (no ads here, never filled)" );
	}

	public static void displayAd( string adSpace, FlurryAdPlacement placement, long timeout )
	{
		Debug.Log( "Flurry displayAd " + adSpace + " " + placement + " timeout " + timeout + " (no ads here, nothing shown)" );
	}
}

// The native side would message these; nothing here raises them except a test through the methods below.
public static class FlurryAndroidManager
{
	public static event Action<string> adAvailableForSpaceEvent;
	public static event Action<string> adNotAvailableForSpaceEvent;
	public static event Action<string> onAdClosedEvent;
	public static event Action<string> onApplicationExitEvent;
	public static event Action<string> onRenderFailedEvent;
	public static event Action<string> spaceDidFailToReceiveAdEvent;
	public static event Action<string> spaceDidReceiveAdEvent;

	public static void adAvailableForSpace( string adSpace ) { adAvailableForSpaceEvent?.Invoke( adSpace ); }
	public static void adNotAvailableForSpace( string adSpace ) { adNotAvailableForSpaceEvent?.Invoke( adSpace ); }
	public static void onAdClosed( string adSpace ) { onAdClosedEvent?.Invoke( adSpace ); }
	public static void onApplicationExit( string adSpace ) { onApplicationExitEvent?.Invoke( adSpace ); }
	public static void onRenderFailed( string adSpace ) { onRenderFailedEvent?.Invoke( adSpace ); }
	public static void spaceDidFailToReceiveAd( string adSpace ) { spaceDidFailToReceiveAdEvent?.Invoke( adSpace ); }
	public static void spaceDidReceiveAd( string adSpace ) { spaceDidReceiveAdEvent?.Invoke( adSpace ); }
}
