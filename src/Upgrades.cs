using UnityEngine;
using System.Collections;

/// <summary>
/// The upgrades with levels, their prices and required levels (from the balance data) and the
/// localisation key of each description. The lightning is sold at a flat price and has no level,
/// so it is not in UPGRADE_IDS.
/// </summary>
public class Upgrades {
	
	public static string[] UPGRADE_IDS = {
		"magnetDuration",
		"saveMeCost",
		"lightningDuration",
		"greenCherryAmount",
		"yellowCherryStart",
		"yellowCherryAmount"
	};
	
	/// <summary>
	/// Price of a level: base + (base*(level+1) + base*COEF)*level.
	/// </summary>
	public static int COEF;
	public static Hashtable PRICE_BASE = new Hashtable();
	
	/// <summary>
	/// Level 1 until the balance data says otherwise; its reqLevel is optional.
	/// </summary>
	public static Hashtable REQUIRED_LEVEL = new Hashtable() {
		{"magnetDuration", 1},
		{"saveMeCost", 1},
		{"lightningDuration", 1},
		{"greenCherryAmount", 1},
		{"yellowCherryStart", 1},
		{"yellowCherryAmount", 1}
	};
	
	public static Hashtable DESCRIPTION = new Hashtable() {
		{"magnetDuration", "upgradeDesc_magnetDuration"},
		{"saveMeCost", "upgradeDesc_saveMeCost"},
		{"lightningDuration", "upgradeDesc_lightningDuration"},
		{"greenCherryAmount", "upgradeDesc_greenCherryAmount"},
		{"yellowCherryStart", "upgradeDesc_yellowCherryStart"},
		{"yellowCherryAmount", "upgradeDesc_yellowCherryAmount"},
		{"lightning", "upgradeDesc_lightning"}
	};
}
