// Stand-in for the Heyzap ads SDK start-up: no network; starting makes a blank placeholder interstitial available.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		// A start begins a fresh session: no listeners, no rewarded video fetched, and the
		// interstitial the SDK fetches by itself ready.
		public static void Start( string publisherId, int options )
		{
			Debug.Log( "Heyzap Start " + publisherId + " options " + options );
			HZIncentivizedAd.Restart();
			HZInterstitialAd.Restart();
		}
	}
}
