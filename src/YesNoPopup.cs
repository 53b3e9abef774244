/*
 * Shows a message with localized yes and no buttons. Each button plays a click, sends its named
 * callback message to callbackTarget, and then removes the popup. OnDestroy unregisters both
 * buttons.
 */
using UnityEngine;

public class YesNoPopup : MonoBehaviour 
{
	public string message;
	public string yesCallback;
	public string noCallback;
	public GameObject callbackTarget;
	public CCText textField;
	public GameObject yesButton;
	public GameObject noButton;
	public CCText yesText;
	public CCText noText;
	
	void Start() 
	{
		// The message gets a shadow and a black outline; yes uses a black outline and no a white
		// one.
		textField.Font = FontLocalizer.getFont();
		textField.renderer.materials = new Material[] { 
			FontLocalizer.getShadow(), 
			FontLocalizer.getOutline(FontOutlineColor.Black)
		};
		textField.Text = message;
		
		yesText.Font = FontLocalizer.getFont();
		yesText.renderer.materials = new Material[] { 
			FontLocalizer.getOutline(FontOutlineColor.Black)
		};
		yesText.Text = Localizer.getString("popup_yes");
		
		noText.Font = FontLocalizer.getFont();
		noText.renderer.materials = new Material[] { 
			FontLocalizer.getOutline(FontOutlineColor.White)
		};
		noText.Text = Localizer.getString("popup_no");
        
            InteractionUtils.addObject(yesButton, "onYesPressed", gameObject, Utils.getCamera("HudCam"));
            InteractionUtils.addObject(noButton, "onNoPressed", gameObject, Utils.getCamera("HudCam"));
	}
	
	public void onYesPressed() 
	{
        SoundManager.playButton();
        
        callbackTarget.SendMessage(yesCallback);
        PopupManager.instance.removePopup(this.gameObject);
	}
	
	public void onNoPressed() 
	{
        SoundManager.playButton();
        
        // The no path accepts a null callbackTarget or a target without a noCallback method;
        // either way the popup is removed.
        if(callbackTarget != null) callbackTarget.SendMessage(noCallback, SendMessageOptions.DontRequireReceiver);
        PopupManager.instance.removePopup(this.gameObject);
	}
    
    void OnDestroy()
    {
        InteractionUtils.removeObject(yesButton);
        InteractionUtils.removeObject(noButton);
    }
}
