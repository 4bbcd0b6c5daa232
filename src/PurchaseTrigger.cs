using UnityEngine;

/// <summary>
/// Shop slot in the showcase. The inspector flags choose what it sells, and SetPurchaser honours
/// only the first set flag, in the order character, weapon, upgrade, horse.
/// </summary>
public class PurchaseTrigger : MonoBehaviour 
{
    [Header ("Characters")]
    public bool character;                                   //attach this script to a trigger representing a character or that leads to a character to have this character determined for purchase
    public int characterNumber;
    public bool characterPack;
    public int characterPackNumber;

    [Header ("Weapons")]
    public bool weapon;                                      //set a bool to signalize which character weapon is determined by this trigger
    public int weaponType;
    public int weaponModel;
    
    [Header ("Upgrades")]
    public bool upgrade;                                     //attach this script to a trigger representing an upgrade to give the trigger an upgrade number   
    public int upgradeNumber;                                //manually assign 0 to 2 in the inspector for mining upgrades and 3 for saloon upgrade

    [Header ("Horse")]
    public bool horse;                                       //attach this script to a trigger representing a horse
    public int horseNumber;                                  //manually assign 1 to 3 for horses

    void Start()
    {
        // A horse trigger must not also count as an upgrade, so the flag is cleared before
        // isUnlocked runs.
        if (horse)
        {
            upgrade = false;
        }
        
        // Marks weapon type 0 model 0 as unlocked on every start. ShowPurchaseWindow treats that
        // same pair as the tutorial gift.
        PlayerPrefs.SetInt("w00",5);
        
        // Registers the slot before isUnlocked, because ChangeTriggerStatus removes it again for
        // owned characters.
        Level.manager.triggerList.Add(transform);
        isUnlocked();
    }
    
    /// <summary>
    /// Returns whether the item is owned and greys it out if so. It also hides the equip button on
    /// every call, so a caller that wants the button shown must enable it afterwards.
    /// </summary>
    public bool isUnlocked()
    {
        // Stores the first child as the last purchase trigger only when it has a SpriteRenderer.
        // ChangeTriggerStatus later hides that object for owned characters.
        if (transform.GetChild(0).GetComponent <SpriteRenderer>()!=null)
        {
            //get item gameobject to be found if it's an character-no character floating slot and has to be set inactive after purchase
            Level.manager.lastPurchaseTrigger=transform.GetChild(0).gameObject;
        }
        
        bool availableButtonUnlocked=false;

        // Characters count as owned on any nonzero value. Weapons, upgrades and horses below need
        // exactly 5.
        if (character && PlayerPrefs.GetInt(Parameters.charLockName[characterNumber]) != 0) 
        {
            availableButtonUnlocked=true;
        }

        // The key is "w" followed by type and model, so type 2 model 1 reads "w21".
        if (weapon && PlayerPrefs.GetInt("w"+weaponType+weaponModel) == 5)
        {
            availableButtonUnlocked=true;
        }

        if (!horse && upgrade && PlayerPrefs.GetInt("u"+upgradeNumber) == 5)
        {
            availableButtonUnlocked=true;
        }

        if (horse && PlayerPrefs.GetInt("h"+horseNumber) == 5)
        {
            availableButtonUnlocked=true;
        }

        InGamePurchaser.manager.equipButton.SetActive(false);
        
        if (availableButtonUnlocked)
        {
            ChangeTriggerStatus();  
            return true;
        }
        else
        {
            return false;
        }
        
    }

