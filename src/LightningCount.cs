/*
 * Shows the stored lightning count, polling Configuration each frame and rewriting the text only
 * when the value changes.
 */
using UnityEngine;

public class LightningCount : MonoBehaviour
{
	public CCText text;
	private int oldLightnings;
	
	void Start()
	{
    	text.Text = Configuration.lightnings().ToString();
    	oldLightnings = Configuration.lightnings();
	}

	void Update()
	{
    	if (oldLightnings != Configuration.lightnings())
    	{
        	text.Text = Configuration.lightnings().ToString();
        	oldLightnings = Configuration.lightnings();
    	}
	}
}
