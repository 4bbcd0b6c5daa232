/*
 * Static values shared across the game: revive cost, UI colors, weapon damage, range, rate and
 * sound names, character names with their lock keys, gender flags and prices, weapon and upgrade
 * lock keys, price tables, and PlayerPrefs key names with their multipliers. The character arrays
 * are parallel and share one index.
 */
using UnityEngine;

public class Parameters : MonoBehaviour 
{
	/// <summary>
	/// The only instance member; every other value is static and can be read without an instance.
	/// </summary>
	public int number;

	public static int reviveCost = 100;
	public static Color darkUI = new Color32(66, 66, 66, 255);
	public static Color lightUI = Color.white;

	/// <summary>
	/// Revolver, shotgun and melee values are kept per weapon kind; the hammer and machete reuse
	/// melee values except for the sound names given here.
	/// </summary>
	public static int revolverDamage = 1;
	public static int revolverRange = 4;
	public static float revolverRate = 0.30f;
	public static string revolverAttack = "pistol01";
	public static string revolverRicochet = "ricochet";
	public static string revolverHit = null;

	public static float dualGunsRate = 0.30f;

	public static int shotgunDamage = 2;
	public static int shotgunRange = 3;
	public static float shotgunRate = 0.60f;
	public static string shotgunAttack = "shotgun01";
	public static string shotgunRicochet = "ricochet";
	public static string shotgunHit = null;

	public static int meeleeDamage = 2;
	public static int meeleeRange = 1;
	public static float meeleeRate = 0.30f;
	public static string meeleeAttack = "butcherSwing"; //KNIFE
	public static string meeleeRicochet = "ricochetBladeMelee"; //BLADE
	public static string meeleeHit = "stab"; //STAB

	public static string macheteAttack = "macheteSwing"; //MACHETE

	public static string hammerAttack = "butcherSwing"; //HAMMER
	public static string hammerRicochet = "hammerRicochet"; //DIRT FLY
	public static string hammerHit = "hammerSlam"; //POW / DIRT FLY,

	/// <summary>
	/// Holds 34 entries that share their index with charLockName and isMale; the last two are the
	/// developer characters.
	/// </summary>
	public static string[] names = 
	{"Sheriff", 
	"Machete", 
	"Katie", 
	"Butcher", 
	 "Tomahawk", 
	 "Gunslinger Jr", 
	  "Cowboy", "Cowgirl", "Chief", "Gunslingirl", "Blacksmith", "Miner",  "Rayen", "Vigilant", "Black Widow", "Ranger", "Gunslinger", "Priest", "Red Neck", "Susan", "Betty", "Repentant", "Marshal", "El Mariachi", "Horseman", "Marie", "Adahy", "Robin", "Macherry", "Missing Joe", "Pumpkin", "Westy Witch", "Evbetec", "Torverel"};

	/// <summary>
	/// Static field initializers run in textual order, so names is already filled here; with 34
	/// names this gives {32, 33}.
	/// </summary>
	public static int[] devNumber = {names.Length - 2, names.Length - 1};

	//PREFS LOCK NAMES
	public static string[] charLockName = { 	 "char01", 
													 "char02", 
													 "char03", 
													 "char04", 
													 "char05",
													 "char06",
													 "char07",
													 "char08",
													 "char09",
													 "char10",
													 "char11",
													 "char12",
													 "char13",
													 "char14",
													 "char15",
												  	 "char16",
												 	 "char17",
												 	 "char18",
												 	 "char19",
												  	 "char20",
												     "char21",
													 "char22",
													 "char23",
													 "char24",
													 "char25",
												  	 "char26",
												  	 "char27",
												  	 "char28",
												  	 "char29",
													 "char30",
													 "char31",
													 "char32",
													 "dev01",
													 "dev02"};

	/// <summary>
	/// Each flag sits at the same index as its name in names.
	/// </summary>
	public static bool[] isMale = {  true, //01 SHERIFF
		 							 true, //02 MACHETE
		 							 false, //03 KATIE
		 							 true, //04 BUTCHER
		 							 true, //05 TOMAHAWK
		 							 true, //06 GUNSLINGER JR

		 							 true, //07 COWBOY

									 false, //08 COWGIRL

									 true, //09 CHIEF

									 false, //10 GUNSLINGIRL

									 true, //11 BLACKSMITH
									 
									 true, //12 MINER

									 false, //13 RAYEN

									 false, //14 VIGILANT

									 false, //15 BLACK WIDOW

									 true, //16 RANGER

									 true, //17 GUNSLINGER

									 true, //18 PRIEST

									 true, //19 RED NECK

									 false, //20 SUSAN

									 false, //21 BETTY

									 true, //22 REPENTANT

									 true, //23 MARSHAL

									 true, //24 EL MARIACHI

									 true, //25 HORSEMAN

									 false, //26 MARIE

									 true, //27 ADAHY

									 true, //28 ROBIN

									 true, //29 MACHERRY

									 true, //30 MISSING JOE

									 true, //31 PUMPKIN

									 false, //32 WESTY WITCH

									 true, 	//33 DEVELOPER 1
									 true}; 	//34 DEVELOPER 2

	/// <summary>
	/// Twelve keys in three groups of four, grouped by the first digit.
	/// </summary>
	public static string[] weaponLockName = {	 	"w00", 
													"w01", 
													"w02", 
													"w03", 

													"w10", 
													"w11", 
													"w12", 
													"w13", 

													"w20", 
													"w21", 
													"w22", 
													"w23"};

	public static string[] upgradeLockName = {  "u00", "u01", "u02", "u03"};

	/// <summary>
	/// Holds 32 prices, one for each character before the two developer entries.
	/// </summary>
	public static int[] characterPrices = {500, 1000, 500, 1000, 2250, 1500, 500, 1500,
										   1500, 1500, 1000, 1000, 500, 500, 1000, 500, 1500, 
										   1500, 1000, 500, 500, 500, 500, 500, 500, 500, 500,
										   500, 500, 500, 500, 500};

	public static int promoPrice = 500;

	public static int[] revolverPrices = {0, 1000, 1500, 2000, 1500, 500};

	public static int[] shotgunPrices = {1500, 2000, 2500, 3000, 2500, 2500};

	public static int[] meeleePrices = {500, 500, 500, 600, 500, 250};
	
	public static int[] upgradePrices = {1250, 1500, 1500, 2000};

	public static int[] horsePrices = {2000, 2000, 2000, 2000};

	public static int[] promoHorsePrices = {1500, 1500, 1500, 1500};

	//PREFS NAMES
	public static string bankBalance = "1952";
	public static string bestLevel = "35198";
	public static string killedBandits = "38159";

	/// <summary>
	/// The PlayerPrefs key strings can't be renamed without losing access to values saved under the
	/// old names.
	/// </summary>
	public static int standardSaveMultiplier = 791;

	public static string checkpointLevel = "15912";

	public static int checkpointSaveMultiplier = 2315;
}
