/*
 * Loads the game's balance tuning as XML and copies its values into static fields on Configuration
 * and several gameplay classes. loadBalanceDataXML downloads the remote document. When the
 * download or the parse fails, loadLocalXml uses the last remote copy saved through
 * Configuration.remoteBalance, or the bundled xmlData asset if nothing is saved. Both paths end in
 * parseData, so those fields keep whatever values they had until a load completes.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System;
using System.Globalization;

public class BalanceLoaderOperations : MonoBehaviour {

    public TextAsset xmlData;

	private string BALANCE_DATA_XML = "https://config.example/ultimate/game-configuration/google/com.velsato.bugslife";


    /// <summary>
    /// Run this with StartCoroutine; yield return www suspends it until the request finishes.
    /// </summary>
    public IEnumerator loadBalanceDataXML()
    {
        WWW www = new WWW(BALANCE_DATA_XML);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {         
			// The raw text is saved only once it parses, so loadLocalXml never reads a broken copy;
			// a body that does not parse falls back like a failed request.
			try
			{
            XmlDocument balanceXml = new XmlDocument();
            // A null resolver stops LoadXml from fetching external DTDs or entities that the
            // document refers to.
            balanceXml.XmlResolver = null;
            balanceXml.LoadXml(www.text);
            // If parseData throws partway, the fields set before the failing node keep the remote
            // values until loadLocalXml runs parseData again over the fallback document.
            parseData(balanceXml);
			Configuration.remoteBalance(www.text);
			}
			catch (Exception e)
			{
				Debug.Log("ERROR remote balance: " + e.Message);
				loadLocalXml();
			}
        }
        else
        {
			Debug.Log("ERROR remote balance: "+www.error);
            loadLocalXml();
        }
    }

    private void loadLocalXml()
    {
        XmlDocument balanceXml = new XmlDocument();
        balanceXml.XmlResolver = null;
		// Parse errors on this path are not caught here and propagate out of the caller.
		if(Configuration.remoteBalance()!=String.Empty){
			print("loading saved REMOTE BALANCE");
			balanceXml.LoadXml(Configuration.remoteBalance());
		}else{
			print("loading local balance XML");
	        balanceXml.LoadXml(xmlData.text);
		}
        parseData(balanceXml);
    }

    /// <summary>
    /// Every SelectSingleNode path here is required. A missing element yields null, so .InnerText
    /// throws NullReferenceException, and text that does not parse throws FormatException. Floats
    /// use InvariantCulture, so "0.5" reads the same on a device whose locale writes a comma
    /// decimal.
    /// </summary>
    private void parseData(XmlDocument xmlDoc)
    {
        Configuration.MODULE_TYPE_CHANGE_DISTANCE = int.Parse(xmlDoc.SelectSingleNode("balanceData/moduleTypeChangeDistance").InnerText);
        
        Configuration.MIN_START_SPEED = float.Parse(xmlDoc.SelectSingleNode("balanceData/minStartSpeed").InnerText, CultureInfo.InvariantCulture);
		Configuration.MIN_START_SPEED_TUTORIAL = float.Parse(xmlDoc.SelectSingleNode("balanceData/minStartSpeedTutorial").InnerText, CultureInfo.InvariantCulture);
        Configuration.MAX_SPEED = float.Parse(xmlDoc.SelectSingleNode("balanceData/maxSpeed").InnerText, CultureInfo.InvariantCulture);
        
        Configuration.DISTANCE_BEFORE_FIRST_POWERUP = int.Parse(xmlDoc.SelectSingleNode("balanceData/distanceBeforeFirstPowerUp").InnerText);
        Configuration.DISTANCE_BEFORE_NEXT_POWERUP = int.Parse(xmlDoc.SelectSingleNode("balanceData/distanceBeforeNextPowerUp").InnerText);
        Configuration.DISTANCE_BEFORE_YELLOW = int.Parse(xmlDoc.SelectSingleNode("balanceData/distanceBeforeYellow").InnerText);
        Configuration.XP_PER_LEVEL = int.Parse(xmlDoc.SelectSingleNode("balanceData/xpPerLevel").InnerText);
        Configuration.EASY_MODE = int.Parse(xmlDoc.SelectSingleNode("balanceData/easyModeMeters").InnerText);

        //Negative powerups
        Configuration.DISTANCE_BEFORE_FIRST_POWERDOWN = int.Parse(xmlDoc.SelectSingleNode("balanceData/distanceBeforeFirstPowerDown").InnerText);
        Configuration.DISTANCE_BEFORE_NEXT_POWERDOWN = int.Parse(xmlDoc.SelectSingleNode("balanceData/distanceBeforeNextPowerDown").InnerText);
        Module.SHOULD_PLACE_POWER_UP = int.Parse(xmlDoc.SelectSingleNode("balanceData/shoudPlacePowerUp").InnerText);
        Module.SHOULD_PLACE_POWER_DOWN = int.Parse(xmlDoc.SelectSingleNode("balanceData/shoudPlacePowerDown").InnerText);


        // Each product element's id attribute is a key in ProductIds.VALUES. A repeated id
        // overwrites the earlier entry, so the last one in the document wins.
        foreach (XmlNode node in xmlDoc.SelectNodes("balanceData/store/product"))
        {
            ProductIds.VALUES[node.Attributes.GetNamedItem("id").Value] = int.Parse(node.InnerText);
        }

        Upgrades.COEF = int.Parse(xmlDoc.SelectSingleNode("balanceData/upgradePriceCoef").InnerText);
        foreach (XmlNode node in xmlDoc.SelectNodes("balanceData/upgrades/upgrade"))
        {
            Upgrades.PRICE_BASE[node.Attributes.GetNamedItem("id").Value] = int.Parse(node.SelectSingleNode("basePrice").InnerText);

            // reqLevel is optional. When it is absent, any REQUIRED_LEVEL entry for this id keeps
            // its previous value.
            if (node.SelectSingleNode("reqLevel") != null)
            {
                Upgrades.REQUIRED_LEVEL[node.Attributes.GetNamedItem("id").Value] = int.Parse(node.SelectSingleNode("reqLevel").InnerText);   
            }         
        }

        PowerUp.BASE_GREEN_CHERRY_AMOUNT = int.Parse(xmlDoc.SelectSingleNode("balanceData/baseGreenCherryAmount").InnerText);
        PowerUp.UPDATE_DISTANCE_BEFORE_YELLOW = int.Parse(xmlDoc.SelectSingleNode("balanceData/updateDistanceBeforeYellow").InnerText);
        PowerUp.UPDATE_YELLOW_CHERRY_AMOUNT = int.Parse(xmlDoc.SelectSingleNode("balanceData/updateYellowCherryAmount").InnerText);
        PowerUp.UPDATE_SAVE_ME_COST = int.Parse(xmlDoc.SelectSingleNode("balanceData/upgradeSaveMeCost").InnerText);

        MagnetContoller.BASE_MAGNET_TIME = int.Parse(xmlDoc.SelectSingleNode("balanceData/baseMagnetTime").InnerText);
        MagnetContoller.UPDATE_MAGNET_TIME = int.Parse(xmlDoc.SelectSingleNode("balanceData/upgradeMagnetTime").InnerText);
        LightningController.BASE_LIGHTNING_TIME = int.Parse(xmlDoc.SelectSingleNode("balanceData/baseFlashTime").InnerText);

        LightningController.UPDATE_LIGHTNING_TIME = int.Parse(xmlDoc.SelectSingleNode("balanceData/upgradeFlashTime").InnerText);

        LightningController.FILL_TURBO_TIME = int.Parse(xmlDoc.SelectSingleNode("balanceData/fillFlashTime").InnerText);
        ShieldController.BASE_SHIELD_TIME = int.Parse(xmlDoc.SelectSingleNode("balanceData/baseShieldTime").InnerText);

        DrunkController.BASE_DRUNK_TIME = int.Parse(xmlDoc.SelectSingleNode("balanceData/baseDrunkTime").InnerText);

        MistController.BASE_MIST_TIME = int.Parse(xmlDoc.SelectSingleNode("balanceData/baseMistTime").InnerText);

        foreach (XmlNode node in xmlDoc.SelectNodes("balanceData/characters/character")) {
            // Characters are looked up, not created. The XML only updates entries already held in
            // CharacterData.BUGS_DATA, and the cast requires each entry to be a Hashtable.
            Hashtable charData = (Hashtable)CharacterData.BUGS_DATA[node.Attributes.GetNamedItem("id").Value];


            charData["name"] = node.SelectSingleNode("name").InnerText;

            charData["currency"] = node.SelectSingleNode("currency").InnerText;

            charData["price"] = int.Parse(node.SelectSingleNode("price").InnerText);

            charData["levelReq"] = int.Parse(node.SelectSingleNode("levelReq").InnerText);

            charData["bonusMagnet"] = int.Parse(node.SelectSingleNode("bonusMagnet").InnerText);

            charData["bonusFlash"] = int.Parse(node.SelectSingleNode("bonusFlash").InnerText);

            // Only the exact text "true" counts; "True" or "1" give false.
            charData["unlockedDefault"] = node.SelectSingleNode("unlockedDefault").InnerText == "true";

           
        }


    }
}
