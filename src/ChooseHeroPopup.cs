/*
 * Runs the character-select screen: it restores the saved character index, puts the main camera on
 * that character, and moves the camera along a shared arc when the arrows or a swipe step left or
 * right. While a move runs, animatingSwitchHero blocks further steps, play, home and unlock. When
 * the move ends, the name, bonus, arrows and unlock/play buttons are rebuilt for the new index.
 * Locked characters show an unlock button that spends melons or cherries. Unlocked ones show play
 * and an upgrades button whose badge counts affordable upgrades and pulses while that count is
 * above zero.
 */
using UnityEngine;
using System.Collections;

public class ChooseHeroPopup : MonoBehaviour 
{
	public  GameObject 	loadingScreen;
	public 	GameObject 	homeButton;
	public 	GameObject 	playButton;
	public 	GameObject	playButton2;
	public 	GameObject	upgradesButton;
	public  CCText 		upgradesCountText;
	public 	GameObject 	upgradesCount;
	
	/// <summary>
	/// Indexed with the same currentChar as CharacterData.BUGS_IDS, so entry i is expected to be
	/// the character for BUGS_IDS[i].
	/// </summary>
	public Character[] 	characters;
	public Vector3 		startCamPoint;
	public 	Vector3		camOffset;
	
	public CCText 		charName;
	public GameObject 	leftArrow;
	public GameObject 	rightArrow;
	public BonusGroup	bonusGroup;
	public CCText	levelRequired;
	public UnlockButton	unlockButton;

	/// <summary>
	/// Index into both BUGS_IDS and characters; it changes as soon as an arrow move starts, while
	/// the name and buttons catch up only in onSwitchHeroAnimEnd.
	/// </summary>
	int 	currentChar;
	/// <summary>
	/// True from the start of a camera move until its oncomplete callback; it guards the arrows,
	/// play, home and unlock, but not the upgrades button.
	/// </summary>
	bool 	animatingSwitchHero;

	public CCText chooseHeroText;
	public CCText upgradesText;
	/// <summary>
	/// Set once home is pressed so that a second press cannot start another scene load.
	/// </summary>
	private bool homePressed;
	/// <summary>
	/// The badge's resting scale, taken at Start; every pulse shrinks from it.
	/// </summary>
	private Vector3 upgradesCountScale;

	private void Start()
	{
		// Recording this screen lets the Escape check in Update tell whether a popup has taken
		// over.
		Configuration.lastScreen(FlurryEvents.SCREEN_CHOOSE_CHAR);

		chooseHeroText.Font = FontLocalizer.getFont();
		chooseHeroText.renderer.materials = new Material[]{FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black)};
		chooseHeroText.Text = Localizer.getString("chooseHero_chooseHero");

