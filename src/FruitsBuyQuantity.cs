using UnityEngine;

/// <summary>
/// Sets a store item's quantity label from its product id; ids outside the listed cases leave the
/// label text untouched, though font and material are still applied.
/// A tap on a paid item buys one pack of it.
/// </summary>
public class FruitsBuyQuantity : MonoBehaviour
{
    public string id;
    public CCText fruitsQuantityText;

    private void Start()
    {
        this.fruitsQuantityText.Font = FontLocalizer.getFont();
        this.fruitsQuantityText.renderer.materials = new Material[] { FontLocalizer.getSmooth() };
        switch (this.id)
        {
            case "cherries1":
            case "cherries2":
            case "cherries3":
            case "cherries4":
                // The four cherry packs share one localized string and differ only in the count
                // read from ProductIds.VALUES, so each id must have an entry there.
                this.fruitsQuantityText.Text = Localizer.getString("buyFruits_cherries", new string[] { ProductIds.VALUES[this.id].ToString() });
                InteractionUtils.addObject(this.gameObject, "onBuyPressed", this.gameObject, Utils.getCamera("HudCam"));
                break;

            case "melons1":
            case "melons2":
            case "melons3":
            case "melons4":
                this.fruitsQuantityText.Text = Localizer.getString("buyFruits_melons", new string[] { ProductIds.VALUES[this.id].ToString() });
                InteractionUtils.addObject(this.gameObject, "onBuyPressed", this.gameObject, Utils.getCamera("HudCam"));
                break;

            case "melonsRewardedVideo":
                // The rewarded-video pack is not looked up in ProductIds; its quantity is written
                // here and must be kept in step with the reward by hand.
                this.fruitsQuantityText.Text = Localizer.getString("buyFruits_melons", new string[] { "20" });
                break;
        }
    }

    private void onBuyPressed()
    {
        PurchaseOperations.instance.buyProduct(this.id, 1, null, null);
    }
}
