/*
 * Lists three skin ids in BUGS_IDS and maps each id in BUGS_DATA to its own Hashtable, which holds
 * only a prefab name under "prefab".
 */
using UnityEngine;
using System.Collections;

public class CharacterData{
	
	//skin ids
	public const string BUG_1	= "bug1";
	public const string BUG_2	= "bug2";
	public const string BUG_3	= "bug3";
	public static string[] BUGS_IDS = {BUG_1, BUG_2, BUG_3};
	
	//skin data
	public static Hashtable BUG_1_DATA = new Hashtable{
		{"prefab","Bug1"}
	};
	public static Hashtable BUG_2_DATA = new Hashtable{		
		{"prefab","Bug2"}
	};
	public static Hashtable BUG_3_DATA = new Hashtable{		
		{"prefab","Bug3"}
	};
	
	//skins information
	public static Hashtable BUGS_DATA = new Hashtable{
		{BUG_1, BUG_1_DATA},
		{BUG_2, BUG_2_DATA},
		{BUG_3, BUG_3_DATA}
	};
	
}
