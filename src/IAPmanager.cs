using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class IAPmanager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set in Awake, so the most recently awakened manager wins; PurchaseChar reaches Unlock and
    /// UnlockWeapons through this reference.
    /// </summary>
    public static IAPmanager instance;

    private IStoreController m_StoreController;          // The Unity Purchasing system.
    private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public string purchaseId;

    /// <summary>
    /// Prefix for the special-price variant of a product, registered as a separate store product.
    /// For example, "promo_" + "horse01" gives "promo_horse01".
    /// </summary>
    public static string promo = "promo_";

    public static string[] characters =
    {
        "char01", "char02", "char03", "char04", "char05", "char06", "char07", "char08", "char09", "char10", "char11", "char12", "char13", "char14", "char15",
        "char16", "char17", "char18", "char19", "char20", "char21", "char22", "char23", "char24", "char25", "char26", "char27", "char28", "char29", "char30",
        "char31", "char32", "char33", "char34"
    }; //different price for special price character char##

    /// <summary>
    /// Static initializers run in textual order, so every id array must be declared above the price
    /// array sized from it, or Length is read on null and type initialization throws.
    /// </summary>
    static string[] characterPrices = new string[characters.Length];
    /// <summary>
    /// Each price array is parallel to its id array: index i holds the localized price of the
    /// product at index i. Entries stay null until SetPrices fills them.
    /// </summary>
    static string[] promoCharacterPrices = new string[characters.Length];

    public static string[] characterPacks =
    {
        "char_pack01", "char_pack02"
    };
    static string[] characterPackPrices = new string[characterPacks.Length];

    public static string[] weaponPacks =
    {
        "weapon_pack01", "weapon_pack02"
    };
    static string[] weaponPackPrices = new string[weaponPacks.Length];

    public static string[] revolvers =
    {
        "revolver01", "revolver02", "revolver03", "revolver04", "revolver05", "revolver06"
    };
    static string[] revolverPrices = new string[revolvers.Length];

    public static string[] shotguns =
    {
        "shotgun01", "shotgun02", "shotgun03", "shotgun04", "shotgun05", "shotgun06"
    };
    static string[] shotgunPrices = new string[shotguns.Length];

    public static string[] meelee =
    {
        "meelee01", "meelee02", "meelee03", "meelee04", "meelee05", "meelee06"
    };
    static string[] meeleePrices = new string[meelee.Length];

    public static string[] upgrades =
    {
        "upgrade01", "upgrade02", "upgrade03", "upgrade04"
    };
    static string[] upgradePrices = new string[upgrades.Length];

    public static string[] horses =
    {
        "horse01", "horse02", "horse03"
    };
    static string[] horsePrices = new string[horses.Length];
    static string[] promoHorsePrices = new string[horses.Length];

    public static bool gotPrices = false;

    public static string characterToPurchase = null;

    public static bool isPromo = false;

    //TYPE OF PURCHASE
    public static bool isCharacter = false;
    public static bool isCharacterPack = false;
    public static bool isWeaponPack = false;
    public static bool isWeapon = false;
    public static bool isUpgrade = false;
    public static bool isHorse = false;

    //SELECTED ITEM
    public static int weaponType = 0; //0 = revolver, 1 = shotgun, 2 = meelee
    public static int weaponModel = 0;
    public static int upgradeNumber = 0;
    public static int horseNumber = 0;

    int startedGames;

    void Awake() {
        instance = this;
    }

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (!IsInitialized())
        {
            // Begin to configure our connection to Purchasing
            Initialize();
        }

        // The store connects asynchronously, so prices are requested a second later; SetPrices
        // keeps rescheduling itself until initialization has succeeded.
        if (gotPrices == false)
            Invoke("SetPrices", 1);

        //Compatibility in case bought Horse but didn't get horses unlocked
        if (PlayerPrefs.GetInt("u4") == 5 && PlayerPrefs.GetInt("h1") == 0 && PlayerPrefs.GetInt("h2") == 0)
        {
            PlayerPrefs.SetInt("h0", 5);
            PlayerPrefs.SetInt("ch", 0);
        }

    }

    /// <summary>
    /// Registers every id, plus a "promo_" copy of each horse and character, as a non-consumable
    /// product. Returns at once if already connected; the result arrives in OnInitialized or
    /// OnInitializeFailed.
    /// </summary>
    public void Initialize() {
        // If we have already connected to Purchasing ...
        if (IsInitialized()) {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        if (IAPmanager.characters.Length > 0) {
            for (int i = 0; i < IAPmanager.characters.Length; i++) {
                builder.AddProduct(IAPmanager.characters[i], ProductType.NonConsumable);
            }
        }
        if (IAPmanager.characterPacks.Length > 0) {
            for (int i = 0; i < IAPmanager.characterPacks.Length; i++) {
                builder.AddProduct(IAPmanager.characterPacks[i], ProductType.NonConsumable);
            }
        }
        if (IAPmanager.weaponPacks.Length > 0) {
            for (int i = 0; i < IAPmanager.weaponPacks.Length; i++) {
                builder.AddProduct(IAPmanager.weaponPacks[i], ProductType.NonConsumable);
            }
        }
        if (IAPmanager.revolvers.Length > 0) {
            // revolvers[0] is never registered, so no store product exists for it.
            for (int i = 1; i < IAPmanager.revolvers.Length; i++) { //starting at 1 because the revolver_basic isn't purchasable
                builder.AddProduct(IAPmanager.revolvers[i], ProductType.NonConsumable);
            }
        }
        if (IAPmanager.shotguns.Length > 0) {
            for (int i = 0; i < IAPmanager.shotguns.Length; i++) {
                builder.AddProduct(IAPmanager.shotguns[i], ProductType.NonConsumable);
            }
        }
        if (IAPmanager.meelee.Length > 0) {
            for (int i = 0; i < IAPmanager.meelee.Length; i++) {
                builder.AddProduct(IAPmanager.meelee[i], ProductType.NonConsumable);
            }
        }
        if (IAPmanager.upgrades.Length > 0) {
            for (int i = 0; i < IAPmanager.upgrades.Length; i++) {
                builder.AddProduct(IAPmanager.upgrades[i], ProductType.NonConsumable);
            }
        }
        if (IAPmanager.horses.Length > 0) {
            for (int i = 0; i < IAPmanager.horses.Length; i++) {
                builder.AddProduct(IAPmanager.horses[i], ProductType.NonConsumable);
            }
        }


        //ADD PRODUCS WITH SPECIAL PRICE

        //PROMO HORSES
        if (IAPmanager.horses.Length > 0) {
            for (int i = 0; i < IAPmanager.horses.Length; i++) {
                builder.AddProduct(IAPmanager.promo + IAPmanager.horses[i], ProductType.NonConsumable);
            }
        }
        //PROMO CHARACTERS
        if (IAPmanager.characters.Length > 0) {
            for (int i = 0; i < IAPmanager.characters.Length; i++) {
                builder.AddProduct(IAPmanager.promo + IAPmanager.characters[i], ProductType.NonConsumable);
            }
        }

        // Kick off the remainder of the set-up with an asynchrous call, passing the configuration
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Both references are set together only in OnInitialized, so this stays false after a failed
    /// or still pending initialization.
    /// </summary>
    public bool IsInitialized() {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Retries once per second until initialized, then copies each product's localized price string
    /// into the parallel arrays and sets gotPrices.
    /// </summary>
    public void SetPrices() {
        if (!IsInitialized()) {
            Invoke("SetPrices", 1);
            return;
        }

        for (int i = 0; i < characterPrices.Length; i++) {
            characterPrices[i] = m_StoreController.products.WithID(characters[i]).metadata.localizedPriceString;
        }

        //Start at 1 because 0 is the char_pack Knife Only Pack adn it's free
        for (int i = 1; i < characterPackPrices.Length; i++) {
            characterPackPrices[i] = m_StoreController.products.WithID(characterPacks[i]).metadata.localizedPriceString;
        }

        //Also starts at 1
        for (int i = 1; i < weaponPackPrices.Length; i++) {
            weaponPackPrices[i] = m_StoreController.products.WithID(weaponPacks[i]).metadata.localizedPriceString;
        }

        for (int i = 1; i < revolverPrices.Length; i++) {
            revolverPrices[i] = m_StoreController.products.WithID(revolvers[i]).metadata.localizedPriceString;
        }
        for (int i = 0; i < shotgunPrices.Length; i++) {
            shotgunPrices[i] = m_StoreController.products.WithID(shotguns[i]).metadata.localizedPriceString;
        }
        for (int i = 0; i < meeleePrices.Length; i++) {
            meeleePrices[i] = m_StoreController.products.WithID(meelee[i]).metadata.localizedPriceString;
        }
        for (int i = 0; i < upgradePrices.Length; i++) {
            upgradePrices[i] = m_StoreController.products.WithID(upgrades[i]).metadata.localizedPriceString;
        }
        for (int i = 0; i < horsePrices.Length; i++) {
            horsePrices[i] = m_StoreController.products.WithID(horses[i]).metadata.localizedPriceString;
        }
        //PROMO HORSES
        for (int i = 0; i < promoHorsePrices.Length; i++) {
            promoHorsePrices[i] = m_StoreController.products.WithID(promo + horses[i]).metadata.localizedPriceString;
        }
        //PROMO CHARACTERS
        for (int i = 1; i < promoCharacterPrices.Length; i++) {
            promoCharacterPrices[i] = m_StoreController.products.WithID(promo + characters[i]).metadata.localizedPriceString;
        }

        gotPrices = true;
    }

    #region Get Prices
    /// <summary>
    /// Returns the cached store price for this index, or the translated "Buy" label while it is
    /// still null. An index outside the array throws.
    /// </summary>
    public static string CharacterPrice(int characterNumber) {
        if (characterPrices[characterNumber] != null) {
            return characterPrices[characterNumber];
        } else {
            return LanguageDictionary.GetTranslation("Buy");
        }
    }
    //SPECIAL PRICES
    public static string PromoCharacterPrice(int characterNumber) {
        if (promoCharacterPrices[characterNumber] != null) {
            return promoCharacterPrices[characterNumber];
        } else {
            return LanguageDictionary.GetTranslation("Buy");
        }
    }
    public static string CharacterPackPrice(int characterPackNumber) {
        if (characterPackPrices[characterPackNumber] != null) {
            return characterPackPrices[characterPackNumber];
        } else {
            return LanguageDictionary.GetTranslation("Buy");
        }
    }
    public static string WeaponPackPrice(int weaponPackNumber) {
        if (weaponPackPrices[weaponPackNumber] != null) {
            return weaponPackPrices[weaponPackNumber];
        } else {
            return LanguageDictionary.GetTranslation("Buy");
        }
    }
    public static string RevolverPrice(int revolverModel) {
        if (revolverPrices[revolverModel] != null) {
            return revolverPrices[revolverModel];
        } else {
            return LanguageDictionary.GetTranslation("Buy");
        }
    }
    public static string ShotgunPrice(int shotgunModel) {
        if (shotgunPrices[shotgunModel] != null) {
            return shotgunPrices[shotgunModel];
        } else {
            return LanguageDictionary.GetTranslation("Buy");
        }
    }
    public static string MeeleePrice(int meeleeModel) {
        if (meeleePrices[meeleeModel] != null) {
            return meeleePrices[meeleeModel];
        } else {
            return LanguageDictionary.GetTranslation("Buy");
        }
    }
    public static string UpgradePrice(int upgradeNumber) {
        if (upgradePrices[upgradeNumber] != null) {
            return upgradePrices[upgradeNumber];
        } else {
            return LanguageDictionary.GetTranslation("Buy");
        }
    }
    public static string HorsePrice(int horseNumber) {
        if (horsePrices[horseNumber] != null) {
            return horsePrices[horseNumber];
        } else {
            return LanguageDictionary.GetTranslation("Buy");
        }
    }
    //SPECIAL PRICE
    public static string PromoHorsePrice(int horseNumber) {
        if (promoHorsePrices[horseNumber] != null) {
            return promoHorsePrices[horseNumber];
        } else {
            return LanguageDictionary.GetTranslation("Buy");
        }
    }

    #endregion

    /// <summary>
    /// characterToPurchase is a static set outside this method; it is stored in purchaseId and sent
    /// to the store unchanged.
    /// </summary>
    public void PurchaseCharacter() {
        purchaseId = characterToPurchase;
        Purchase(characterToPurchase);
    }

    /// <summary>
    /// Only starts the store flow. The outcome arrives later in ProcessPurchase or
    /// OnPurchaseFailed. If the manager is not initialized, or the product is missing or
    /// unavailable, it only logs and no callback follows.
    /// </summary>
    public void Purchase(string productId) {
        // If Purchasing has been initialized ...
        if (IsInitialized()) {
            // ... look up the Product reference with the general product identifier and the Purchasing
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase) {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            } else {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }

    }

    /// <summary>
    /// Restoring runs only on iPhone and OSX players. Each restored product comes back through
    /// ProcessPurchase, and so through Unlock.
    /// </summary>
    public void RestorePurchases() {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized()) {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

    }


    /// <summary>
    /// Only logs; IsInitialized stays false, so Purchase and RestorePurchases keep refusing.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error) {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Every purchased or restored product is passed to Unlock and then reported Complete. The
    /// store is therefore not asked to redeliver it, so the PlayerPrefs written in Unlock must
    /// already hold the unlock.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {

        if (String.Equals(args.purchasedProduct.definition.id, args.purchasedProduct.definition.id, StringComparison.Ordinal)) {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Unlock(args.purchasedProduct.definition.id);
        }
        // Or ... an unknown product has been purchased by this user.
        else {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Only logs; nothing was unlocked, so no PlayerPrefs change is needed.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// Maps a store id (base or "promo_" variant) to a product kind and index, then writes the
    /// unlock to PlayerPrefs and fires the matching events. The static type flags must be false on
    /// entry; they are cleared at the end.
    /// </summary>
    public void Unlock(string productId) {
        startedGames = PlayerPrefs.GetInt("started_games");
        if (isPromo) {
            Debug.Log("<color:red>Purchasing for a special price!</color>");
        }
        int selectedCharacter = SelectCharacter.selectedCharacter;
        int charPack = 0;
        int weaponPack = 0;

        //CHECKING WHICH PRODUCT IS
        for (int i = 0; i < characters.Length; i++) {
            if (characters[i] == productId || promo + characters[i] == productId) {
                // A promo character id is rewritten to its base id, so both prices unlock the same
                // PlayerPrefs key. For example, "promo_char05" sets "char05".
                productId = characters[i];
                isCharacter = true;
                selectedCharacter = i;
            }
        }
        for (int i = 0; i < characterPacks.Length; i++) {
            if (characterPacks[i] == productId) {
                productId = characterPacks[i];
                isCharacterPack = true;
                charPack = i;
            }
        }
        for (int i = 0; i < weaponPacks.Length; i++) {
            if (weaponPacks[i] == productId) {
                productId = weaponPacks[i];
                isWeaponPack = true;
                weaponPack = i;
            }
        }
        for (int i = 0; i < revolvers.Length; i++) {
            if (revolvers[i] == productId) {
                isWeapon = true;
                weaponType = 0;
                weaponModel = i;
            }
        }
        for (int i = 0; i < shotguns.Length; i++) {
            if (shotguns[i] == productId) {
                isWeapon = true;
                weaponType = 1;
                weaponModel = i;
            }
        }
        for (int i = 0; i < meelee.Length; i++) {
            if (meelee[i] == productId) {
                isWeapon = true;
                weaponType = 2;
                weaponModel = i;
            }
        }
        for (int i = 0; i < upgrades.Length; i++) {
            if (upgrades[i] == productId) {
                isUpgrade = true;
                // Upgrade keys are 1-based: upgrade01 at index 0 becomes "u1", and upgrade04
                // becomes "u4".
                upgradeNumber = i + 1;
            }
        }
        for (int i = 0; i < horses.Length; i++) {
            // Both the base and the promo horse id map to the same horse index. productId is not
            // rewritten here; it is only logged below.
            if (horses[i] == productId || promo + horses[i] == productId) {
                isHorse = true;
                horseNumber = i;
            }
        }

        if (isCharacter) {
            PlayerPrefs.SetInt(productId, 1);
            // The prefs are written on every call, but selection changes and UI events are skipped
            // until at least one game has been started.
            if (startedGames > 0) { //dont' do this at the very start of the game
                if (SelectCharacter.manager != null) {
                    SelectCharacter.manager.SelectThis(selectedCharacter);
                    SelectCharacter.manager.characterChecks[selectedCharacter].SetActive(true);
                }
                GameEvents.CharacterPurchased();
                Debug.Log("Character purchased: " + productId);
            }
            UnlockWeapons(selectedCharacter);
            Analytics.CustomEvent("purchase_characters", new Dictionary<string, object>
      {
        { "real_money", 1}	
      });

            //Character Achievements
            if (PlayerPrefs.GetInt(characters[1]) == 1 && PlayerPrefs.GetInt(characters[28]) == 1) {
                Achievements.Unlock("ACHIEVEMENT_ID_MACHETE_WARRIORS", "Machete Warriors", 100f);
            }
            if (PlayerPrefs.GetInt(characters[5]) == 1 && PlayerPrefs.GetInt(characters[9]) == 1 && PlayerPrefs.GetInt(characters[16]) == 1) {
                Achievements.Unlock("ACHIEVEMENT_ID_GUNSLINGER_FAMILY", "Gunslinger family", 100f);
            }
        }
        if (isCharacterPack) {
            PlayerPrefs.SetInt(productId, 5); //purchased

            if (charPack == 0) {
                PlayerPrefs.SetInt("char05", 1);
                PlayerPrefs.SetInt("char09", 1);
                PlayerPrefs.SetInt("char13", 1);
                // chosenChar holds a zero-based index into characters, so 8 selects "char09" and
                // 16 below selects "char17".
                PlayerPrefs.SetInt("chosenChar", 8);
            } else if (charPack == 1) {
                PlayerPrefs.SetInt("char06", 1);
                PlayerPrefs.SetInt("char10", 1);
                PlayerPrefs.SetInt("char17", 1);
                PlayerPrefs.SetInt("chosenChar", 16);
            }
            GameEvents.BundlePurchased();
            Debug.Log("Character Pack purchased: " + productId);
            Analytics.CustomEvent("purchase_characterPacks", new Dictionary<string, object>
      {
        { "real_money", 1}	
      });
        }

        if (isWeaponPack) {
            PlayerPrefs.SetInt(productId, 5); //purchased

            if (weaponPack == 0) {
                // Same "w" + type + model encoding as single weapons: "w02" is revolver index 2
                // and "w12" is shotgun index 2.
                PlayerPrefs.SetInt("w02", 5); //Buntline unlocked
                PlayerPrefs.SetInt("w12", 5); //hunting rifle unlocked
                PlayerPrefs.SetInt("cw", 1);
                PlayerPrefs.SetInt("cwm", 2);
                PlayerPrefs.SetInt("cu", 0);
            } else if (weaponPack == 1) {
                // Keys "w20" to "w25" cover all six meelee models.
                PlayerPrefs.SetInt("w20", 5);
                PlayerPrefs.SetInt("w21", 5);
                PlayerPrefs.SetInt("w22", 5);
                PlayerPrefs.SetInt("w23", 5);
                PlayerPrefs.SetInt("w24", 5);
                PlayerPrefs.SetInt("w25", 5);

                PlayerPrefs.SetInt("cw", 2);
                PlayerPrefs.SetInt("cwm", 2);
                PlayerPrefs.SetInt("cu", 0);
            }
            GameEvents.BundlePurchased();
            Debug.Log("Weapon Pack purchased: " + productId);
            Analytics.CustomEvent("purchase_weaponPacks", new Dictionary<string, object>
      {
        { "real_money", 1}	
      });
        }

        if (isWeapon) {
            int n_weaponType = weaponType;
            int n_weaponModel = weaponModel;
            // The key joins the type digit and the model index. For example, shotgun03 has type 1
            // and index 2, giving "w12". 5 marks an owned weapon, while owned characters use 1.
            PlayerPrefs.SetInt("w" + n_weaponType + n_weaponModel, 5);
            if (startedGames > 0) {
                GameEvents.WeaponPurchased();
                if (Weapons.manager != null) {
                    Weapons.manager.ChooseWeaponType(n_weaponType);
                    Weapons.manager.ChooseWeaponModel(n_weaponModel);
                }
            }
            Debug.Log("Weapon purchased: " + productId);
            Analytics.CustomEvent("purchase_weapons", new Dictionary<string, object>
      {
        { "real_money", 1}	
      });
        }

        if (isUpgrade) {
            int n_upgradeNumber = upgradeNumber;
            PlayerPrefs.SetInt("u" + n_upgradeNumber, 5);
            // Upgrade 4 also grants horse 0. The selected horse "ch" is only switched after the
            // first started game.
            if (upgradeNumber == 4) {
                PlayerPrefs.SetInt("h0", 5);
            }
            if (startedGames > 0) {
                if (upgradeNumber == 4) {
                    PlayerPrefs.SetInt("ch", 0); //=0 selecteds
                }
                GameEvents.UpgradePurchased();
            }
            Debug.Log("Upgrade purchased: " + productId);
            Analytics.CustomEvent("purchase_upgrades", new Dictionary<string, object>
      {
        { "real_money", 1}	
      });
        }

        // A horse purchase also grants upgrade "u4" and stores its own "h" + index key. For
        // example, horse03 sets "h2".
        if (isHorse) { //Buy horse - Do the upgrade. the unlock horse thing happens there.
            PlayerPrefs.SetInt("u4", 5);
            PlayerPrefs.SetInt("h" + horseNumber, 5);
            if (startedGames > 0) {
                PlayerPrefs.SetInt("ch", horseNumber);
                GameEvents.UpgradePurchased();
            }
            Debug.Log("Horse purchased: " + productId);
            if (Character.controller != null) {
                Character.controller.MountHorse(horseNumber);
            }
            Analytics.CustomEvent("purchase_horses", new Dictionary<string, object>
      {
        { "real_money", 1}	
      });
        }

        //Marked as purchased on die menu and die message, do in all cases wether money menu exists or not!
        if (Level.manager != null && Level.manager.lastPurchaseTrigger != null) {
            if (isCharacter) {
                Level.manager.lastPurchaseTrigger.SetActive(false);
                Level.manager.triggerList.Remove(Level.manager.lastPurchaseTrigger.transform);
            } else {
                Level.manager.lastPurchaseTrigger.GetComponent<SpriteRenderer>().color = Color.grey;
            }
        }

        GameEvents.ProductPurchased();

        // The flags are static and shared by every call. Without this reset, the next Unlock would
        // re-run the branches of this purchase.
        isPromo = false;
        isCharacter = false; //reset, important for other purchases!
        isCharacterPack = false;
        isWeaponPack = false;
        isWeapon = false;
        isUpgrade = false;
        isHorse = false;
    }

    /// <summary>
    /// selectedChar is an index into characters. It grants that character's default item, and after
    /// the first game also makes it the current weapon ("cw" type, "cwm" model, same digits as the
    /// granted "w" key).
    /// </summary>
    public void UnlockWeapons(int selectedChar) {
        Debug.Log("Unlocking character default weapons");
        if (selectedChar == 1) { //Cretino Greaser
            PlayerPrefs.SetInt("w20", 5);
            if (startedGames > 0) {
                PlayerPrefs.SetInt("cw", 2);
                PlayerPrefs.SetInt("cwm", 0);
            }
        }
        if (selectedChar == 3) { //Fire
            PlayerPrefs.SetInt("w21", 5);
            if (startedGames > 0) {
                PlayerPrefs.SetInt("cw", 2);
                PlayerPrefs.SetInt("cwm", 1);
            }
        }
        if (selectedChar == 10) { //Garrison Goon - Revolver
            PlayerPrefs.SetInt("w22", 5);
            if (startedGames > 0) {
                PlayerPrefs.SetInt("cw", 2);
                PlayerPrefs.SetInt("cwm", 2);
            }
        }
        if (selectedChar == 11) { //Biker Peckinpah
            PlayerPrefs.SetInt("w23", 5);
            if (startedGames > 0) {
                PlayerPrefs.SetInt("cw", 2);
                PlayerPrefs.SetInt("cwm", 3);
            }
        }
        // Two character indexes share the same default item, "w24".
        if (selectedChar == 18 || selectedChar == 14) { //Bartender
            PlayerPrefs.SetInt("w24", 5);
            if (startedGames > 0) {
                PlayerPrefs.SetInt("cw", 2);
                PlayerPrefs.SetInt("cwm", 4);
            }
        }
        if (selectedChar == 4) { //Clint - Revolver and Horse
            PlayerPrefs.SetInt("u4", 5);
            PlayerPrefs.SetInt("h0", 5);
            if (startedGames > 0) {
                PlayerPrefs.SetInt("cw", 0);
                PlayerPrefs.SetInt("cwm", 0);
            }
        }
        if (selectedChar == 5 || selectedChar == 9 || selectedChar == 16) { //Benito, Federico, Zoya - Revolver
            PlayerPrefs.SetInt("u1", 5);
            if (startedGames > 0) {
                PlayerPrefs.SetInt("cw", 0);
                PlayerPrefs.SetInt("cwm", 0);
                PlayerPrefs.SetInt("cu", 1);
            }
        }
        if (selectedChar == 7 || selectedChar == 8 || selectedChar == 17) { //Max, Cladius and Tunga - Dynamite
            PlayerPrefs.SetInt("w10", 5);
            if (startedGames > 0) {
                PlayerPrefs.SetInt("cw", 1);
                PlayerPrefs.SetInt("cwm", 0);
            }
        }
        Debug.Log("Retrieving character weapons");
    }

    /// <summary>
    /// True when the item UnlockWeapons would grant this character is already owned. For indexes 7,
    /// 8 and 17, any of "w10" to "w13" counts.
    /// </summary>
    public static bool isCharacterPromo(int selectedCharacter) {
        if (selectedCharacter == 1 && PlayerPrefs.GetInt("w20") == 5) {
            return true;
        } else if (selectedCharacter == 3 && PlayerPrefs.GetInt("w21") == 5) {
            return true;
        } else if (selectedCharacter == 4 && PlayerPrefs.GetInt("u4") == 5) {
            return true;
        } else if (selectedCharacter == 5 || selectedCharacter == 9 || selectedCharacter == 16) {
            if (PlayerPrefs.GetInt("u1") == 5) {
                return true;
            } else {
                return false;
            }
        } else if (selectedCharacter == 7 || selectedCharacter == 8 || selectedCharacter == 17) {
            if (PlayerPrefs.GetInt("w10") == 5 || PlayerPrefs.GetInt("w11") == 5 ||
                 PlayerPrefs.GetInt("w12") == 5 || PlayerPrefs.GetInt("w13") == 5) {
                return true;
            } else {
                return false;
            }
        } else if (selectedCharacter == 10 && PlayerPrefs.GetInt("w22") == 5) {
            return true;
        } else if (selectedCharacter == 11 && PlayerPrefs.GetInt("w23") == 5) {
            return true;
        } else
            return false;

    }


}
