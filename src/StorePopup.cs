/*
 * Store popup that hosts the scroller of store items, optionally starting it at the melons
 * section, and can open a free popup on top of itself. Closing notifies the caller and removes
 * this popup through the popup manager.
 */
using UnityEngine;

/*
 Popup that 'hosts' a VerticalScroller containing the Bug Store items
*/
public class StorePopup : MonoBehaviour 
{
	// Store popup callbacks
	public string closedCallback;
	public GameObject callbackTarget;
	
	public GameObject closeButton;
	public GameObject freeButton;
	public VerticalScroller scroller;
	[HideInInspector]
	public bool scrollToMelons = false;
	
	// Buy Fruits label
	public CCText buyFruitsText;

	
	////////////////////////////
	// INITIALIZATION
	private void Start ()
	{
		Configuration.lastScreen(FlurryEvents.SCREEN_STORE);

		// Localize texts
		buyFruitsText.Font = FontLocalizer.getFont();
		buyFruitsText.renderer.materials = new Material[] {
			FontLocalizer.getShadow(),
			FontLocalizer.getOutline(FontOutlineColor.Black)
		};
		buyFruitsText.Text = Localizer.getString("buyFruits_buyFruits");
		
		
		InteractionUtils.addObject(closeButton, "onClosePressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(freeButton, "onFreePressed", gameObject, Utils.getCamera("HudCam"));
		if (scrollToMelons) {
			// Only applied when showStorePopup passed scrollToMelons as true.
			scroller.initialPosY = 11;
		}
	}
	
	////////////////////////////
	// BUTTON ACTIONS
	public void onClosePressed()
	{
		SoundManager.playButton();
		callbackTarget.SendMessage(closedCallback);
		PopupManager.instance.removePopup(gameObject);
	}

	public void onFreePressed()
	{
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		// showFreePopup does not clear the stack, so the store stays open beneath it, and
		// onFreeClosed is sent back to this object.
		PopupManager.instance.showFreePopup("onFreeClosed", gameObject);
	}

	public void onFreeClosed()
	{
		// Marks the store as the last screen again, so its Escape check in Update works after the
		// free popup closes.
		Configuration.lastScreen(FlurryEvents.SCREEN_STORE);
	}

	////////////////////////////
	// OTHER
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && Configuration.lastScreen() == FlurryEvents.SCREEN_STORE) {
			onClosePressed();
		}
	}
	
	private void OnDestroy()
	{
		InteractionUtils.removeObject(closeButton);
		InteractionUtils.removeObject(freeButton);
	}
}