		upgradesText.Font = FontLocalizer.getFont();
		upgradesText.renderer.materials = new Material[]{FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black)};
		upgradesText.Text = Localizer.getString("chooseHero_upgrades");

		levelRequired.Font = FontLocalizer.getFont();
		levelRequired.renderer.materials = new Material[]{FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black)};
		
		// Read before calcUpgradesCount, whose pulse scales relative to this value.
		upgradesCountScale = upgradesCount.transform.localScale;
		calcUpgradesCount();
		
		InteractionUtils.addObject(this.homeButton, "onHomePressed", this.gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(this.playButton, "onPlayPressed", this.gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(this.upgradesButton, "onUpgradesPressed", this.gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(this.leftArrow, "onLeftArrowPressed", this.gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(this.rightArrow, "onRightArrowPressed", this.gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(this.unlockButton.gameObject, "onUnlockPressed", this.gameObject, Utils.getCamera("HudCam"));
		
		// For an unlocked character this also reaches setupUnlockButton, which runs
		// calcUpgradesCount a second time.
		checkCurrentHero();

		// swipeEvent is reached through the type, so the handler is removed again in OnDestroy;
		// otherwise the event would keep calling into a destroyed screen.
		SwipeDetect.swipeEvent += swipeDetected;
	}
	
	private void swipeDetected(SwipeDetect.SwipeDirection dir)
	{
		// Swipes are ignored while any popup is open, so the carousel cannot move behind the store
		// or upgrades popup.
		if(!PopupManager.isPopupActive())
		{
			switch(dir)
			{
			// A swipe to the left brings in the next character, the same as the right arrow.
			case SwipeDetect.SwipeDirection.Left:
				this.onRightArrowPressed();
				break;
				
			case SwipeDetect.SwipeDirection.Right:
				this.onLeftArrowPressed();
				break;
			}
		}
	}
	
	/// <summary>
	/// Counts upgrades the player can buy right now: reached by level, still below level 5, and
	/// costing no more than the cherry balance.
	/// </summary>
	private void calcUpgradesCount() 
	{
		int count = 0;
		for(int i = 0; i < Upgrades.UPGRADE_IDS.Length; i++)
		{
			int reqLevelUpgrade = (int)Upgrades.REQUIRED_LEVEL[Upgrades.UPGRADE_IDS[i]];
			if(LevelUtils.getRealLevel() >= reqLevelUpgrade)
			{
				int lvlUpgrade = Configuration.upgrade(Upgrades.UPGRADE_IDS[i]);
				int priceBase = (int)Upgrades.PRICE_BASE[Upgrades.UPGRADE_IDS[i]];
				if(lvlUpgrade < 5)
				{
					// Price of the next level: at level 0 it is just priceBase, and with priceBase
					// 100 at level 1 it is 100 + (200 + 100·COEF).
					int totalPrice = priceBase + (priceBase*(lvlUpgrade+1) + priceBase * Upgrades.COEF) * lvlUpgrade;
					if(Configuration.cherries() >= totalPrice)
					{
						count++;
					}
				}
			}
		}
		this.upgradesCountText.Text = count.ToString();
		// Stopping the tween before hiding the badge ends the pulse loop, which would otherwise
		// keep rescheduling itself.
		if(count == 0)
		{
			iTween.Stop(this.upgradesCount);
			this.upgradesCount.SetActive(false);
		}
		else
		{
			this.upgradesCount.SetActive(true);
			this.startScaleUp();
		}
	}

	public void onHomePressed()
	{
		if(!this.homePressed)
		{
			if(!animatingSwitchHero)
			{
				this.homePressed = true;
				SoundManager.playButton();
				this.loadingScreen.SetActive(true);
				// Home also loads the game scene; only play stores the shown character and sets
				// tryAgain first.
				Application.LoadLevel(Scenes.GAME);
			}
		}
	}
	
	public void onPlayPressed()
	{
		if(!animatingSwitchHero)
		{
			SoundManager.playButton();
			Configuration.currentCharacterId(CharacterData.BUGS_IDS[currentChar]);
			Configuration.tryAgain(true);
			loadingScreen.SetActive(true);
			Application.LoadLevel(Scenes.GAME);
		}
	}

	/// <summary>
	/// Not blocked by animatingSwitchHero; the close callback onUpgradesClosed restores this
	/// screen's lastScreen and recounts the badge after any purchases.
	/// </summary>
	public void onUpgradesPressed()
	{
		SoundManager.playButton();
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		PopupManager.instance.showUpgradesPopup("onUpgradesClosed", this.gameObject);
	}
	
	public void onUpgradesClosed() 
	{
		Configuration.lastScreen(FlurryEvents.SCREEN_CHOOSE_CHAR);
		calcUpgradesCount();
	}
	
	private void checkCurrentHero()
	{
		// If no id matches the saved one, currentChar keeps its previous value, which is 0 on
		// first use.
		for(int i = 0; i < CharacterData.BUGS_IDS.Length; i++)
		{
			if(CharacterData.BUGS_IDS[i] == Configuration.currentCharacterId())
			{
				currentChar = i;
			}
		}
		Character currentCharacter = characters[currentChar];
		currentCharacter.enableIdleAnim(true);
		// Places the camera without animation: index 2 puts it at startCamPoint + 2·camOffset.
		Camera.main.transform.position = startCamPoint + (currentChar * camOffset);

		checkArrows();
		setupCharName(); 
		setupCharBonus(); 
		setupUnlockButton();
	}
	
	public void onLeftArrowPressed()
	{
		if(currentChar > 0 && !this.animatingSwitchHero)
		{
			SoundManager.playMovementLeftRight();
			animatingSwitchHero = true;
			Character current = characters[currentChar];
			// The idle animation switches at once, before the camera arrives.
			current.enableIdleAnim(false);
			currentChar--;
			Character left = characters[currentChar];
			left.enableIdleAnim(true);

			// The same arc as the right move, walked backward. It is shifted by 0.5 in z per index
			// after the decrement, while the right move shifts by the index before its increment.
			// A step between indices 1 and 2 therefore uses the same 0.5 shift in both directions.
			Vector3[] reversedPath = iTweenPath.GetPathReversed("ChooseCharArc");
			for(int i = 0; i < reversedPath.Length; i++)
			{
				reversedPath[i] += new Vector3(0f, 0f, 0.5f * currentChar);
			}

			GameObject cam = Camera.main.gameObject;
			Hashtable hash = new Hashtable();
			hash.Add("path", reversedPath);
			// With movetopath false, iTween follows the path from its first point without adding a
			// curve from the camera's current position.
			hash.Add("movetopath", false);
			hash.Add("orienttopath", false);
			hash.Add("time", 1);
			hash.Add("delay", 0);
			hash.Add("easetype", "easeInOutCubic");
			hash.Add("oncomplete", "onSwitchHeroAnimEnd");
			hash.Add("oncompletetarget", this.gameObject);
			iTween.MoveTo(cam, hash);
		}
	}
	
	public void onRightArrowPressed()
	{
		if(currentChar < CharacterData.BUGS_IDS.Length - 1 && !this.animatingSwitchHero)
		{
			SoundManager.playMovementLeftRight();
			animatingSwitchHero = true;

			Vector3[] path = iTweenPath.GetPath("ChooseCharArc");
			for(int i = 0; i < path.Length; i++)
			{
				path[i] += new Vector3(0f, 0f, 0.5f * currentChar);
			}

			GameObject cam = Camera.main.gameObject;
			Hashtable hash = new Hashtable();
			hash.Add("path", path);
			hash.Add("movetopath", false);
			hash.Add("orienttopath", false);
			hash.Add("time", 1);
			hash.Add("delay", 0);
			hash.Add("easetype", "easeInOutCubic");
			hash.Add("oncomplete", "onSwitchHeroAnimEnd");
			hash.Add("oncompletetarget", this.gameObject);
			iTween.MoveTo(cam, hash);
			Character current = characters[currentChar];
			current.enableIdleAnim(false);
			currentChar++;
			Character right = characters[currentChar];
			right.enableIdleAnim(true);
		}
	}
	
	/// <summary>
	/// Runs as the camera tween's oncomplete callback. Name, bonus, arrows and buttons update only
	/// here, so during the move they still show the previous character.
	/// </summary>
	private void onSwitchHeroAnimEnd()
	{
		animatingSwitchHero = false;
		this.checkArrows();
		this.setupCharName();
		this.setupCharBonus();
		this.setupUnlockButton();
	}

	/// <summary>
	/// Hides the left arrow at index 0 and the right arrow at the last BUGS_IDS index, matching the
	/// bounds checks in the arrow handlers.
	/// </summary>
	private void checkArrows()
	{
		if(currentChar <= 0)
		{
			leftArrow.SetActive(false);
		}
		else
		{
			leftArrow.SetActive(true);
		}
		
		if(currentChar >= CharacterData.BUGS_IDS.Length - 1)
		{
			rightArrow.SetActive(false);
		}
		else
		{
			rightArrow.SetActive(true);
		}
	}
	
	private void setupCharName() 
	{
		string id = CharacterData.BUGS_IDS[currentChar];
		Hashtable dataBug = (Hashtable)CharacterData.BUGS_DATA[id];

		charName.Text = (string)dataBug["name"];
	}
	
	/// <summary>
	/// Only one bonus is shown: a positive bonusMagnet wins over bonusFlash, and the group is
	/// hidden when neither is positive.
	/// </summary>
	private void setupCharBonus() 
	{
		string id = CharacterData.BUGS_IDS[currentChar];
		Hashtable dataBug = (Hashtable)CharacterData.BUGS_DATA[id];

		if((int)dataBug["bonusMagnet"] > 0)
		{
			bonusGroup.gameObject.SetActive(true);
			bonusGroup.setupBonus("bonusMagnet", (int)dataBug["bonusMagnet"]);
		}
		else if ((int)dataBug["bonusFlash"] > 0)
		{
			bonusGroup.gameObject.SetActive(true);
			bonusGroup.setupBonus("bonusFlash", (int)dataBug["bonusFlash"]);
		}
		else
		{
			bonusGroup.gameObject.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// A character counts as unlocked when it is saved as unlocked or flagged unlockedDefault; that
	/// shows play and upgrades, and otherwise they are hidden and the unlock price is shown.
	/// </summary>
	private void setupUnlockButton()
	{
		string id = CharacterData.BUGS_IDS[currentChar];
		Hashtable dataBug = (Hashtable)CharacterData.BUGS_DATA[id];

		if(Configuration.unlockedCharacter(id) || (bool)dataBug["unlockedDefault"] )
		{
			levelRequired.gameObject.SetActive(false);
			unlockButton.gameObject.SetActive(false);
			
			upgradesButton.SetActive(true);
			calcUpgradesCount();
			playButton.SetActive(true);
			playButton2.SetActive(true);
		}
		else
		{
			// The level notice appears only when the requirement is above 1 and above the player's
			// level, for example levelReq 5 at level 3.
			if( (int)dataBug["levelReq"] > 1 && (int)dataBug["levelReq"] > LevelUtils.getRealLevel())
			{
				levelRequired.gameObject.SetActive(true);
				levelRequired.Text = Localizer.getString("chooseHero_requiredLevel", new string[1]{dataBug["levelReq"].ToString()});
			}
			else
			{
				levelRequired.gameObject.SetActive(false);
			}

			upgradesButton.SetActive(false);
			// The badge pulse is stopped before the badge is hidden, as in calcUpgradesCount.
			iTween.Stop(upgradesCount);
			upgradesCount.SetActive(false);
			playButton.SetActive(false);
			playButton2.SetActive(false);
			unlockButton.gameObject.SetActive(true);
			unlockButton.setupUnlock((string)dataBug["currency"], (int)dataBug["price"]);
		}	
	}

	/// <summary>
	/// Buys the shown character if the player's level is high enough; a currency other than melons
	/// or cherries does nothing.
	/// </summary>
	private void onUnlockPressed()
	{
		if(this.animatingSwitchHero)
		{
			return;
		}
		SoundManager.playButton();
		
		string id = CharacterData.BUGS_IDS[currentChar];
		Hashtable dataBug = (Hashtable)CharacterData.BUGS_DATA[id];
		
		if((int)dataBug["levelReq"] <= LevelUtils.getRealLevel())
		{
			
			int price = (int)dataBug["price"];
			if((string)dataBug["currency"] == "melons")
			{
				if(Configuration.melons() >= price)
				{
					Configuration.melons(Configuration.melons() - price);
					// The balance and the unlock are saved before the refresh, because
					// setupUnlockButton reads Configuration.unlockedCharacter to switch to the
					// play buttons.
					Configuration.unlockedCharacter(id, true);
					onCharUnlocked(id);
					setupUnlockButton();
				}
				else
				{
					PopupManager.instance.hudCam = Utils.getCamera("HudCam");
					// Too few melons opens the store. Its close callback onStoreClosed only
					// restores lastScreen, so after buying the player presses unlock again.
					PopupManager.instance.showStorePopup("onStoreClosed", this.gameObject, true);
				}
			}
			else if((string)dataBug["currency"] == "cherries")
			{
				if(Configuration.cherries() >= price)
				{
					Configuration.cherries(Configuration.cherries() - price);
					Configuration.unlockedCharacter(id, true);
					onCharUnlocked(id);
					setupUnlockButton();
				}
				else
				{
					PopupManager.instance.hudCam = Utils.getCamera("HudCam");
					PopupManager.instance.showStorePopup("onStoreClosed", this.gameObject, false);
				}
			}
			
		}
		else
		{
			// Level too low: instead of buying, the level notice shakes 0.5 along x for 0.2
			// seconds.
			GameObject level = this.levelRequired.gameObject;
			Hashtable hash = new Hashtable();
			hash.Add("x", 0.5f);
			hash.Add("time", 0.2f);
			hash.Add("easetype", "linear");
			iTween.ShakePosition(level, hash);
		}
	}
	
	private void onStoreClosed()
	{
		print("onStoreClosed");
		Configuration.lastScreen(FlurryEvents.SCREEN_CHOOSE_CHAR);
	}

	/// <summary>
	/// Makes the newly bought character the saved current one and logs its name with the unlock
	/// event.
	/// </summary>
	private void onCharUnlocked(string bugID)
	{
		Configuration.currentCharacterId(CharacterData.BUGS_IDS[currentChar]);
		
		Hashtable dataBug = (Hashtable)CharacterData.BUGS_DATA[bugID];
		var parameters = new System.Collections.Generic.Dictionary<string, string>();
		parameters[FlurryEvents.CHAR_UNLOCKED] = dataBug["name"].ToString();
		FlurryAndroid.logEvent(FlurryEvents.CHAR_UNLOCKED, parameters, false);
	}
	
	/// <summary>
	/// Pulse loop: shrink to 0.2 below the resting scale on each axis, then grow back by 0.2,
	/// endlessly, until iTween.Stop is called on the badge.
	/// </summary>
	private void startScaleUp()
	{
		Hashtable hash = new Hashtable();
		hash.Add("x", upgradesCountScale.x - 0.2f);
		hash.Add("y", upgradesCountScale.y - 0.2f);
		hash.Add("z", upgradesCountScale.z - 0.2f);
		hash.Add("time", 0.5f);
		hash.Add("easetype", "easeInBack");
		hash.Add("onComplete", "onScaledUp");
		hash.Add("onCompleteTarget", this.gameObject);
		iTween.ScaleTo(this.upgradesCount, hash);
	}
	
	private void onScaledUp () 
	{
		startScaleDown();
	}

	/// <summary>
	/// Grows the badge by 0.2 from the scale it has reached, not from upgradesCountScale; with a
	/// resting scale of 1 it goes from 0.8 back to 1.0, and then onScaledDown starts the shrink
	/// again.
	/// </summary>
	private void startScaleDown ()
	{
		Hashtable hash = new Hashtable();
		hash.Add("x", upgradesCount.transform.localScale.x + 0.2f);
		hash.Add("y", upgradesCount.transform.localScale.y + 0.2f);
		hash.Add("z", upgradesCount.transform.localScale.z + 0.2f);
		hash.Add("time", 1);
		hash.Add("easetype", "easeOutElastic");
		hash.Add("onComplete", "onScaledDown");
		hash.Add("onCompleteTarget", this.gameObject);
		iTween.ScaleTo(this.upgradesCount, hash);
	}

	private void onScaledDown ()
	{
		startScaleUp();
	}
	
	/// <summary>
	/// Escape acts only while this screen is the recorded lastScreen, so it is ignored while a
	/// popup that recorded a different screen is open.
	/// </summary>
	private void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(Configuration.lastScreen() == FlurryEvents.SCREEN_CHOOSE_CHAR)
			{
				if(this.homeButton.activeInHierarchy)
				{
					this.onHomePressed();
				}
				else
				{
					// With the home button hidden, Escape instead re-applies the saved character's
					// camera position and buttons.
					checkCurrentHero();
				}
			}
		}
	}
	
	/// <summary>
	/// Unregisters the swipe handler and the same buttons that were registered in Start.
	/// </summary>
	private void OnDestroy () 
	{
		SwipeDetect.swipeEvent -= swipeDetected;
		InteractionUtils.removeObject(this.homeButton);
		InteractionUtils.removeObject(this.playButton);
		InteractionUtils.removeObject(this.upgradesButton);
		InteractionUtils.removeObject(this.leftArrow);
		InteractionUtils.removeObject(this.rightArrow);
		InteractionUtils.removeObject(this.unlockButton.gameObject);
	}
}
