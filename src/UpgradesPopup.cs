/*
 * Drives the upgrades popup. Start marks the upgrades screen as the last screen, localizes the
 * title and store-button text, and registers both buttons. Closing sends the closedCallback
 * message to callbackTarget and then removes the popup. The store button opens the store popup on
 * top; when it closes, the screen mark is restored and the menu animation replayed. Escape closes
 * the popup only while the upgrades screen is the recorded last screen.
 */
using UnityEngine;

public class UpgradesPopup : MonoBehaviour 
{
	public string closedCallback;
	public GameObject callbackTarget;
	public GameObject closeButton;
    public GameObject buyFruitsButton;
	public CCText buyFruitsText;
    public CCText upgradesText;
	
	void Start() 
	{
		Configuration.lastScreen(FlurryEvents.SCREEN_UPGRADES);
		
		upgradesText.Font = FontLocalizer.getFont();
		upgradesText.renderer.materials = new Material[] { 
			FontLocalizer.getShadow(), 
			FontLocalizer.getOutline(FontOutlineColor.Black)
		};
		upgradesText.Text = Localizer.getString("upgradesPopup_upgrades");
		
		buyFruitsText.Font = FontLocalizer.getFont();
		buyFruitsText.renderer.materials = new Material[] { 
			FontLocalizer.getShadow(), 
			FontLocalizer.getOutline(FontOutlineColor.Black)
		};
		buyFruitsText.Text = Localizer.getString("mainMenu_buyFruits");
        
            InteractionUtils.addObject(closeButton, "onClosePressed", gameObject, Utils.getCamera("HudCam"));
            InteractionUtils.addObject(buyFruitsButton, "onStorePressed", gameObject, Utils.getCamera("HudCam"));
	}
	
	public void onClosePressed() 
	{
        SoundManager.playButton();
        
        // The message is sent before removal, while this popup still exists.
        callbackTarget.SendMessage(closedCallback);
        PopupManager.instance.removePopup(this.gameObject);
	}
    
    public void onStorePressed()
    {
        SoundManager.playButton();
        
        PopupManager.instance.hudCam = Utils.getCamera("HudCam");
        PopupManager.instance.showStorePopup("onStoreClosed", this.gameObject, false);
    }
    
    public void onStoreClosed()
    {
        print("onStoreClosed");
        Configuration.lastScreen(FlurryEvents.SCREEN_UPGRADES);
        
        gameObject.GetComponent<MenuAnimation>().startAnimation();
    }

	void Update() 
	{
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape acts only when the upgrades screen is the recorded last screen; Start and
            // onStoreClosed set it to that value.
            if(Configuration.lastScreen() == FlurryEvents.SCREEN_UPGRADES)
            {
                onClosePressed();
            }
        }
	}
    
    void OnDestroy()
    {
        InteractionUtils.removeObject(closeButton);
        InteractionUtils.removeObject(buyFruitsButton);
    }
}
