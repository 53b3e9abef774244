// Stand-in for the Prime31 Google IAB (in-app billing) plugin: billing is unavailable, so every request answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string orderId;
		public string packageName;
		public string productId;
		public long purchaseTime;
		public string purchaseToken;
		public string signature;
	}

	public class GoogleSkuInfo
	{
	}

	public static class GoogleIAB
	{
		// Play billing's "billing unavailable" response code.
		const int BillingUnavailable = 3;

		public static void init( string publicKey )
		{
			Debug.Log( "GoogleIAB init (billing not available here)" );
			// The not-supported event is raised inside init, before it returns, so only handlers
			// subscribed before the call hear it; the plugin delivers its answers later, through
			// messages from the Java side.
			GoogleIABManager.billingNotSupported( "Billing service unavailable on device" );
		}

		public static void queryInventory( string[] skus )
		{
			Debug.Log( "GoogleIAB queryInventory " + string.Join( ", ", skus ) );
			GoogleIABManager.queryInventoryFailed( "Billing service unavailable on device" );
		}

		public static void purchaseProduct( string sku )
		{
			Debug.Log( "GoogleIAB purchaseProduct " + sku );
			GoogleIABManager.purchaseFailed( "Billing service unavailable on device", BillingUnavailable );
		}

		public static void consumeProduct( string sku )
		{
			Debug.Log( "GoogleIAB consumeProduct " + sku );
			GoogleIABManager.consumePurchaseFailed( "Billing service unavailable on device" );
		}

		public static void unbindService()
		{
			Debug.Log( "GoogleIAB unbindService" );
		}
	}

	// The failure raisers are used by GoogleIAB; the success raisers are only ever called by tests.
	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		public static void billingSupported() { billingSupportedEvent?.Invoke(); }
		public static void billingNotSupported( string error ) { billingNotSupportedEvent?.Invoke( error ); }
		public static void purchaseSucceeded( GooglePurchase purchase ) { purchaseSucceededEvent?.Invoke( purchase ); }
		public static void purchaseFailed( string error, int response ) { purchaseFailedEvent?.Invoke( error, response ); }
		public static void queryInventorySucceeded( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ) { queryInventorySucceededEvent?.Invoke( purchases, skus ); }
		public static void queryInventoryFailed( string error ) { queryInventoryFailedEvent?.Invoke( error ); }
		public static void consumePurchaseSucceeded( GooglePurchase purchase ) { consumePurchaseSucceededEvent?.Invoke( purchase ); }
		public static void consumePurchaseFailed( string error ) { consumePurchaseFailedEvent?.Invoke( error ); }
	}
}
