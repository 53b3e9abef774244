// Stand-in for the Heyzap interstitial ad: a blank placeholder that is shown by logging and reporting "show" then "hide".
using UnityEngine;

namespace Heyzap
{
	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener( string adState, string adTag );

		const string Tag = "default";
		static AdDisplayListener listener;
		static bool available;

		public static void SetDisplayListener( AdDisplayListener displayListener )
		{
			listener = displayListener;
		}

		// The SDK keeps an interstitial cached once started, so showing one leaves it available.
		internal static void Restart()
		{
			listener = null;
			available = true;
		}

		public static bool IsAvailable()
		{
			return available;
		}

		public static void Show()
		{
			if( !available )
			{
				Debug.Log( "Heyzap interstitial Show: none fetched, nothing shown" );
				return;
			}
			Debug.Log( "Heyzap interstitial Show: blank placeholder ad" );
			Report( "show" );
			Report( "hide" );
		}

		/// <summary>Tests: the SDK reports a state (e.g. "available", "audio_starting") to the listener.</summary>
		public static void Report( string adState )
		{
			if( listener != null )
				listener( adState, Tag );
		}
	}
}
