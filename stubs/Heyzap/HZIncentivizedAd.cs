// Stand-in for the Heyzap rewarded (incentivized) video: Fetch makes a blank placeholder available, Show plays it to completion.
using UnityEngine;

namespace Heyzap
{
	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener( string adState, string adTag );

		const string Tag = "default";
		static AdDisplayListener listener;
		static bool available;

		public static void SetDisplayListener( AdDisplayListener displayListener )
		{
			listener = displayListener;
		}

		internal static void Restart()
		{
			listener = null;
			available = false;
		}

		public static void Fetch()
		{
			Debug.Log( "Heyzap incentivized Fetch: blank placeholder video" );
			available = true;
			Report( "available" );
		}

		public static bool IsAvailable()
		{
			return available;
		}

		// The video is used up before the listener hears of it, so a Fetch from the listener makes the next one.
		public static void Show()
		{
			if( !available )
			{
				Debug.Log( "Heyzap incentivized Show: none fetched, nothing shown" );
				return;
			}
			available = false;
			Debug.Log( "Heyzap incentivized Show: blank placeholder video" );
			Report( "show" );
			Report( "incentivized_result_complete" );
			Report( "hide" );
		}

		static void Report( string adState )
		{
			if( listener != null )
				listener( adState, Tag );
		}
	}
}
