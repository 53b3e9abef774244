using UnityEngine;


/*
 * 
 * This class is to make the main menu look reactive when returning from store popup
 * Really only animates text and sprite for melons
 * 
 */
public class MelonsUpdate : MonoBehaviour
{

	public CCText melonsText;
	private int oldMelons;

	// Use this for initialization
	void Start ()
	{
		// Keeps the last shown count so the text is only rebuilt when the melon total changes, not
		// every frame.
		melonsText.Text = Configuration.melons().ToString();
		oldMelons 		= Configuration.melons();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (oldMelons != Configuration.melons()) {
			melonsText.Text = Configuration.melons().ToString();
			oldMelons 		= Configuration.melons();
		}
	}
}
