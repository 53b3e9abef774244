/*
 * Runs one level-gated upgrade row. If the player's real level reaches the required level, it
 * reads the saved upgrade count, derives the next price, lights the bar segments and wires the buy
 * button. Otherwise it hides the price, bar and button and shows the required level instead. A
 * purchase spends cherries, stores the new count, recomputes the price and refreshes the row.
 * Without enough cherries it opens the store, and on return it logs whether cherries rose while
 * the store was open. The number of bar segments sets the upgrade cap.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeGroup : MonoBehaviour 
{
	public string id;
	public CCText priceText;
	public CCText description;
	public GameObject buyButton;
    public UpgradeBarPiece[] bars;
    public GameObject priceIcon;
    public GameObject maxIcon;
    public CCText requiredLevel;
    public VerticalScroller scroller;
	public ParticleEmitter upgradeEffect;

	/// <summary>
	/// upgradesCount is the saved level for id and maxUpgrades is bars.Length; the row counts as
	/// maxed once the first reaches the second.
	/// </summary>
	private int upgradesCount;
	private int maxUpgrades;
	private int basePrice;
	private int price;
	public int currentCherries;
	
	void Start() 
	{
        int minLevel = (int)Upgrades.REQUIRED_LEVEL[id];
        if(LevelUtils.getRealLevel() >= minLevel) 
        {
            basePrice = (int)Upgrades.PRICE_BASE[id];
            
            maxUpgrades = bars.Length;
            upgradesCount = Configuration.upgrade(id);
            
            // This is the price of the next step with n upgrades owned: base + (base*(n+1) +
            // base*COEF)*n. With n = 0 it is just base. With base 100 and COEF 1, n = 1 gives 100
            // + (200+100)*1 = 400 and n = 2 gives 100 + (300+100)*2 = 900.
            price = basePrice + (basePrice*(upgradesCount+1)+basePrice*Upgrades.COEF)*upgradesCount;

            updatePriceDescriptionAndBuyButton();
            updateBar();
            
            // The handler is registered only on this unlocked branch, so a locked row never
            // reaches onBuyUpgradePressed.
            InteractionUtils.addObject(buyButton, "onBuyUpgradePressed", gameObject, Utils.getCamera("HudCam"));
        }
        else 
        {
            foreach(UpgradeBarPiece bar in bars) bar.gameObject.SetActive(false);
            priceText.gameObject.SetActive(false);
            buyButton.SetActive(false);
            priceIcon.SetActive(false);
            description.gameObject.SetActive(false);
            
            requiredLevel.gameObject.SetActive(true);
            requiredLevel.Font = FontLocalizer.getFont();
            requiredLevel.renderer.materials = new Material[] { FontLocalizer.getSmooth() };
            requiredLevel.Text = Localizer.getString("upgradeDesc_requiredLevel", new string[] { minLevel.ToString() });
        }
	}
	
	void updatePriceDescriptionAndBuyButton()
	{
		// At the cap, the price, button and price icon are hidden and the max icon shown, so no
		// further purchase can start from this row.
		if(upgradesCount >= maxUpgrades) 
		{
			priceText.gameObject.SetActive(false);
			buyButton.SetActive(false);
			priceIcon.SetActive(false);
            maxIcon.SetActive(true);
		}
		else priceText.Text = price.ToString();
		
		description.Font = FontLocalizer.getFont();
		description.renderer.materials = new Material[] { FontLocalizer.getSmooth() };
		// Each id fills the localized description with its own constant; an id not listed here
		// leaves the description text as it was.
		switch(id) 
		{
		case "magnetDuration":
            description.Text = Localizer.getString(Upgrades.DESCRIPTION[id].ToString(), new string[] { MagnetContoller.UPDATE_MAGNET_TIME.ToString() });
			break;
		case "saveMeCost":
            description.Text = Localizer.getString(Upgrades.DESCRIPTION[id].ToString(), new string[] { PowerUp.UPDATE_SAVE_ME_COST.ToString() });
			break;
		case "lightningDuration":
            description.Text = Localizer.getString(Upgrades.DESCRIPTION[id].ToString(), new string[] { LightningController.UPDATE_LIGHTNING_TIME.ToString() });
			break;
        case "greenCherryAmount":
            description.Text = Localizer.getString(Upgrades.DESCRIPTION[id].ToString(), new string[] { PowerUp.BASE_GREEN_CHERRY_AMOUNT.ToString() });
            break;
        case "yellowCherryStart":
            description.Text = Localizer.getString(Upgrades.DESCRIPTION[id].ToString(), new string[] { PowerUp.UPDATE_DISTANCE_BEFORE_YELLOW.ToString() });
            break;
        case "yellowCherryAmount":
            description.Text = Localizer.getString(Upgrades.DESCRIPTION[id].ToString(), new string[] { PowerUp.UPDATE_YELLOW_CHERRY_AMOUNT.ToString() });
            break;
		}
	}
	
	void updateBar()
	{
		// This only turns segments on, so earlier segments stay lit; it needs upgradesCount to be
		// at most bars.Length.
		for(int i = 0; i < upgradesCount; i++) 
		{
            bars[i].enable(true);
		}
	}
	
	void onBuyUpgradePressed()
	{
        // A release that ends a scroll drag is not treated as a buy tap.
        if(scroller.isMoved()) return;
		
    	if(Configuration.cherries() >= price) 
		{
			SoundManager.playUpgrade();
			Configuration.cherries(Configuration.cherries() - price);
			Configuration.upgrade(id, Configuration.upgrade(id) + 1);
				
			ParseOperations.instance.PushSubscribe(ParseData.CHANNEL_WHOUPGRADES);
            
            // The count is read back from Configuration, so the row follows what was just stored.
            upgradesCount = Configuration.upgrade(id);
            price = basePrice + (basePrice*(upgradesCount+1)+basePrice*Upgrades.COEF)*upgradesCount;
            
            updatePriceDescriptionAndBuyButton();
            updateBar();
            
            // After a purchase upgradesCount is at least 1, so the effect lands on the segment
            // that was just lit.
            upgradeEffect.gameObject.transform.position = bars[upgradesCount-1].gameObject.transform.position;
            upgradeEffect.Emit();

            FlurryAndroid.logEvent(FlurryEvents.UPGRADES_MADE, new Dictionary<string, string>{{id, upgradesCount.ToString()}}, false);
            FlurryAndroid.logEvent(FlurryEvents.UPGRADES[id].ToString(), new Dictionary<string, string>{{FlurryEvents.BY_SESSION, FlurryEvents.USED}}, false);
		}
		else
		{
			// This snapshots cherries before the store opens; onStoreClosed compares against it to
			// log purchased or not purchased.
			currentCherries = Configuration.cherries();
			PopupManager.instance.hudCam = Utils.getCamera("HudCam");
			PopupManager.instance.showStorePopup("onStoreClosed", this.gameObject, false);
			
		}
	}
	
	public void onStoreClosed()
	{
		print("onStoreClosed");
		
		Configuration.lastScreen(FlurryEvents.SCREEN_UPGRADES);
		
		Dictionary<string, string> upgradePurchased = new Dictionary<string, string>();
		if (Configuration.cherries() > currentCherries) { upgradePurchased[FlurryEvents.BY_SESSION] = FlurryEvents.PURCHASED; }
		else { upgradePurchased[FlurryEvents.BY_SESSION] = FlurryEvents.NOT_PURCHASED; }
		FlurryAndroid.logEvent(FlurryEvents.UPGRADES[id].ToString(), upgradePurchased, false);
		
		// The snapshot is reset so a later close compares against the current balance.
		currentCherries = Configuration.cherries();
    }
    
    void OnDestroy()
    {
        InteractionUtils.removeObject(buyButton);
    }
}
