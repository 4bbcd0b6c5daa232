/*
 * Picks one store offer each time the object starts, either at random or from static test fields
 * set before a scene reload. It fills the text fields with the offer's translated name,
 * description and price, and activates the preview grandchild at
 * child[productType].child[productNumber]. Ownership read from PlayerPrefs decides whether the
 * purchase or the equip button is shown, and the purchase event hides the purchase button while
 * this component is enabled. Equipping stores the choice in PlayerPrefs, keeps the previous choice
 * under the "old" keys, flags an unowned product for a test run and loads the gameplay scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class Deals : MonoBehaviour
{
    public Text dealTextField;
    public Text itemNameField;
    public Text itemDescriptionField;
    public Text itemPriceField;
    public GameObject purchaseButton;
    public GameObject equipButton;

    /// <summary>
    /// These are static so they survive the scene load started in EquipProduct. SortProduct reads
    /// them on the next start and then clears isTesting, so a test applies to one load only.
    /// </summary>
    public static bool isTesting = false;
    public static int testedProductType = 0;
    public static int testedProductNumber = 0;

    /// <summary>
    /// productType selects the category (0 character, 1 revolver, 2 shotgun, 3 melee, 4 upgrade).
    /// productNumber is the index into that category's IAPmanager array and its preview children.
    /// </summary>
    int productType = 0;
    int productNumber = 0;
    string dealText = "Great deal!";
    string itemName = "This item";
    string itemDescription = "Has great value!";
    string itemPrice = "$";
    string productId = string.Empty;


    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps an inactive store from reacting to
    /// purchase events.
    /// </summary>
    void OnEnable()
    {
        GameEvents.productPurchased += HidePurchaseButton;
    }
    void OnDisable()
    {
        GameEvents.productPurchased -= HidePurchaseButton;
    }

    void Start()
    {
        SortProduct();
    }


    void SortProduct()
    {
        // Integer Range excludes the upper bound. Half the time the offer is a character;
        // otherwise it is 1, 2 or 3 with equal odds, so type 4 comes only from testedProductType.
        int randomNumber = UnityEngine.Random.Range(0, 2);
        if (randomNumber == 0)
        {
            productType = 0;
        }
        else
        {
            productType = UnityEngine.Random.Range(1, 4);
        }
        if (isTesting)
        {
            productType = testedProductType;
            productNumber = testedProductNumber;

        }
        switch (productType)
        {
            // char
            case 0:
                Debug.Log("Character Offer");
                itemName = LanguageDictionary.GetTranslation("Character");
                itemDescription = LanguageDictionary.GetTranslation("A brave hero!");

                if (!isTesting)
                {
                    // Index 0 is never drawn here; for an array of length 5 the pick is 1 to 4.
                    // Revolvers are drawn the same way.
                    productNumber = UnityEngine.Random.Range(1, IAPmanager.characters.Length);
                }
                // The generic "Character" name is replaced by the translation of Parameters.names
                // at the same index.
                itemName = LanguageDictionary.GetTranslation(Parameters.names[productNumber]);
                productId = IAPmanager.characters[productNumber];
                itemPrice = IAPmanager.CharacterPrice(productNumber);
                break;
            // Revolver
            case 1:
                Debug.Log("Revolver Offer");
                itemName = LanguageDictionary.GetTranslation("Revolver");
                itemDescription = LanguageDictionary.GetTranslation("The classic revolver!");

                if (!isTesting)
                {
                    productNumber = UnityEngine.Random.Range(1, IAPmanager.revolvers.Length);

                }
                productId = IAPmanager.revolvers[productNumber];
                itemPrice = IAPmanager.RevolverPrice(productNumber);

                break;
            //shotgun
            case 2:
                Debug.Log("Shotgun Offer");
                itemName = LanguageDictionary.GetTranslation("Shotgun");
                itemDescription = LanguageDictionary.GetTranslation("Short range, big damage!");
                if (!isTesting)
                {
                    // Shotguns, melee weapons and upgrades draw from index 0 up.
                    productNumber = UnityEngine.Random.Range(0, IAPmanager.shotguns.Length);

                }
                productId = IAPmanager.shotguns[productNumber];
                itemPrice = IAPmanager.ShotgunPrice(productNumber);

                break;
            // Meelee
            case 3:
                Debug.Log("Meelee Offer");
                itemName = LanguageDictionary.GetTranslation("Meelee");
                itemDescription = LanguageDictionary.GetTranslation("Rude!");
                if (!isTesting)
                {

                    productNumber = UnityEngine.Random.Range(0, IAPmanager.meelee.Length);
                }
                // Indexes 0 to 4 get their own names; any other index keeps the generic translated
                // "Meelee".
                if (productNumber == 0)
                {
                    itemName = LanguageDictionary.GetTranslation("Machete");
                }
                else if (productNumber == 1)
                {
                    itemName = LanguageDictionary.GetTranslation("Butcher Knife");
                }
                else if (productNumber == 2)
                {
                    itemName = LanguageDictionary.GetTranslation("Hammer");
                }
                else if (productNumber == 3)
                {
                    itemName = LanguageDictionary.GetTranslation("Pickaxe");
                }
                else if (productNumber == 4)
                {
                    itemName = LanguageDictionary.GetTranslation("Knife");
                }
                productId = IAPmanager.meelee[productNumber];
                itemPrice = IAPmanager.MeeleePrice(productNumber);

                break;
            // Upgrade
            case 4:
                Debug.Log("Upgrade Offer");
                itemName = LanguageDictionary.GetTranslation("Upgrade");
                itemDescription = LanguageDictionary.GetTranslation("Cutting-edge technology!");
                if (!isTesting)
                {

                    productNumber = UnityEngine.Random.Range(0, IAPmanager.upgrades.Length);
                }
                productId = IAPmanager.upgrades[productNumber];
                itemPrice = IAPmanager.UpgradePrice(productNumber);


                break;

        }


        // Show selected product on store

        transform.GetChild(productType).GetChild(productNumber).gameObject.SetActive(true);

        // The purchase button stays visible, with the text "Great deal!", only for an unowned
        // product in test mode. In every other case the text is "Try this!" and the purchase
        // button is hidden, which also reveals the equip button.
        if (!hasProduct())
        {
            dealText = LanguageDictionary.GetTranslation("Great deal!");
            if (!isTesting)
            {
                dealText = LanguageDictionary.GetTranslation("Try this!");
                HidePurchaseButton();
            }
            else
            {
                dealText = LanguageDictionary.GetTranslation("Great deal!");
            }

        }
        else
        {
            dealText = LanguageDictionary.GetTranslation("Try this!");
            HidePurchaseButton();
        }
        itemPriceField.text = itemPrice;
        dealTextField.text = dealText;
        itemNameField.text = itemName;
        itemDescriptionField.text = itemDescription;

        isTesting = false;


    }

    /// <summary>
    /// A character counts as owned when its lock key holds 1. A weapon counts as owned when the key
    /// "w" + (type - 1) + index holds 5; for example, shotgun 3 reads "w13". Upgrades always return
    /// false.
    /// </summary>
    bool hasProduct()
    {
        // char
        if (productType == 0 && PlayerPrefs.GetInt(Parameters.charLockName[productNumber]) == 1)
        {
            return true;
        }
        // revolver
        if (productType == 1 && PlayerPrefs.GetInt("w0" + productNumber) == 5)
        {
            return true;
        }



        // shotgun
        if (productType == 2 && PlayerPrefs.GetInt("w1" + productNumber) == 5)
        {
            return true;
        }


        // meelee
        if (productType == 3 && PlayerPrefs.GetInt("w2" + productNumber) == 5)
        {
            return true;
        }

        return false;
    }



    /// <summary>
    /// Sends the current productId to the purchase manager; if no IAPmanager instance exists, it
    /// only logs a message.
    /// </summary>
    public void PurchaseProduct()
    {
        if (IAPmanager.instance != null)
        {
            IAPmanager.instance.Purchase(productId);
        }
        else
        {
            Debug.Log("IAP Manager not initialized");
        }
    }

    public void EquipProduct()
    {
        // The current character and weapon are copied to the "old" keys before they are
        // overwritten.
        PlayerPrefs.SetInt("oldCw", PlayerPrefs.GetInt("cw"));
        PlayerPrefs.SetInt("oldCwm", PlayerPrefs.GetInt("cwm"));
        PlayerPrefs.SetInt("oldChosenChar", PlayerPrefs.GetInt("chosenChar"));

        if (productType == 0)
        {
            PlayerPrefs.SetInt("chosenChar", productNumber);
        }
        // equip revolver
        if (productType == 1)
        {
            // cw stores the type minus one, so revolver, shotgun and melee give 0, 1 and 2,
            // matching the w0, w1 and w2 ownership keys; cwm stores the index. An upgrade changes
            // neither key.
            PlayerPrefs.SetInt("cw", productType - 1);
            PlayerPrefs.SetInt("cwm", productNumber);
        }
        // equip shotgun
        if (productType == 2)
        {
            PlayerPrefs.SetInt("cw", productType - 1);
            PlayerPrefs.SetInt("cwm", productNumber);
        }
        // equip meelee
        if (productType == 3)
        {
            PlayerPrefs.SetInt("cw", productType - 1);
            PlayerPrefs.SetInt("cwm", productNumber);
        }


        // Hide Equip Button
        equipButton.SetActive(false);

        // Enable testing mode for non-owned products

        if (!hasProduct())
        {
            // An unowned product is written to the static fields, so the next store start shows
            // this same offer in test mode.
            testedProductType = productType;
            testedProductNumber = productNumber;
            isTesting = true;
        }

        SceneManager.LoadScene("gameplay");

    }

    /// <summary>
    /// Hiding the purchase button also shows the equip button; both steps are skipped when no
    /// purchase button is assigned.
    /// </summary>
    void HidePurchaseButton()
    {

        if (purchaseButton != null)
        {
            purchaseButton.SetActive(false);
            ShowEquipButton(true);
        }

    }
    void ShowEquipButton(bool show = true)
    {
        if (equipButton != null)
        {
            equipButton.SetActive(show);

        }
    }

}