    //change the color of the model according to the model unlock status
    void ChangeTriggerStatus()
    {
        //this command destroys a random character from the demo if the trigger is a random character
        if (character && transform.parent.parent.GetComponent<RandomDemoChar>()!=null)
        {
            RandomDemoChar randomDemo=transform.parent.parent.GetComponent<RandomDemoChar>();
            
            // Another random demo character is swapped in only while attempts stay below the
            // number of demo characters.
            if (randomDemo.attempts < randomDemo.demoChars.Length)
            {
                // Destroy takes effect at the end of the frame, so transform.parent is still valid
                // for the list removals and the SetActive call below.
                Destroy (transform.parent.gameObject);
                Level.manager.targetList.Remove(transform.parent);
                Level.manager.demoCharactersList.Remove(transform);

                randomDemo.NewRandomChar();
                
                //this command is done this way to disable the damn index controller AFTER the list has been updated
                transform.parent.gameObject.SetActive (false);
           
            }
        }   
        
        //this command changes the status of the trigger according to the unlock condition
        if (Level.manager.lastPurchaseTrigger!=null && Level.manager.lastPurchaseTrigger.GetComponent <SpriteRenderer>()!=null)
        {
            if (transform.GetChild(0).GetComponent <SpriteRenderer>()!=null)
            {
                //get item gameobject to be painted grey and deactivated for items
                transform.GetChild(0).GetComponent <SpriteRenderer>().color=Color.grey;
            }
            
            if (transform.childCount>1 && transform.GetChild(1).GetComponent <SpriteRenderer>()!=null)
            {
                //get item gameobject to be painted grey and deactivated for items
                transform.GetChild(1).GetComponent <SpriteRenderer>().color=Color.grey;
            }
            
            if (character)
            {
                Level.manager.lastPurchaseTrigger.SetActive(false);
                Level.manager.triggerList.Remove(transform);
            }
        }
    }

    //this command sets the selected character, weapon or upgrade on top of the showcase ready to purchase or triggers the tutorial gift
    public void SetPurchaser()
    {
        //this command sets the purchaser to get which kind of purchase is triggered
        InGamePurchaser.manager.character = false;
        InGamePurchaser.manager.weapon = false;
        InGamePurchaser.manager.upgrade = false;
        if (character)
        {
            InGamePurchaser.manager.character=true;
            InGamePurchaser.manager.characterNumber=characterNumber;
            Stats.manager.IAPcharacterTriggered=true;
        }
        else if (weapon)
        {
            InGamePurchaser.manager.weapon=true;
            InGamePurchaser.manager.weaponType=weaponType;
            InGamePurchaser.manager.weaponModel=weaponModel;
            Stats.manager.IAPweaponTriggered=true;
        }
        else if (upgrade)
        {
            InGamePurchaser.manager.upgrade=true;
            InGamePurchaser.manager.upgradeNumber=upgradeNumber;
            Stats.manager.IAPupgradeTriggered=true;
        }
        else if (horse)
        {
            InGamePurchaser.manager.horse=true;
            InGamePurchaser.manager.horseNumber=horseNumber;
            Stats.manager.IAPhorseTriggered=true;
        }
        
        //set showcase display weapon buttons based on if the upgrade is unlocked or not
        if (isUnlocked())
        {
            //show buy and box buttons
            InGamePurchaser.manager.purchaseButtons.SetActive(false);
            // Must come after isUnlocked, which has just hidden the equip button.
            InGamePurchaser.manager.equipButton.SetActive(true);
            InGamePurchaser.manager.buyText.SetActive(false);
        }
        else
        {
            InGamePurchaser.manager.purchaseButtons.SetActive(true);
            InGamePurchaser.manager.buyText.SetActive(true);
            InGamePurchaser.manager.equipButton.SetActive(false);
        }
        
        Debug.Log ("Purchaser set");
        
        
    }

    //this command shows the purchase window on the showcase
    public void ShowPurchaseWindow()
    {
        if (character && isUnlocked())
        {
            return;
        }
        
        else if (weapon && weaponType==0 && weaponModel==0)
        {
            // Weapon type 0 model 0 is the tutorial gift. It shows the gift and removes its slot
            // instead of opening the shop.
            MainUI.manager.ShowTutorialGift();
            
            Destroy (transform.parent.gameObject);

            return;
        }
        
        else
        {
            InGamePurchaser.manager.SetShowcase();
            Game.manager.ShowPurchaseWindow();  //shows the purchase menu in the game scene
        }
        
    }

    //this command draw gizmos
    void OnDrawGizmos() 
    {    
        // Semi-transparent green cube, 0.5 units wide and raised 0.25, so its bottom face rests on
        // the trigger's pivot.
        Gizmos.color= new Color32(0,255,0,125);
        Gizmos.DrawCube(transform.position + new Vector3 (0f,0.25f,0f), new Vector3(0.5f,0.5f,0.5f));
    }
}
