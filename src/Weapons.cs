using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chamado na tela de controle de armamentos
/// É a classe que gerencia os armamentos que um player terá.
/// </summary>
public class Weapons : MonoBehaviour
{
    public static Weapons manager;
    /// <summary>
    /// Armamento escolhido seja 0: pistola, 1: shotgun, 2:meelee
    /// </summary>
    public int currentWeaponType;
    /// <summary>
    /// Armamento escolhido dentro da categoria: ou pistola ou shotgun, mas no caso de meelee servirá tanto para indicar faca ou pistola
    /// </summary>
    public int currentWeaponModel;
    private int currentWeaponPrice = 1000;
    private string currentWeaponIAPPrice = "$";
    private int currentUpgradePrice = 1000;
    private string currentUpgradeIAPPrice = "$";
    //UI
    public Sprite[] horsePictures;
    public Sprite[] weaponCategories;
    [Header("UI items")]
    public Sprite[] revolverPictures = new Sprite[1];
    public Sprite[] shotgunPictures = new Sprite[1];
    public Sprite[] meeleePictures = new Sprite[4];
    public Image chosenWeaponPicture;
    public Image chosenUpgradePicture;
    public Sprite[] upgradePictures = new Sprite[4];
    [Header("Models")]
    public GameObject[] revolvers;
    public GameObject[] shotguns;
    public GameObject[] meelee;
    [Header("Animator Controllers")]
    public GameObject gunFire;
    public RuntimeAnimatorController noGunAnimatorController;
    public RuntimeAnimatorController singleGunAnimatorController;
    public RuntimeAnimatorController dualGunsAnimatorController;
    public RuntimeAnimatorController shotgunAnimatorController;
    public RuntimeAnimatorController meeleeAnimatorController;
    public RuntimeAnimatorController knifeAnimatorController;

    //Upgrades
    public int currentUpgrade;
    public int horseNumber;

    private void Awake()
    {
        manager = this;
    }

    void Start()
    {
        // Tutorial levels skip the loadout pictures entirely.
        if (!Level.manager.tutorial)
        {
            //Será preciso primeiro que ele resgate a partir do PlayerPrefs! Caso contrário não atualizarão direito os preços
            chosenWeaponPicture.sprite = weaponCategories[chosenWeaponType()];

            // Upgrade numbers 4 and above have no picture, and the previous sprite stays in place.
            if (chosenUpgradeNumber() < 4)
            {
                chosenUpgradePicture.sprite = upgradePictures[chosenUpgradeNumber()];
            }
        }
    }

    /// <summary>
    /// Why not take from PlayerPrefs instead of saving it in the code?
    /// If we save in the code, though the game can forgot about this variable
    /// </summary>
    /// <returns></returns>
    public int chosenWeaponType()
    {
        return PlayerPrefs.GetInt("cw"); //Antes currentWeaponType, mas lá estava acontecendo algo estranho! atribuiam 1 mesmo sem ser clicado na shotgun
    }

    /// <summary>
    /// Why not take from PlayerPrefs instead of saving it in the code?
    /// If we save in the code, though the game can forgot about this variable
    /// </summary>
    /// <returns></returns>
    public int chosenUpgradeNumber()
    {
        return PlayerPrefs.GetInt("cu");
    }

    public void SetWeaponType(int weaponType = 0)
    {
        currentWeaponType = weaponType;
    }

    public void SetWeaponModel(int weaponModel = 0)
    {
        currentWeaponModel = weaponModel;
    }

    public void SetUpgrade(int upgradeNumber = 0)
    {
        currentUpgrade = upgradeNumber;
    }

    public void ChooseWeaponType(int weaponType = 0)
    {
        if (weaponType == 0)
        {
            Audio.manager.Play("revolverReload");
        }
        else if (weaponType == 1)
        {
            Audio.manager.Play("shotgunReload");
        }
        else if (weaponType == 2)
        {
            Audio.manager.Play("meeleeSelect");
        }
        // The category is saved without any check that it is in range. Sounds play only for types
        // 0–2.
        PlayerPrefs.SetInt("cw", weaponType);
    }

    public void ChooseWeaponModel(int weaponModel = 0)
    {
        PlayerPrefs.SetInt("cwm", weaponModel);
        Character.controller.ChangeWeapons();
    }

    public void ChooseUpgrade(int upgradeNumber = 0)
    {
        int previousUpgrade = PlayerPrefs.GetInt("cu");
        // Choosing the current upgrade again clears it to 0, but only while this horse is the
        // active one; otherwise the selection stays.
        if (upgradeNumber == previousUpgrade)
        {
            Debug.Log("<color=blue>De-selected upgrade " + upgradeNumber + "</color>");
            if (horseNumber == Character.controller.currentHorse)
            {
                PlayerPrefs.SetInt("cu", 0);
            }
        }
        else
        {
            PlayerPrefs.SetInt("cu", upgradeNumber);
        }

        // The achievement is unlocked even when the same choice de-selects the upgrade.
        if (upgradeNumber == 1)
        {
            Achievements.Unlock("ACHIEVEMENT_ID_BOMBER_MAN");
        }
        else if (upgradeNumber == 2)
        {
            Achievements.Unlock("ACHIEVEMENT_ID_MCFARLAINE");
        }
        else if (upgradeNumber == 3)
        {
            Achievements.Unlock("ACHIEVEMENT_ID_ONE_MAN");
        }
        // Weapons are rebuilt after every choice, so the character reads the new saved values.
        Character.controller.ChangeWeapons();
    }
}
