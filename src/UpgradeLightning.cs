/*
 * Sells lightning charges at the fixed PRICE_BASE price for id. Each purchase with enough cherries
 * deducts the price, adds one to the saved lightning count, refreshes the count label and plays an
 * effect on it. Otherwise the store popup opens. There is no level gate and no cap.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeLightning : MonoBehaviour 
{
	public string id;
	public CCText priceText;
	public CCText description;
	public GameObject buyButton;
	public CCText countText;
    
    public ParticleEmitter upgradeEffect;
    public VerticalScroller scroller;

	void Start() 
	{
		updateCount();
        
        priceText.Text = Upgrades.PRICE_BASE[id].ToString();
		
		description.Font = FontLocalizer.getFont();
		description.renderer.materials = new Material[] { FontLocalizer.getSmooth() };
		description.Text = Localizer.getString(Upgrades.DESCRIPTION[id].ToString());
		
		InteractionUtils.addObject(buyButton, "onBuyUpgradePressed", gameObject, Utils.getCamera("HudCam"));
	}
	
	void updateCount()
	{
		countText.Text = Configuration.lightnings().ToString();
	}
	
	void onBuyUpgradePressed()
	{
        // Taps that end a scroll drag are ignored.
        if(scroller.isMoved()) return;
        
		if(Configuration.cherries() >= (int)Upgrades.PRICE_BASE[id]) 
		{
            SoundManager.playUpgrade();
            
			Configuration.cherries(Configuration.cherries() - (int)Upgrades.PRICE_BASE[id]);
			Configuration.lightnings(Configuration.lightnings() + 1);
            updateCount();
            
            // The effect is placed on the count label that just changed.
            upgradeEffect.gameObject.transform.position = countText.gameObject.transform.position;
            upgradeEffect.Emit();

            FlurryAndroid.logEvent(FlurryEvents.TURBO_BOUGHT, new Dictionary<string, string>{{FlurryEvents.TURBO_BOUGHT, "Count"}}, false);
		}
		else
		{
			PopupManager.instance.hudCam = Utils.getCamera("HudCam");
			PopupManager.instance.showStorePopup("onStoreClosed", this.gameObject, false);
		}
	}
	
	public void onStoreClosed()
	{
		print("onStoreClosed");
		// When the store closes, the upgrades screen is restored as the recorded last screen.
		Configuration.lastScreen(FlurryEvents.SCREEN_UPGRADES);
	}
    
    void OnDestroy()
    {
        InteractionUtils.removeObject(buyButton);
    }
}
