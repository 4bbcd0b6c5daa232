/*
 * Drives the weapon shop screen. Category pages set weaponType (0 revolver, 1 shotgun, 2 melee;
 * page 3 shows upgrades), page buttons set weaponModel, and the upgrade row sets upgradeNumber.
 * Every choice re-runs RefreshPrices, RefreshStats and RefreshEquipButton, so prices, stat meters,
 * 3D meshes and buttons follow the selection. Ownership is stored in PlayerPrefs as the value 5
 * under keys such as "w12" or "u3". Currency purchases write those keys and raise GameEvents,
 * which call back into CheckAvailableItems. Equip saves the selection under "cw", "cwm" and "cu"
 * before loading gameplay.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine;
using UnityEngine.UI;

public class WeaponsMenu : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it points to the menu that woke most recently.
	/// </summary>
	public static WeaponsMenu instance;
	/// <summary>
	/// Indexes both pages and the weapon groups under weaponMeshes; ChangePage also sets it to 3
	/// when the upgrades page opens.
	/// </summary>
	private int weaponType;
	private int weaponModel;
	/// <summary>
	/// Selected upgrade, where 0 means none; price and product lookups use upgradeNumber-1.
	/// </summary>
	private int upgradeNumber;
	public Transform weaponMeshes;
	/// <summary>
	/// Becomes true after the first upgrade highlight; from then on RefreshStats clears every
	/// upgrade button sprite before highlighting the current one.
	/// </summary>
	private bool isUpgradeSelected;

	public Text livesMeter; 
	public Text damageMeter; 
	public Text rateMeter; 
	public Text rangeMeter;

	public Transform upgradesRow;
	public Transform upgradeInfo;

	/// <summary>
	/// RefreshPrices overwrites it from the Parameters tables, and PurchaseWeaponCurrency compares
	/// the balance against it.
	/// </summary>
	private int weaponCurrencyPrice = 1000;
	private int upgradeCurrencyPrice = 1000;
	public Text weaponCurrencyPriceField;
	public Text weaponIAPpriceField;
	public Text upgradeCurrencyPriceField;
	public Text upgradeIAPpriceField;

	public GameObject btEquip;

	public GameObject purchaseButtons;

	private bool revolver;
	private bool shotgun;
	private bool meelee;

	private int lives = 3;
	private int damage = 1;
	private float rate = .3f;
	private int range = 4;
	/// <summary>
	/// Parallel arrays indexed by page: categories[i] is the tab for pages[i]. Index 0 of each
	/// sprite pair is the normal look and index 1 the selected look.
	/// </summary>
	public GameObject[] categories = new GameObject[4];
	public GameObject[] pages = new GameObject[4];
	public Button[] upgradeButtons = new Button[4];
	public Sprite[] buttonSprite = new Sprite[2];
	public Sprite[] categorySprite = new Sprite[2];
	private bool isShowingDualGuns;
	private bool isShowingSight;
	private bool isShowingPowerBullets;
	private int pageChanges = 0;

	/// <summary>
	/// ChangePage leaves the weapon meshes untouched and plays no sound when it opens this page
	/// index.
	/// </summary>
	private int upgradesPage = 3;

	/// <summary>
	/// The currency purchase methods raise these events, which refresh the owned markers while the
	/// menu is enabled; OnDisable removes the same handlers.
	/// </summary>
	private void OnEnable()
		{
				GameEvents.weaponPurchased += CheckAvailableItems;
			GameEvents.upgradePurchased += CheckAvailableItems;
		}

	private void OnDisable()
	{
		GameEvents.weaponPurchased -= CheckAvailableItems;
		GameEvents.upgradePurchased -= CheckAvailableItems;
	}

	/// <summary>
	/// ChooseUpgrade(0) always ends with upgradeNumber 0: input equal to the current value
	/// deselects it, and any other input is assigned directly.
	/// </summary>
	public void CloseUpgradeWindow()
	{
		upgradeInfo.parent.gameObject.SetActive(false);
		ChooseUpgrade(0);
	}

	void Awake()
	{
		instance = this;
	}
public void Bundles()
	{
		SceneManager.LoadScene("bundles");
	}
	void Start()
	{

		// Marks revolver model 0 as owned on every start, matching the built-in case in
		// isWeaponAvailable.
		PlayerPrefs.SetInt("w00", 5);
		// GetInt returns 0 for a missing key, so a first run opens the first page and model. The
		// checks below only guard against negative saved values.
		weaponType = PlayerPrefs.GetInt("cw");
		if (weaponType<0)
		{
			weaponType = 0;
		}
		weaponModel = PlayerPrefs.GetInt("cwm");
		if (weaponModel < 0)
		{
			weaponModel = 0;
		}
		int cu = PlayerPrefs.GetInt("cu");

		// Order matters: ChangePage sets weaponType before ChooseWeaponModel indexes
		// pages[weaponType]. The saved upgrade is applied last, so its RefreshStats sees the final
		// weapon.
		RefreshEquipButton();
		ChangePage(weaponType);
		ChooseWeaponModel(weaponModel);
		ChooseUpgrade(cu);
	}

	/// <summary>
	/// Choosing the current upgrade again deselects it. Upgrade 1 is kept only on weaponType 0 and
	/// upgrade 2 only on 0 or 1; otherwise the choice falls back to 0. Example: on the shotgun
	/// page, ChooseUpgrade(1) leaves 0 and ChooseUpgrade(2) sets 2.
	/// </summary>
	public void ChooseUpgrade(int number = 0)
	{
		if (number == upgradeNumber)
		{
			upgradeNumber = 0;
			HideDualGuns();
			HideSight();

		}
		else
		{
			upgradeNumber = number;
			
			// unlock upgrades according to the weapons
			if (number == 1)
			{
				if (weaponType!=0)
				upgradeNumber = 0;
			}
			else if(number == 2)
			{
				if (weaponType != 0 && weaponType != 1)
				upgradeNumber = 0;
			}
			
		}
		
		
		if (upgradeNumber > 0)
		{
			RefreshPrices();
			if (!isUpgradeAvailable())
			{
				upgradeInfo.parent.gameObject.SetActive(true);
				for (int i = 0; i < upgradeInfo.childCount; i++)
				{
					upgradeInfo.GetChild(i).gameObject.SetActive(false);
				}
				upgradeInfo.GetChild(upgradeNumber).gameObject.SetActive(true);
			}
			else
			{
				upgradeInfo.parent.gameObject.SetActive(false);
		
			}
			
		}
		RefreshStats();
	}

	public void ChooseWeaponModel(int model = 0)
	{
		// Clears the previous model's highlight before weaponModel changes. The loop below then
		// resets every page button and highlights only the new model.
		pages[weaponType].transform.GetChild(weaponModel).GetComponent<Image>().sprite = buttonSprite[0];
		weaponModel = model;
		RefreshPrices();

		ShowWeapon();
		RefreshEquipButton();

		for (int i = 0; i < pages.Length; i++)
		{
			for (int j = 0; j < pages[i].transform.childCount; j++)
			{
				pages[i].transform.GetChild(j).GetComponent<Image>().sprite = buttonSprite[0];
			}
		}
		pages[weaponType].transform.GetChild(weaponModel).GetComponent<Image>().sprite = buttonSprite[1];
	}

	private void RefreshPrices()
	{
		// The weapon price is read from the current type's table at index weaponModel. On the
		// upgrades page no branch matches, so the previous weapon price stays in the field.
		if (weaponType == 0)
		{
			weaponCurrencyPrice = Parameters.revolverPrices[weaponModel];
			weaponIAPpriceField.text = IAPmanager.RevolverPrice(weaponModel);

		}
		else if (weaponType == 1)
		{
			weaponCurrencyPrice = Parameters.shotgunPrices[weaponModel];
			weaponIAPpriceField.text = IAPmanager.ShotgunPrice(weaponModel);
		}
		else if (weaponType == 2)
		{
			weaponCurrencyPrice = Parameters.meeleePrices[weaponModel];
			weaponIAPpriceField.text = IAPmanager.MeeleePrice(weaponModel);

		}
		weaponCurrencyPriceField.text = weaponCurrencyPrice.ToString();


		if (upgradeNumber > 0)
		{
			// Upgrades are numbered from 1 but the tables start at 0, so upgrade 3 reads index 2.
			upgradeCurrencyPrice = Parameters.upgradePrices[upgradeNumber-1];
			upgradeCurrencyPriceField.text = upgradeCurrencyPrice.ToString();

			upgradeIAPpriceField.text = IAPmanager.UpgradePrice(upgradeNumber-1);
		}
	}

	/// <summary>
	/// An owned weapon shows Equip; any other weapon shows the purchase buttons instead, never
	/// both.
	/// </summary>
	public void RefreshEquipButton()
	{
		if (isWeaponAvailable() )
		{
			btEquip.SetActive(true);
			purchaseButtons.SetActive(false);
		
		}
		else
		{
			btEquip.SetActive(false);
			purchaseButtons.SetActive(true);
		}
	}

	/// <summary>
	/// Saves only owned items. An unowned weapon keeps the previous cw and cwm, and an unowned
	/// upgrade keeps the previous cu, yet gameplay loads either way.
	/// </summary>
	public void Equip()
	{
		if (isWeaponAvailable())
		{
			PlayerPrefs.SetInt("cw", weaponType);
			PlayerPrefs.SetInt("cwm", weaponModel);
		}
		if (isUpgradeAvailable() || upgradeNumber == 0)
		{
			PlayerPrefs.SetInt("cu", upgradeNumber);
		}
		SceneManager.LoadScene("gameplay");
	}

	/// <summary>
	/// The key is "w" followed by type and then model, so type 1 model 2 reads "w12". A stored 5
	/// means owned; any other value, including 0 for a missing key, means not owned.
	/// </summary>
	public bool isWeaponAvailable()
	{
		if (weaponType == 0 && weaponModel == 0)
		{
			return true;
		}
		if (PlayerPrefs.GetInt("w" + weaponType + weaponModel.ToString()) == 5)
		{
			return true;
		}
		
		return false;
	}
	public bool isUpgradeAvailable()
	{
	
		// Same scheme for upgrades: upgrade 3 reads "u3".
		if (PlayerPrefs.GetInt("u" + upgradeNumber) == 5)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Shows only the selected model inside the current type's group; ChangePage switches between
	/// groups.
	/// </summary>
	private void ShowWeapon()
	{

		for (int i = 0; i < weaponMeshes.GetChild(weaponType).childCount; i++)
		{
			weaponMeshes.GetChild(weaponType).GetChild(i).gameObject.SetActive(false);
		}
		weaponMeshes.GetChild(weaponType).GetChild(weaponModel).gameObject.SetActive(true);
	}

	/// <summary>
	/// Real-money purchase of the product for the current type and model; no branch runs when
	/// weaponType is 3.
	/// </summary>
	public void PurchaseWeapon()
	{	
		if (weaponType == 0)
		{
			IAPmanager.instance.Purchase(IAPmanager.revolvers[weaponModel]);
		}
		else if (weaponType == 1)
		{
			IAPmanager.instance.Purchase(IAPmanager.shotguns[weaponModel]);
		}
		else if (weaponType == 2)
		{
			IAPmanager.instance.Purchase(IAPmanager.meelee[weaponModel]);
		}
	}

	public void PurchaseWeaponCurrency()
	{
		// The stored balance is scaled by standardSaveMultiplier; dividing gives the spendable
		// amount. The balance must cover the price; a balance equal to it buys.
		int balance = PlayerPrefs.GetInt(Parameters.bankBalance) / Parameters.standardSaveMultiplier;
		if (balance >= weaponCurrencyPrice)
		{
			Bank.manager.SpendMoney(weaponCurrencyPrice);
			// Marks the weapon owned under the key that isWeaponAvailable reads. WeaponPurchased
			// then reaches CheckAvailableItems through the handler added in OnEnable.
			PlayerPrefs.SetInt("w" + weaponType + weaponModel.ToString(), 5);
			GameEvents.WeaponPurchased();
			
			Analytics.CustomEvent("purchase_weapons", new Dictionary<string, object>
			{
				{ "currency", 1}
			});
		}
	}
	
	public void PurchaseUpgrade()
	{	
		// Index upgradeNumber-1 maps upgrade 1 to the first product, as in RefreshPrices.
		IAPmanager.instance.Purchase(IAPmanager.upgrades[upgradeNumber-1]);

	}
		public void PurchaseUpgradeCurrency()
	{
		int balance = PlayerPrefs.GetInt(Parameters.bankBalance) / Parameters.standardSaveMultiplier;
		if (balance >= upgradeCurrencyPrice)
		{
			Bank.manager.SpendMoney(upgradeCurrencyPrice);
			// Writes the same "u" key that isUpgradeAvailable and CheckAvailableItems read.
			PlayerPrefs.SetInt("u" + upgradeNumber.ToString(), 5);
			GameEvents.UpgradePurchased();

			Analytics.CustomEvent("purchase_upgrade", new Dictionary<string, object>
			{
				{ "currency", 1}
			});
		}
	}
	/// <summary>
	/// Toggles child 0 of every model in weaponMeshes child 0. The isShowingDualGuns flag makes a
	/// repeated call do nothing.
	/// </summary>
	void ShowDualGuns()
	{
		if (!isShowingDualGuns)
		{
			if (weaponType == 0 || weaponType == 1)
			{
				for (int j = 0; j < weaponMeshes.transform.GetChild(0).childCount; j++)
				{
					weaponMeshes.transform.GetChild(0).GetChild(j).GetChild(0).gameObject.SetActive(true);
				}
				rate = Parameters.dualGunsRate;
				isShowingDualGuns = true;
			}
		}
	}

	void HideDualGuns()
	{
		if (isShowingDualGuns)
		{
			if (weaponType == 0 || weaponType == 1)
			{
				for (int j = 0; j < weaponMeshes.transform.GetChild(0).childCount; j++)
				{
					weaponMeshes.transform.GetChild(0).GetChild(j).GetChild(0).gameObject.SetActive(false);
				}
				isShowingDualGuns = false;
			}
		}
	}

	/// <summary>
	/// Child 1 of each model in groups 0 and 1 is the sight. The inner loop takes group 0's model
	/// count for both groups, so group 1 needs at least as many models.
	/// </summary>
	void ShowSight()
	{
		if (!isShowingSight)
		{
			if (weaponType == 0 || weaponType == 1)
			{
				for (int j = 0; j < 2; j++)
				{
					for (int i = 0; i < weaponMeshes.transform.GetChild(0).childCount; i++)
					{
						weaponMeshes.transform.GetChild(j).GetChild(i).GetChild(1).gameObject.SetActive(true);
					}
				}
				
				isShowingSight = true;
			}
		}
	}

	void HideSight()
	{
		if (isShowingSight)
		{
			if (weaponType == 0 || weaponType == 1)
			{
				for (int j = 0; j < 2; j++)
				{
					for (int i = 0; i < weaponMeshes.transform.GetChild(0).childCount; i++)
					{
						weaponMeshes.transform.GetChild(j).GetChild(i).GetChild(1).gameObject.SetActive(false);
					}
				}
				
				isShowingSight = false;
			}	
		}
		
	}
	
	/// <summary>
	/// Same pattern as ShowSight, using child 2 of each model.
	/// </summary>
	void ShowPowerBullets()
	{
		if (!isShowingPowerBullets)
		{
			if (weaponType == 0 || weaponType == 1)
			{
				for (int j = 0; j < 2; j++)
				{
					for (int i = 0; i < weaponMeshes.transform.GetChild(0).childCount; i++)
					{
						weaponMeshes.transform.GetChild(j).GetChild(i).GetChild(2).gameObject.SetActive(true);
					}
				}
				
				isShowingPowerBullets = true;
			}
		}
	}

	void HidePowerBullets()
	{
		if (isShowingPowerBullets)
		{
			if (weaponType == 0 || weaponType == 1)
			{
				for (int j = 0; j < 2; j++)
				{
					for (int i = 0; i < weaponMeshes.transform.GetChild(0).childCount; i++)
					{
						weaponMeshes.transform.GetChild(j).GetChild(i).GetChild(2).gameObject.SetActive(false);
					}
				}
				
				isShowingPowerBullets = false;
			}	
		}
		
	}

	/// <summary>
	/// Child 3 of each upgrade button is a lock overlay. Revolver unlocks buttons 1 to 3, shotgun
	/// locks only button 1, and melee locks every button. Other buttons, and weaponType 3, are left
	/// unchanged.
	/// </summary>
	void UpgradeLock()
	{
		if (weaponType == 0) 
		{
			upgradesRow.GetChild(1).GetChild(3).gameObject.SetActive(false);
			upgradesRow.GetChild(2).GetChild(3).gameObject.SetActive(false);
			upgradesRow.GetChild(3).GetChild(3).gameObject.SetActive(false);
		}
		else if (weaponType == 1) 
		{
			upgradesRow.GetChild(1).GetChild(3).gameObject.SetActive(true);
			upgradesRow.GetChild(2).GetChild(3).gameObject.SetActive(false);
			upgradesRow.GetChild(3).GetChild(3).gameObject.SetActive(false);
		}
		else if (weaponType == 2) 
		{
			for (int i = 0; i < upgradesRow.childCount; i++)
			{
				upgradesRow.GetChild(i).GetChild(3).gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Rebuilds the preview from weaponType and upgradeNumber. Melee clears any upgrade, meshes of
	/// unselected upgrades are hidden before the selected one is shown, the chosen button is
	/// highlighted, and the meters show base stats plus the upgrade.
	/// </summary>
	void RefreshStats()
	{

		if (weaponType == 2)
		{
			upgradeNumber = 0;
		}

		if (upgradeNumber != 1)
		{
			HideDualGuns();
		}
		if (upgradeNumber != 2)
		{
			HideSight();
		}
		if (upgradeNumber != 3)
		{
			HidePowerBullets();
		}

		// Dual guns are shown only for weaponType 0, although ShowDualGuns also accepts type 1.
		if (weaponType == 0 && upgradeNumber == 1)
		{
			ShowDualGuns();
		}
		else
		{
			HideDualGuns();
		}

		if (upgradeNumber == 2)
		{
			ShowSight();
		}
		else if (upgradeNumber == 3)
		{
			ShowPowerBullets();
		}

		if (isUpgradeSelected)
		{
			for (int i = 0; i < upgradesRow.childCount; i++)
			{
				upgradesRow.GetChild(i).GetComponent<Image>().sprite = buttonSprite[0];
			}
		}
		
		if (upgradeNumber > 0)
		{
			// Buttons are indexed by upgrade number, so upgradesRow child 0 is never highlighted
			// here.
			upgradesRow.GetChild(upgradeNumber).GetComponent<Image>().sprite = buttonSprite[1];
			isUpgradeSelected = true;
		}
		
		lives = 3;
		// For weaponType 3 no case matches, so the previous stat values remain.
		switch (weaponType)
		{
            case 0:
				damage = Parameters.revolverDamage;
				range = Parameters.revolverRange;
				rate = Parameters.revolverRate;
				break;
			case 1:
				damage = Parameters.shotgunDamage;
				range = Parameters.shotgunRange;
				rate = Parameters.shotgunRate;
				break;
			case 2:
				damage = Parameters.meeleeDamage;
				range = Parameters.meeleeRange;
				rate = Parameters.meeleeRate;
				break;
		}

		string showDamage = damage.ToString();
		string showRange = range.ToString();
		string showRate = rate.ToString();
		string showLives = lives.ToString();
		
		// Upgrades change only the text. Dual guns halve the shown rate, so 0.3 shows "0.15"; the
		// others append "+1", so range 4 shows "4+1".
		if (upgradeNumber == 1)
		{
			showRate = (rate / 2).ToString();
		}
		if (upgradeNumber == 2)
		{
			showRange += "+1";
		}
		if (upgradeNumber == 3)
		{
			showDamage += "+1";
		}
		if (upgradeNumber == 4)
		{
			showLives += "+1";
		}

		damageMeter.text = showDamage;
		rangeMeter.text = showRange;
		rateMeter.text = showRate;
		livesMeter.text = showLives;
	} 

	public void ChangePage(int page = 0)
	{	
		// No upgrade for 3rd page
		if (upgradeNumber != 4 && page == 2)
		{
			upgradeNumber = 0;
		}

		// If upgrade selected and leave page 0 => reset
		else if (upgradeNumber == 1 && page != 0)
		{
			upgradeNumber = 0;
		}

		weaponType = page;
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].SetActive(false);
			categories[i].GetComponent<Image>().sprite = categorySprite[0];
			// On the upgrades page the weapon groups keep their state, so the last weapon stays in
			// view. On any other page only that page's group stays active.
			if (i<weaponMeshes.childCount && page != upgradesPage)
			{
				if (i != page)
				{
					if (weaponMeshes.GetChild(i).gameObject.activeSelf)
					{weaponMeshes.GetChild(i).gameObject.SetActive(false);}
				}			
				else
				{
					weaponMeshes.GetChild(i).gameObject.SetActive(true);
				}
			}
			
			if (i == page)
			{
				pages[i].SetActive(true);
				categories[i].GetComponent<Image>().sprite = categorySprite[1];
				if (i<weaponMeshes.childCount && page != upgradesPage)
				{
					weaponMeshes.GetChild(i).gameObject.SetActive(true);
					// Only the model at weaponModel stays active. weaponModel carries over between
					// pages, so the new group needs a child at that index.
					for (int j = 0; j < weaponMeshes.GetChild(i).childCount; j++)
					{
						weaponMeshes.GetChild(i).GetChild(j).gameObject.SetActive(false);
						if (j == weaponModel)
						{weaponMeshes.GetChild(i).GetChild(j).gameObject.SetActive(true);}
					}
				}
			}	
		}
		// Runs the refresh chain so highlights, prices, stats, owned markers and the equip state
		// match the new page before the lock overlays are set.
		ChooseWeaponModel(weaponModel);
		RefreshPrices();
		RefreshStats();
		CheckAvailableItems();
		RefreshEquipButton();
		if (page != upgradesPage)
		{weaponMeshes.GetChild(weaponType).GetComponent<AudioSource>().Play();}
		
		UpgradeLock();

		pageChanges+=1;
	}

	/// <summary>
	/// Child 1 of each model button marks an owned weapon, and child 2 of each upgrade button marks
	/// an owned upgrade. Both use the same keys and the value 5 as the ownership checks. This also
	/// closes the upgrade info panel.
	/// </summary>
	void CheckAvailableItems()
	{
		// weapons & upgrades
		for (int i = 0; i < pages.Length; i++)
		{
			for (int j = 0; j < pages[i].transform.childCount; j++)
			{
				if (PlayerPrefs.GetInt("w" + i + j) != 5)
				{
					pages[i].transform.GetChild(j).GetChild(1).gameObject.SetActive(false);
				}
				else
				{
					pages[i].transform.GetChild(j).GetChild(1).gameObject.SetActive(true);
				}
			}
		}
		RefreshEquipButton();
		upgradeInfo.parent.gameObject.SetActive(false);
		for (int i = 0; i < upgradesRow.childCount; i++)
		{
			if (PlayerPrefs.GetInt("u" + i) != 5)
			{
				upgradesRow.GetChild(i).GetChild(2).gameObject.SetActive(false);
			}
			else
			{
				upgradesRow.GetChild(i).GetChild(2).gameObject.SetActive(true);
			}
		}

		
	}
}
