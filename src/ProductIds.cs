/*
 * Maps each purchasable item's internal id to the amount of currency it grants, and each store SKU
 * to that internal id, for the iOS and Google Play stores. Purchase handling looks up a SKU to
 * find the internal id, then uses the internal id to find the amount. Buying goes the other way,
 * from internal id to SKU.
 */
using UnityEngine;
using System.Collections;
using System;

public class ProductIds : MonoBehaviour
{

	#region Public constants

	/// <summary>
	/// Amount credited per unit, e.g. cherries2 adds 10000 cherries. Values are boxed ints and are
	/// read back with an (int) cast.
	/// </summary>
	public static Hashtable VALUES = new Hashtable() { 
													{"cherries1", 2000}, 
													{"cherries2", 10000}, 
													{"cherries3", 30000}, 
													{"cherries4", 100000}, 
													{"melons1", 30},
													{"melons2", 300},
													{"melons3", 1000},
													{"melons4", 2500}};


	public static Hashtable IOS_IDS = new Hashtable() {
														{ "bl_cherries_1", "cherries1" }, 
														{ "bl_cherries_2", "cherries2" }, 
														{ "bl_cherries_3", "cherries3" }, 
														{ "bl_cherries_4", "cherries4" }, 
														{ "bl_melons_1", "melons1" }, 
														{ "bl_melons_2", "melons2" }, 
														{ "bl_melons_3", "melons3" }, 
														{ "bl_melons_4", "melons4" }, 
	};


	public static Hashtable GOOGLE_IDS = new Hashtable() 
															{ 
																{ "blgp_cherries_1", "cherries1"	},
																{ "blgp_cherries_2", "cherries2"	},
																{ "blgp_cherries_3", "cherries3"	},
																{ "blgp_cherries_4", "cherries4"	},
																{ "blgp_melons_1", "melons1"	},
																{ "blgp_melons_2", "melons2"	},
																{ "blgp_melons_3", "melons3"	},
																{ "blgp_melons_4", "melons4"	}
															 };

	#endregion


	#region Public methods
	
	/// <summary>
	/// Reverse lookup by linear scan. Returns the first SKU whose internal id equals pid, or null
	/// if none does.
	/// </summary>
	public static string getStoreId(string pid, Hashtable storeIds)
	{
		foreach (DictionaryEntry pair in storeIds)
	    {
	        if ((string)pair.Value == pid)
	            return pair.Key as string;
	    }
	    return null;
	}

	public static string[] getIdsIOS()
	{
		string ids = string.Empty;
		foreach(DictionaryEntry s in IOS_IDS)
		{
			ids += s.Key + ",";
		}
		// The trailing comma leaves an empty string as the last element, and SKU order follows
		// Hashtable enumeration, not necessarily declaration order.
		return ids.Split(',');
	}

	public static string[] getIdsGoogle()
	{
		string ids = string.Empty;
		foreach(DictionaryEntry s in GOOGLE_IDS)
		{
			ids += s.Key + ",";
		}
		return ids.Split(',');
	}
	#endregion
}
