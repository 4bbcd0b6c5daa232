/*
 * Buys the selected character with in-game money: it takes the character's base price, swaps in
 * the promo price when IAPmanager.isCharacterPromo reports that character's default items already
 * owned, and if the balance covers it, spends it and unlocks through the same IAPmanager.Unlock
 * path a store purchase uses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class PurchaseChar : MonoBehaviour {

	public Transform boxMoney;
	int charPrice = 500;

	public void Purchase() {
		int selectedCharacter = SelectCharacter.selectedCharacter;
		string charName = Parameters.charLockName[selectedCharacter];

		charPrice = Parameters.characterPrices[selectedCharacter];

		if (IAPmanager.isCharacterPromo(selectedCharacter)) {
            charPrice = Parameters.promoPrice;
        }

		// Integer division rounds down, so a stored balance that is not a multiple of the
		// multiplier counts as slightly less.
		int playerMoney = PlayerPrefs.GetInt(Parameters.bankBalance) / Parameters.standardSaveMultiplier;

		if (playerMoney >= charPrice) {
            Bank.manager.SpendMoney(charPrice);
			// The plain product id makes Unlock take its character branch, setting the owned flag
			// and firing its events.
			IAPmanager.instance.Unlock(IAPmanager.characters[selectedCharacter]); //Unlocking
			IAPmanager.instance.UnlockWeapons(selectedCharacter);
			SelectCharacter.manager.SelectThis(selectedCharacter);
		
			SelectCharacter.manager.characterChecks[selectedCharacter].SetActive(true);

			//ANALYTICS

			Analytics.CustomEvent("purchase_characters", new Dictionary<string, object>
      {
        { "currency", 1}	
      });

		}
	}

}
