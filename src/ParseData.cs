/*
 * Holds push channel names; the buyers channel is subscribed to after each purchase.
 */
using UnityEngine;

public class ParseData
{
	public static string CHANNEL_WHOPAYS = "Buyers";
	public static string CHANNEL_WHOUPGRADES = "Upgraders";
}
