/*
 * Manages a single Flurry fullscreen ad space on Android. Awake starts the Flurry session and
 * subscribes to the ad events. initializeAds or showAd request an ad for adLocation, and the
 * receive event marks it available. showAd displays an available ad and at once requests the next
 * one; otherwise it starts one request, and no other until a failure event clears
 * fullscreenAdRequested. adState records the latest outcome.
 */
using UnityEngine;


public class FlurryOperations : MonoBehaviour {

	public static FlurryOperations instance;

	public AD_STATE adState;

	/// <summary>
	/// Set by showAd when it starts a fetch; only the fail event clears it.
	/// </summary>
	private bool fullscreenAdRequested;

	/// <summary>
	/// Set only by the receive event and cleared by showAd after display, so each received ad is
	/// shown once.
	/// </summary>
	private bool adAvailable;

	private string adLocation = "onMainMenuBtnPressed";

	void Awake()
	{
		if (instance)
		{
			print("Only one instance of the FlurryOperations script in a scene is allowed");
			return;
		}
		
		// Cache the instance of our script
		instance = this;

		// A return to the app within 60000 ms, one minute, continues the same Flurry session.
		FlurryAndroid.setContinueSessionMillis (60000);
		FlurryAndroid.onStartSession(Configuration.FLURRY_ANDROID_KEY, false, false, false);

		FlurryAndroidManager.adAvailableForSpaceEvent += onAndroidAdAvailableForSpaceEvent;
		FlurryAndroidManager.adNotAvailableForSpaceEvent += onAndroidAdNotAvailableForSpaceEvent;
		FlurryAndroidManager.onAdClosedEvent += onAndroidOnAdClosedEvent;
		FlurryAndroidManager.onApplicationExitEvent += onAndroidOnApplicationExitEvent;
		FlurryAndroidManager.onRenderFailedEvent += onAndroidOnRenderFailedEvent;
		FlurryAndroidManager.spaceDidFailToReceiveAdEvent += onAndroidSpaceDidFailToReceiveAdEvent;
		FlurryAndroidManager.spaceDidReceiveAdEvent += onAndroidSpaceDidReceiveAdEvent;

		// Set before any ad is fetched. The receive and fail events later change it to
		// SUCCESS_CACHED or ERROR_CACHED.
		adState = AD_STATE.SUCCESS_INITIALIZE;
	}

	public void initializeAds(){
		print("FLURRY initialize ads");
		fetchAndroidAds();
	}

	void fetchAndroidAds()
	{
		print("Flurry<Android> fetchAndroidAds()");
		FlurryAndroid.fetchAdsForSpace(adLocation, FlurryAdPlacement.PLACEMENT_FULL_SCREEN);
	}

	void onAndroidAdAvailableForSpaceEvent( string message )
	{
		print( "Flurry<Android> adAvailableForSpaceEvent() " + message );
	}
	
	
	void onAndroidAdNotAvailableForSpaceEvent( string message )
	{
		print( "Flurry<Android> adNotAvailableForSpaceEvent() " + message );
	}
	
	
	void onAndroidOnAdClosedEvent( string message )
	{
		print( "Flurry<Android> onAdClosedEvent() " + message );
	}
	
	
	void onAndroidOnApplicationExitEvent( string message )
	{
		print( "Flurry<Android> onApplicationExitEvent() " + message );
	}
	
	
	void onAndroidOnRenderFailedEvent( string message )
	{
		print( "Flurry<Android> onRenderFailedEvent() " + message );
	}
	
	
	void onAndroidSpaceDidFailToReceiveAdEvent( string message )
	{
		print( "Flurry<Android> spaceDidFailToReceiveAdEvent() " + message );
		// adAvailable is left as it was; the next showAd may request again.
		adState = AD_STATE.ERROR_CACHED;
		fullscreenAdRequested = false;
	}
	
	
	void onAndroidSpaceDidReceiveAdEvent( string message )
	{
		print( "Flurry<Android> spaceDidReceiveAdEvent() " + message );
		adAvailable = true;
		print("Flurry<Android> adAvailable: " + adAvailable);
		adState = AD_STATE.SUCCESS_CACHED;
	}

	/// <summary>
	/// Returns true only when an ad was displayed on this call. A false return has at most started
	/// a fetch for later.
	/// </summary>
	public bool showAd(){
		bool success = false;
		print("Flurry<Android> adAvailable: " + adAvailable + " " + adLocation);

		if(adAvailable){
			success = true;
			FlurryAndroid.displayAd(adLocation, FlurryAdPlacement.PLACEMENT_FULL_SCREEN, 1000L);
			adAvailable = false;
			// Preload another fullscreen ad
			fetchAndroidAds();
		}else{
			// This is to prevent multiple requests
			if(!fullscreenAdRequested){
				// Cleared again when the fetch fails.
				fullscreenAdRequested = true;
				fetchAndroidAds();
			}
		}

		return success;
	}

	void OnApplicationQuit(){
		// The handlers stay attached until the application quits, not until this component is
		// destroyed.
		FlurryAndroidManager.adAvailableForSpaceEvent -= onAndroidAdAvailableForSpaceEvent;
		FlurryAndroidManager.adNotAvailableForSpaceEvent -= onAndroidAdNotAvailableForSpaceEvent;
		FlurryAndroidManager.onAdClosedEvent -= onAndroidOnAdClosedEvent;
		FlurryAndroidManager.onApplicationExitEvent -= onAndroidOnApplicationExitEvent;
		FlurryAndroidManager.onRenderFailedEvent -= onAndroidOnRenderFailedEvent;
		FlurryAndroidManager.spaceDidFailToReceiveAdEvent -= onAndroidSpaceDidFailToReceiveAdEvent;
		FlurryAndroidManager.spaceDidReceiveAdEvent -= onAndroidSpaceDidReceiveAdEvent;
	}

}
