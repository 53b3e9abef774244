/*
 * Credits purchased currency to the player. proceedPurchase maps a Google SKU to its internal id
 * and hands it to the cherries or melons path. That path adds the amount, turns ads off, saves,
 * consumes the product with the store and shows a popup with the amount and the new balance.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class TransactionOperations : MonoBehaviour
{
	#region Internal variables
	
	public	Camera   	hudCam;
	public static TransactionOperations instance;
	#endregion
 
	#region Monobehaviour methods

	void Awake()
	{
		if(instance)
		{
			print("Only one instance of the TransactionOperations script in a scene is allowed");
			return;
		}
		
		instance = this;
	}

	#endregion

	#region Transaction methods
	/// <summary>
	/// productId must be a key of GOOGLE_IDS. An internal id outside both groups credits nothing,
	/// and the progress dialog is closed in every handled case.
	/// </summary>
	public void proceedPurchase(string productId, int quantity, Hashtable buyCallback)
	{
		var product = string.Empty;
		product = ProductIds.GOOGLE_IDS[productId].ToString();
		switch (product) 
		{
			case "cherries1":
			case "cherries2":
			case "cherries3":
			case "cherries4":
				purchaseCherries(product, quantity, productId);
				break;
			case "melons1":
			case "melons2":
			case "melons3":
			case "melons4":
				purchaseMelons(product, quantity, productId);
				break;
			default:
				break;
		}
		EtceteraAndroid.hideProgressDialog();	
	}

	void purchaseCherries( string valueId, int quantity, string productId)
	{
		print("purchaseCherries");
		// For example, cherries3 with quantity 1 adds 30000 to the stored total; any purchase also
		// removes ads.
		var value = (int)ProductIds.VALUES[valueId];
		Configuration.cherries(Configuration.cherries() + value * quantity);
		Configuration.adsRemoved(true);
		// Saving before consuming writes the new balance to disk before the store is told the item
		// was used up.
		PlayerPrefs.Save();
		GoogleIAB.consumeProduct( productId ); //konsumvame produkt
		PopupManager.instance.hudCam = hudCam;
		var message = Localizer.getString("youJustBoughtCherries", new string[2]{ (value*quantity).ToString(), Configuration.cherries().ToString()});
		PopupManager.instance.showOkPopup(message, "destroyMessagePopupTransactions", gameObject);
	}

	void purchaseMelons( string valueId, int quantity, string productId)
	{
		print("purchaseMelons");
		var value = (int)ProductIds.VALUES[valueId];
		Configuration.melons(Configuration.melons() + value * quantity);
		Configuration.adsRemoved(true);
		PlayerPrefs.Save();
		GoogleIAB.consumeProduct( productId ); //konsumvame produkt
		PopupManager.instance.hudCam = hudCam;
		var message = Localizer.getString("youJustBoughtMelons", new string[2]{ (value*quantity).ToString(), Configuration.melons().ToString()});
		PopupManager.instance.showOkPopup(message, "destroyMessagePopupTransactions", gameObject);
	}

	#endregion

	#region Popup actions 
	void destroyMessagePopupTransactions() 
	{
	}
	
	#endregion

}
