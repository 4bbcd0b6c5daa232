/*
 * Shows one product in a purchase panel and then sells it either through the in-app store or for
 * in-game currency. Exactly one of the four kind flags, with its index fields, should be set
 * before SetShowcase fills the panel's texts and image from catalog arrays and price lookups.
 * Purchase hands a store product id to IAPmanager. CurrencyPurchase debits the saved balance and
 * calls UnlockItem, which writes PlayerPrefs unlock keys and equips the item. Both purchase paths
 * clear the kind flags afterwards, so the next showcase must set them again.
 */
using UnityEngine;
using UnityEngine.UI;


public class InGamePurchaser : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it refers to whichever instance woke last.
	/// </summary>
	public static InGamePurchaser manager;

	public Transform lastTrigger;

	[Header("Characters")]
	//Characters
	public bool character;
	public int characterNumber;
	GameObject panel;

	[Header("Weapons")]
	//Weapons
	public bool weapon;
	public int weaponType;
	public int weaponModel;

	[Header("Upgrades")]
	//Upgrades
	public bool upgrade;
	public int upgradeNumber;

	//Horses
	[Header("Horse")]
    public bool horse;
    public int horseNumber;

	[Header("Referências")]
	public GameObject buyText;
	public GameObject purchaseButtons;
	public GameObject equipButton;
	public Text equipText;

	public Text productTitle;
	public Image productImage;
	public Text productPriceText;
	public Text productCurrencyText;

	public Text weaponPower;
	public Text weaponRange;

	public Text lifeCount;

	string productName;
	Sprite productSprite;
	string productPrice;
	int productCurrencyPrice;

	void Awake(){
		manager = this;
		// Needs at least one child, or GetChild throws.
		panel = transform.GetChild(0).gameObject;
	}

	/// <summary>
	/// The flags are tested in the order character, weapon, upgrade, horse, and the first true one
	/// wins. If none is set, the product fields keep their previous values and are written to the
	/// UI again.
	/// </summary>
	public void SetShowcase(){

		equipText.text = LanguageDictionary.GetTranslation("Equip");

		if (character) {
			productImage.color = Color.white;
			productImage.transform.localScale = Vector3.one;
			productImage.transform.eulerAngles = Vector3.one;
			
			//Image
			productSprite = Stats.manager.characterColorMugshots [characterNumber];

			productName = LanguageDictionary.GetTranslation(Parameters.names[characterNumber]);
			
			//Price
			//character
			productCurrencyPrice = Parameters.characterPrices[characterNumber];
			// The store price is a display string, replaced by the promo string when the character
			// is on promotion; the currency price stays the regular one.
			productPrice     = IAPmanager.CharacterPrice(characterNumber);

			if(IAPmanager.isCharacterPromo(characterNumber)){
				productPrice = IAPmanager.PromoCharacterPrice(characterNumber);
			}

		} else if (weapon) {
			productImage.color = Color.white;
			// Weapon pictures are enlarged by half and tilted 30 degrees.
			productImage.transform.localScale = new Vector3 (1.5f,1.5f,1.5f);
			productImage.transform.eulerAngles = new Vector3 (0f,0f,30f);

			//Image
			productSprite = Weapons.manager.meeleePictures [weaponModel];
			//Name & Details
			
			if(weaponType == 0){

				//Name
				productName = LanguageDictionary.GetTranslation("Revolver");
				
				//Image
				productSprite = Weapons.manager.revolverPictures [weaponModel];
				
				//Details
				productPrice = IAPmanager.RevolverPrice(weaponModel);

				productCurrencyPrice = Parameters.revolverPrices[weaponModel];
				
			}else if(weaponType == 1){
				
				//Name
				productName = LanguageDictionary.GetTranslation("Shotgun");
				
				//Image
				productSprite = Weapons.manager.shotgunPictures [weaponModel];
				
				//Details
				productPrice = IAPmanager.ShotgunPrice(weaponModel);

				productCurrencyPrice = Parameters.shotgunPrices[weaponModel];
				
			}else if(weaponType == 2){
				
				//Name
				productName = LanguageDictionary.GetTranslation("Meelee");
				
				// Only models 0 to 3 get their own name; any other melee model keeps the generic
				// "Meelee" title.
				if(weaponModel == 0){
					productName = LanguageDictionary.GetTranslation("Machete");
				}else if(weaponModel == 1){
					productName = LanguageDictionary.GetTranslation("Butcher Knife");
				}else if(weaponModel == 2){
					productName = LanguageDictionary.GetTranslation("Hammer");
				}else if(weaponModel == 3){
					productName = LanguageDictionary.GetTranslation("Pickaxe");
				}
				
				//Details
				productCurrencyPrice = Parameters.meeleePrices[weaponModel];

				productPrice = IAPmanager.MeeleePrice(weaponModel);
				
			}

		} else if (upgrade) {
			// Upgrades are tinted dark grey, except upgrade 4, which switches to the untinted,
			// untilted first horse picture.
			productImage.color = new Color32 (66, 66, 66, 255);
			productImage.transform.localScale = new Vector3 (1.25f,1.25f,1.25f);
			productImage.transform.eulerAngles = new Vector3 (0f,0f,30f);
			//Image
			productSprite = Weapons.manager.upgradePictures [upgradeNumber-1];
			//Name and details
			if(upgradeNumber == 1){
				productName = LanguageDictionary.GetTranslation("Dual Guns");
			}else if(upgradeNumber == 2){
				productName = LanguageDictionary.GetTranslation("Sight");
			}else if(upgradeNumber == 3){
				productName = LanguageDictionary.GetTranslation("Power Bullet");
			}else if(upgradeNumber == 4){
				productImage.transform.eulerAngles = Vector3.zero;
				productImage.color = Color.white;
				productSprite = Weapons.manager.horsePictures [0];
				productName = LanguageDictionary.GetTranslation("Horse");
			}

				// upgradeNumber is 1-based: upgrade 1 reads index 0 of both price arrays, and
				// upgrade 0 would index -1 and throw.
				productCurrencyPrice = Parameters.upgradePrices[upgradeNumber-1];
				productPrice = IAPmanager.UpgradePrice(upgradeNumber-1);

		}else if (horse){
			productImage.transform.eulerAngles = Vector3.zero;
			productImage.color = Color.white;
			//Image
			productSprite = Weapons.manager.horsePictures [horseNumber];
			//Name & Details
			productName = LanguageDictionary.GetTranslation("Horse");
			
			// UnlockItem stores 5 under "u" plus the upgrade number, so "u4" equal to 5 means
			// upgrade 4 is owned, and the promo horse prices apply instead.
			if(PlayerPrefs.GetInt("u4")!=5){
				productCurrencyPrice = Parameters.horsePrices[horseNumber];
				productPrice = IAPmanager.HorsePrice(horseNumber);
			}else{
				productCurrencyPrice = Parameters.promoHorsePrices[horseNumber];
				productPrice = IAPmanager.PromoHorsePrice(horseNumber);
			}

			// The equip button toggles the horse, so its label follows the current mount state.
			if(Character.controller.hasHorse){
				equipText.text = LanguageDictionary.GetTranslation("Unmount");
			} else{
				equipText.text = LanguageDictionary.GetTranslation("Mount");
			}
		}

		productTitle.text = productName;
		productCurrencyText.text = productCurrencyPrice.ToString();
		productImage.sprite = productSprite;
		productPriceText.text = productPrice;

	}

	/// <summary>
	/// Starts a store purchase from the product id arrays. Weapons, upgrades and horses first
	/// record their kind and index in static fields on IAPmanager; characters set none.
	/// </summary>
	public void Purchase(){

		//Check kind of purchase
		if (character) {
			//Character purchase
			IAPmanager.instance.Purchase(IAPmanager.characters[characterNumber]);
		} else if (weapon) {
			//Weapon purchase
			IAPmanager.isWeapon = true;
			IAPmanager.weaponType = weaponType;
			IAPmanager.weaponModel = weaponModel;

			if(weaponType == 0){
				IAPmanager.instance.Purchase(IAPmanager.revolvers[weaponModel]);
			}else if(weaponType == 1){
				IAPmanager.instance.Purchase(IAPmanager.shotguns[weaponModel]);
			}else if(weaponType == 2){
				IAPmanager.instance.Purchase(IAPmanager.meelee[weaponModel]);
			}
		} else if (upgrade) {
			//Upgrade purchase
			IAPmanager.isUpgrade = true;
			IAPmanager.upgradeNumber = upgradeNumber;

			IAPmanager.instance.Purchase(IAPmanager.upgrades[upgradeNumber-1]);
		} else if (horse) {

			IAPmanager.isHorse = true;
			IAPmanager.horseNumber = horseNumber;

			if(PlayerPrefs.GetInt("u4")!=5){
				IAPmanager.instance.Purchase(IAPmanager.horses[horseNumber]);
			}else{
				IAPmanager.isPromo = true;
				// The promo id is the promo prefix followed by the regular horse id, matching the
				// promo branch SetShowcase used for pricing.
				IAPmanager.instance.Purchase(IAPmanager.promo + IAPmanager.horses[horseNumber]);
			}


		}

		// The window is hidden and the flags cleared right after the purchase call, whatever the
		// store's outcome.
		Game.manager.HidePurchaseWindow ();

		character = false;
		weapon = false;
		upgrade = false;
		horse = false;
	}

	public void CurrencyPurchase(){
		// Nothing happens unless the balance covers the price. For example, with a balance of 300
		// and a price of 500, no money moves and the window and flags stay as they are.
		if(Stats.manager.totalBankBalance >= productCurrencyPrice){
			Stats.manager.ChangeBalance(-productCurrencyPrice);
			Stats.manager.SaveMoney();
			
			
			Debug.Log("Currency Purchase");
			// UnlockItem runs before the flags are cleared below, since it decides what to unlock
			// from them.
			UnlockItem();

			if(Level.manager.lastPurchaseTrigger != null){
				// Greys the trigger's sprite, so that object needs a SpriteRenderer.
				Level.manager.lastPurchaseTrigger.GetComponent<SpriteRenderer>().color = Color.grey;
			}
			// The bought trigger leaves the level's list, and a character trigger is also
			// deactivated.
			Level.manager.triggerList.Remove(lastTrigger);
			
			if(character){
				lastTrigger.gameObject.SetActive(false);
			}

			character = false;
			weapon = false;
			upgrade = false;
			horse = false;
		}
	}

	/// <summary>
	/// Marks items as owned with PlayerPrefs keys built by string concatenation. For example,
	/// weaponType 1 and weaponModel 2 give key "w12" set to 5.
	/// </summary>
	public void UnlockItem(){

		//character unlock
		if (character) {
			Debug.Log("Character unlocked");
			PlayerPrefs.SetInt (Parameters.charLockName[characterNumber], 1);
		}

		//weapon unlock
		else if (weapon) {
			Debug.Log("Weapon equiped");
			PlayerPrefs.SetInt ("w"+weaponType+weaponModel, 5);
			Weapons.manager.ChooseWeaponType(weaponType);
			Weapons.manager.ChooseWeaponModel(weaponModel);
		}

		//Upgrade
		else if (upgrade) {
			Debug.Log("Upgrade equiped");
			PlayerPrefs.SetInt ("u"+upgradeNumber, 5);
			Weapons.manager.ChooseUpgrade(upgradeNumber);
		}

		//Horse
		else if (horse) {
			Debug.Log("Horse equiped");
			// Mounting unlocks the horse, saves it under "ch", selects upgrade 4 and mounts it. A
			// second call while mounted only unmounts.
			if (!Character.controller.hasHorse) {
				PlayerPrefs.SetInt ("h"+horseNumber, 5);
				PlayerPrefs.SetInt ("ch", horseNumber);
				Weapons.manager.ChooseUpgrade(4);
				Character.controller.MountHorse(horseNumber);
			} else {
				Character.controller.UnmountHorse();
			}
		}

		// Hides the window but leaves the flags set; CurrencyPurchase clears them after this
		// returns.
		Game.manager.HidePurchaseWindow ();


	}
}
