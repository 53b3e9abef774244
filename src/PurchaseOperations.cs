/*
 * Runs Google Play in-app purchases for the scene through the billing plugin's static events.
 * Awake subscribes the handlers and starts the billing service. Once billing is reported as
 * supported, payments are allowed and the owned inventory is queried. buyProduct resolves an
 * internal id to its Google SKU and starts the purchase. A success event, or any purchase returned
 * by the inventory query, goes to purchaseSuccessfull, which hands crediting to
 * TransactionOperations and logs analytics events. The receipt of each fresh purchase is then
 * posted to a data collection server, and OnDestroy detaches all handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class PurchaseOperations : MonoBehaviour
{
	#region Internal variables

	/// <summary>
	/// Set by the first instance to wake; other code reaches the purchase logic through it.
	/// </summary>
	public static PurchaseOperations instance;
	/// <summary>
	/// Handed to the popup and transaction singletons so that their popups render on this camera.
	/// </summary>
	public Camera hudCam;
	
	/// <summary>
	/// False until the billing-supported event arrives; buyProduct refuses to start a purchase
	/// while it is false.
	/// </summary>
	bool canMakePayments;
	bool productListReceived;
	/// <summary>
	/// Callback name and target from the latest buyProduct call, or null. It is passed on with
	/// every credited purchase, including ones found by the inventory query.
	/// </summary>
	Hashtable buyCallback;

	#endregion

	#region Monobehaviour methods

	public void Awake()
	{
		// A later duplicate returns before subscribing, so only the first instance receives
		// billing events.
		if(instance)
		{
			print("Only one instance of the PurchaseOperations script in a scene is allowed");
			return;
		}

		instance = this;

		GoogleIABManager.billingSupportedEvent += onGoogleBillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += onGoogleBillingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += onGooglePurchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += onGooglePurchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += onGoogleQueryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += onGoogleQueryInventoryFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += onGoogleConsumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += onGoogleConsumePurchaseFailedEvent;

		// The handlers are subscribed before init so that its supported or not-supported result
		// reaches them.
		GoogleIAB.init( Configuration.IAB_ANDROID_KEY );
	}

	public void OnApplicationPause( bool pause )
	{
		if( !pause )
		{
			if(!productListReceived)
			{
			}
		}
	}
	#endregion

	#region Internal methods

	/// <summary>
	/// The quantity is not passed to the store, and the credit later uses a quantity of 1. If
	/// billing is not available yet, a localized no-permission popup is shown instead.
	/// </summary>
	public void buyProduct( string pid, int quantity, string callback, GameObject callbackTarget )
	{
		print("buying " + pid + " can?: " + canMakePayments + " " +productListReceived);
		var canMake = false;
		canMake = canMakePayments;
		if(canMake)
		{
			// The callback is kept only when both a name and a target are given; otherwise any
			// earlier callback is cleared.
			if(!string.IsNullOrEmpty(callback) && callbackTarget != null)
				buyCallback = new Hashtable() { {"callback", callback}, {"callbackTarget", callbackTarget} };
			else
				buyCallback = null;

			// For example, cherries2 becomes blgp_cherries_2; an id missing from GOOGLE_IDS gives
			// null.
			var googlePid = ProductIds.getStoreId(pid, ProductIds.GOOGLE_IDS);
			print("googlePid: " + googlePid);
			GoogleIAB.purchaseProduct( googlePid);
		}
		else
		{
			PopupManager.instance.hudCam = hudCam;
			var message = Localizer.getString("youHaveNoPermission");
			PopupManager.instance.showOkPopup(message, "destroyMessagePopupStoreKit", gameObject);
		}
	}
	#endregion
		
	#region StoreKit callbacks
	void onIOSPurchaseCancelled( string error )
	{
		var sm_param = new Dictionary<string, string>();
		// Chooses the by-session or the by-unique parameter depending on whether the cancel flag
		// was already set, and sets the flag the first time.
		if(Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.PURCHASE_CANCEL))
		{
			sm_param[FlurryEvents.BY_SESSION] = "Count";
		}
		else
		{
			sm_param[FlurryEvents.BY_UNIQUE] = "Count";
			Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.PURCHASE_CANCEL,  true);
		}
	}
		
	void onIOSPurchaseFailed( string error )
	{
		print( "onIOSPurchaseFailed: " + error );
	}
	
	void onIOSRestoreTransactionsFinished()
	{
		print( "onIOS Restore Transactions Finished" );
	}

	void onIOSRestoreTransactionsFailed( string error )
	{
		print( "onIOS Restore Transactions FAIL " + error );
	}
	IEnumerator sendReceiptToServer(string receipt) 
	{
		print("sendReceiptToServer: " + receipt);
		string url = string.Empty;
		string rec = string.Empty;
		string udid = string.Empty;
		WWWForm form = new WWWForm();
		form.AddField("udid", udid);
		form.AddField("receipt", rec);
		WWW w = new WWW(url, form);
		yield return w;
		if (w.error != null) 
		{
			print(w.error);
		} 
		else 
		{
			print("no error");
		}
	}

	/// <summary>
	/// Builds the purchase JSON by string concatenation with purchaseState fixed at 0 and joins it
	/// with the signature as form-style text. It then Base64-encodes the whole string and posts it
	/// with the device id. The server's answer is only printed, and nothing is retried.
	/// </summary>
	IEnumerator sendReceiptToServerGoogle(GooglePurchase purchase) 
	{
		string url = Configuration.PURCHASE_DATA_COLLECTION_URL_GOOGLE;
		string rec = string.Empty;
		string udid = OpenUdidAndroid.getOpenUDID();
		string signedDataJson = "{\"orderId\":\"" + purchase.orderId + "\",\"packageName\":\"" + purchase.packageName + "\",\"productId\":\"" + 
			purchase.productId + "\",\"purchaseTime\":" + purchase.purchaseTime + ",\"purchaseState\":" + 0 + ",\"purchaseToken\":\"" + 
				purchase.purchaseToken + "\"}";
		rec = "signedData=" + signedDataJson + "&signature=" + purchase.signature;
		rec = UtilsEx.ConvertStringToBase64(rec); 
		WWWForm form = new WWWForm();
		form.AddField("udid", udid);
		form.AddField("receipt", rec);
		WWW w = new WWW(url, form);
		yield return w;
		if (w.error != null) 
		{
			print(w.error);
		} 
		else 
		{
			print("no error");
		}
	}
	#endregion


	#region Google IAP Events
	void onGoogleBillingSupportedEvent()
	{
		print("onGoogleBillingSupportedEvent");
		// Payments are allowed from here on. The inventory query that follows delivers the
		// purchases the store still holds as owned.
		canMakePayments = true;
		var skus = new string[]{"blgp_cherries_1", 
							"blgp_cherries_2", 
							"blgp_cherries_3", 
							"blgp_cherries_4", 
							 "blgp_cherries_1", 
							"blgp_melons_1", 
							"blgp_melons_2", 
							"blgp_melons_3", 
							"blgp_melons_4"};

		GoogleIAB.queryInventory(skus);
	}

	void onGoogleBillingNotSupportedEvent( string error )
	{
		print("billingNotSupportedEvent: " + error);
	}

	void onGooglePurchaseSucceededEvent( GooglePurchase purchase )
	{
		print("onGooglePurchaseSucceededEvent: " + purchase.ToString() + " purchase time: " + purchase.purchaseTime);
		// A new purchase is credited first, and its receipt is then sent in the background.
		purchaseSuccessfull(purchase.productId, 1);
		StartCoroutine(sendReceiptToServerGoogle(purchase));
	}

	void onGooglePurchaseFailedEvent( string error, int response )
	{
		print("onGooglePurchaseFailedEvent " + error);
		// The progress dialog is closed here because no crediting step will run to close it.
		EtceteraAndroid.hideProgressDialog();
	}

	void onGoogleQueryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		print("onGoogleQueryInventorySucceededEvent");
		// Each owned purchase is credited again with a quantity of 1. Crediting consumes it, so
		// once consumption succeeds it is not returned by later queries.
		foreach( var purchase in purchases )
		{
			purchaseSuccessfull(purchase.productId, 1);
		}
	}

	void onGoogleQueryInventoryFailedEvent( string error )
	{
		Debug.Log("onGoogleQueryInventoryFailedEvent: " + error);
	}

	void onGoogleConsumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		print("onGoogleConsumePurchaseSucceededEvent: " + purchase.productId);
	}

	void onGoogleConsumePurchaseFailedEvent( string error )
	{
		print("onGoogleConsumePurchaseFailedEvent " + error );
	}

	/// <summary>
	/// productId is a Google SKU and must be a key of GOOGLE_IDS, or the lookup below fails.
	/// Subscribes the device to the buyers push channel, credits the item, then logs an in-app
	/// purchase event keyed by currency type.
	/// </summary>
	void purchaseSuccessfull(string productId, int quantity) 
	{
		print("purchaseSuccessfull");
		ParseOperations.instance.PushSubscribe(ParseData.CHANNEL_WHOPAYS);
		TransactionOperations.instance.hudCam = hudCam;
		TransactionOperations.instance.proceedPurchase(productId, quantity, buyCallback);
		var type = "unknown";
		var product = "unknown";
		product = ProductIds.GOOGLE_IDS[productId].ToString();
		switch (product) 
		{
			case "cherries1":
			case "cherries2":
			case "cherries3":
			case "cherries4":
				type = FlurryEvents.PURCHASE_CHERRIES;
				break;
			case "melons1":
			case "melons2":
			case "melons3":
			case "melons4":
				type = FlurryEvents.PURCHASE_MELONS;
				break;
			default:
				break;
		}
		var sm_param = new Dictionary<string, string>();
		sm_param[type] = productId;
		FlurryAndroid.logEvent(FlurryEvents.IN_APP_PURCHASES, sm_param, false);
		// Both flags being set means the first and second purchases have already been logged, so
		// nothing more is recorded.
		if(Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.FIRST_PURCHASE) && 
			Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.SECOND_PURCHASE))
		{
			//ignore
		}
		else
		{
			print("---- UNIQUE "+ Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.FIRST_PURCHASE) + " " 
				+ Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.SECOND_PURCHASE));
			var sm_param2 = new Dictionary<string, string>();
			// t is bucketed in seconds, where 3600 is an hour and 86400 a day. For example, t =
			// 100000 falls between 86400 and 172800 and gives "1d-2d".
			int t = (int)Configuration.timePurchase();
			string range;
			if(t < 3600)
				range = "< 1h";
			else if(t >= 3600 && t < 86400)
				range = "1h-1d";
			else if(t >= 86400 && t < 172800)
				range = "1d-2d";
			else if(t >= 172800 && t < 259200)
				range = "2d-3d";
			else if(t >= 259200 && t < 432000)
				range = "3d-5d";
			else if(t >= 432000 && t < 864000)
				range = "5d-10d";
			else if(t >= 864000 && t < 1296000)
				range = "10d-15d";
			else if(t >= 1296000 && t < 1728000)
				range = "15d-20d";
			else if(t >= 1728000 && t < 2592000)
				range = "20d-30d";
			else if(t >= 2592000 && t < 3888000)
				range = "30d-45d";
			else if(t >= 3888000 && t < 5184000)
				range = "45d-60d";
			else if(t >= 5184000)
				range = "60d+";
			else
				range = "error..";
			sm_param2[FlurryEvents.BY_UNIQUE] = range;
			// Only one of the two events is logged per purchase: the first unset flag is set and
			// its event is sent. So the first purchase logs FIRST_PURCHASE and the next one logs
			// SECOND_PURCHASE.
			if (!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.FIRST_PURCHASE)) 
			{
				Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.FIRST_PURCHASE, true);
				print("zapis flurry unique za first");
				FlurryAndroid.logEvent(FlurryEvents.FIRST_PURCHASE, sm_param2, false);
			} 
			else if (!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.SECOND_PURCHASE)) 
			{
				Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.SECOND_PURCHASE, true);
				print("zapis flurry unique za second");
				FlurryAndroid.logEvent(FlurryEvents.SECOND_PURCHASE, sm_param2, false);
			}
		}
	}
	#endregion

	void destroyMessagePopupStoreKit() 
	{
	}

		/// <summary>
		/// Static events would keep calling this destroyed component, so every handler is detached
		/// before the billing service is unbound.
		/// </summary>
		void OnDestroy()
		{
			GoogleIABManager.billingSupportedEvent -= onGoogleBillingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent -= onGoogleBillingNotSupportedEvent;
			GoogleIABManager.purchaseSucceededEvent -= onGooglePurchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent -= onGooglePurchaseFailedEvent;
			GoogleIABManager.queryInventorySucceededEvent -= onGoogleQueryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent -= onGoogleQueryInventoryFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent -= onGoogleConsumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent -= onGoogleConsumePurchaseFailedEvent;
			GoogleIAB.unbindService();
		}
}
