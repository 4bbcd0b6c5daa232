/*
 * Runs the player piece on a one-unit tile grid. Awake picks a character, either the saved one or
 * a random unlocked one. Start builds that model and SetWeapons reads the saved weapon and upgrade
 * from PlayerPrefs to set damage, range, fire rate, sounds and models. Each frame Update reads the
 * first touch: a swipe starts Rotate and, if quick, MoveTo, and a release starts Attack. MoveTo
 * steps one tile, claiming the new tile from Level and freeing the old one, then checks level
 * exits, doors, purchase triggers, gifts, posters, traps and loot. Attack sweeps the tiles ahead
 * and passes each target it finds to Hit, which acts on the target's tag; TakeDamage, SetLife and
 * Die keep lifeCount and the life icons in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake stores this instance in the static controller field, so other scripts reach the player
/// through it, and any later instance's Awake replaces it.
/// </summary>
public class Character : MonoBehaviour {

    public static Character controller;
    private Level level;

    /// <summary>
    /// steps is raised once per completed step in MoveTo; a blocked step does not count.
    /// </summary>
    [Header("Stats")]
    public int steps;
    /// <summary>
    /// Net forward progress: +1 for a front step, -1 for a back step, unchanged by side steps.
    /// </summary>
    public int stepsForward;
    /// <summary>
    /// Raised once for every Attack that passes its guard, whether or not anything is hit.
    /// </summary>
    public int shots;
    public Transform mainCamera;

    /// <summary>
    /// isDev is set in SetCharModel when chosenChar matches either entry of Parameters.devNumber.
    /// </summary>
    [Header("Specs")]
    private bool isDev;
	/// <summary>
	/// Index into Parameters.names and charModels. The value -1 asks Awake to pick a random
	/// unlocked character.
	/// </summary>
	public int chosenChar;

	/// <summary>
	/// initialLifeCount sets how many icons Die shrinks to zero.
	/// </summary>
	[Header("Atributos de vida")]
    public int initialLifeCount = 3;
    /// <summary>
    /// SetLife caps this at 4. TakeDamage can push it below zero, for example 3 - 4 = -1 from a
    /// bear trap, so other code tests it with &lt;= 0 or &gt; 0.
    /// </summary>
    public int lifeCount = 3;
    /// <summary>
    /// SetLife and FixLifePosition index up to lifeIcon[3], so the inspector array must hold at
    /// least four icons even though it is created with three.
    /// </summary>
    public GameObject[] lifeIcon = new GameObject[3];

    /// <summary>
    /// charModels is indexed by chosenChar. In each model, the first child's first child is the
    /// head, and the head's first child is the hat.
    /// </summary>
    [Header("Models")]
    public Transform[] charModels;
    /// <summary>
    /// Parent of the instantiated character model. MountHorse raises it by 0.25 and UnmountHorse or
    /// LoseHorse drops it back to zero.
    /// </summary>
    private Transform mesh;
    private Transform hat;

    /// <summary>
    /// The three sound names are set per weapon type in SetWeapons. hitSound stays null for both
    /// firearms.
    /// </summary>
    [Header("Audio")]
    private string attackSound;
    private string hitSound;
    private string ricochetSound;
    private Transform bang;

    /// <summary>
    /// dualWeapons ends up true only with upgrade 1, and it makes Attack alternate between the two
    /// bullet transforms.
    /// </summary>
    [Header("Atributos de arma")]
    private bool dualWeapons;
    /// <summary>
    /// When true, Attack keeps sweeping past the first tile that hit something, so one shot can
    /// damage targets on several tiles.
    /// </summary>
    public bool penetratorBullet;
    private bool hasFireArm;
    public int weaponRange = 4;
    public int weaponPower = 1;
    /// <summary>
    /// 0 front, 1 back, 2 left, 3 right. Rotate sets it, and MoveBullet and Attack read it to aim
    /// the bullet and the damage sweep.
    /// </summary>
    private int shootDirection;
    /// <summary>
    /// Seconds that SetFireRateTimer keeps canAttack false after each shot.
    /// </summary>
    private float fireRate = 0.4f;
    public bool canAttack = true;
    /// <summary>
    /// False for melee, which makes Attack skip the flying bullet model while the damage sweep
    /// still runs.
    /// </summary>
    private bool hasBullet = true;
    private Transform shotLine;
    private Animation bulletAnim;
    /// <summary>
    /// Two bullet transforms. Index 1 is used only when dual weapons alternate.
    /// </summary>
    public Transform[] bullet = new Transform[2];
    private GameObject bulletMesh;

    /// <summary>
    /// isInside makes Hit skip enemies and civilians that are not on the same side of an interior
    /// as the player. It also sets where TakeDamage and LoseHorse parent blood, hat and horse.
    /// </summary>
    [Header("Atributos de movimentação")]
    public bool isInside;
    /// <summary>
    /// Delay EnableMovement waits before setting canMove back to true.
    /// </summary>
    private float stepRate = 0.2f;
    /// <summary>
    /// Seconds of touch before a swipe only turns the character instead of stepping, and before the
    /// hold sign appears.
    /// </summary>
    private float holdTimeLimit = 0.25f;
    /// <summary>
    /// MoveTo clears this when a step starts, and only the touch ending, a cancel or EnableMovement
    /// sets it again, so one touch makes at most one step.
    /// </summary>
    public bool canMove = true;
    private bool didSwipe;
    private bool didMove;
    /// <summary>
    /// Units per second in MoveTo's step loop, so a one-unit step takes about 1/7 s.
    /// </summary>
    private int movementSpeed = 7;
    /// <summary>
    /// Multiplied by 500 in Rotate, giving 2500 degrees per second, so a 180° turn takes about 0.07
    /// s.
    /// </summary>
    private int rotationSpeed = 5;
    public GameObject holdSign;
    /// <summary>
    /// Seconds the first finger has been down in the current touch.
    /// </summary>
    private float holdTime;
    /// <summary>
    /// startPos, endPos and direction are in screen pixels. direction is measured from the touch's
    /// start, not from the previous frame.
    /// </summary>
    public Vector2 startPos;
    public Vector2 endPos;
    public Vector2 direction;
    /// <summary>
    /// The logical tile. MoveTo sets it to the destination before the walk loop, so during a step
    /// it leads transform.position.
    /// </summary>
    public Vector3 currentPlayerTile;
    private Vector3 rotation;
    /// <summary>
    /// Swipe threshold in pixels, set in Awake to 1% of screen height.
    /// </summary>
    private float swipeDistance;
    private bool isMoving;

    /// <summary>
    /// The move vectors and the Euler rotations below are compared by exact equality in Rotate and
    /// MoveTo to map a direction onto the others, so they must stay paired.
    /// </summary>
    private Vector3 moveFront = new Vector3(0,0,1);
    private Vector3 moveBack = new Vector3(0,0,-1);
    private Vector3 moveRight = new Vector3(1,0,0);
    private Vector3 moveLeft = new Vector3(-1,0,0);

    private Vector3 rotateFront = new Vector3(0,0,0);
    private Vector3 rotateBack = new Vector3(0,180,0);
    private Vector3 rotateRight = new Vector3(0,90,0);
    private Vector3 rotateLeft = new Vector3(0,270,0);
	
    [Header("Animations")]
    public Animator animator;
    /// <summary>
    /// These strings are used as Animator trigger names. MountHorse replaces attackAnimation with
    /// horseAttackAnimation.
    /// </summary>
    public string idleAnimation = "idle";
    public string holdAnimation = "hold";
    public string walkAnimation = "walk";
    public string attackAnimation = "attack";
    public string horseAttackAnimation = "horseAttack";
    public string fallAnimation = "fall";

    /// <summary>
    /// horse is the current mount object. hasHorse is cleared by UnmountHorse and LoseHorse, while
    /// hadHorse stays true once any horse was mounted.
    /// </summary>
    [Header("Horses")]
    public GameObject horse;
    public bool hasHorse;
	public bool hadHorse;

    /// <summary>
    /// combo counts bandit kills since the player last took damage. TakeDamage zeroes it together
    /// with comboGoal and comboPrize.
    /// </summary>
    private int combo;
    /// <summary>
    /// Counts up to 5 bandit kills, pays comboPrize, then restarts at 0.
    /// </summary>
    private int comboGoal;
    /// <summary>
    /// The payout grows by 5 after each payment: 10, then 15, then 20.
    /// </summary>
    private int comboPrize = 10;
    /// <summary>
    /// The combo value that plays the super sound. It rises by 10 each time it is reached, and
    /// TakeDamage does not reset it.
    /// </summary>
    private int superCombo = 10;
    private Text comboMeterText;
    private Animation comboMeterAnim;

    /// <summary>
    /// Counts tap shots in the tutorial, for ControlAlert.
    /// </summary>
    public int tutorialShots;

    /// <summary>
    /// One entry per Parameters.names entry, filled in Awake from PlayerPrefs. The value 1 means
    /// unlocked.
    /// </summary>
    List<int> charLocks = new List<int>();

    private Transform newMesh;
    private Transform head;
    /// <summary>
    /// Local position the hat has on the head when the model is built. GetHat restores it.
    /// </summary>
    private Vector3 hatPosition;

    /// <summary>
    /// Static, so it keeps its value across scene reloads in the same run. SetRandom never picks
    /// this index twice in a row.
    /// </summary>
    public static int lastCharModel;
    /// <summary>
    /// Number of charLocks entries equal to 1.
    /// </summary>
    private int unlockedChars;

    private GameObject leftWeapon;
    private GameObject rightWeapon;
    private GameObject chosenWeaponModel;

    /// <summary>
    /// Read from the "cw" key. In SetWeapons, 0 is revolver, 1 shotgun, 2 melee, and -1 means no
    /// weapon.
    /// </summary>
    public int weaponType;
    /// <summary>
    /// Read from "cu". SetWeapons may reset it to 0 for weapons that cannot take the upgrade.
    /// </summary>
    public int weaponUpgrade;
    /// <summary>
    /// horseNumber of the horse last mounted. MountHorse reuses the existing horse object when
    /// asked for this same number.
    /// </summary>
    public int currentHorse;

    /// <summary>
    /// Index into the Weapons.manager array that matches weaponType.
    /// </summary>
    private int weaponModel;
    /// <summary>
    /// Bullet start offsets from the tile centre: sideways by the lateral amount and forward by the
    /// distance amount. SetWeapons sets both for revolver and shotgun; melee keeps the earlier
    /// values.
    /// </summary>
    private float weaponExitLateral = 0.15f;
    private float weaponExitDistance = 0.5f;
    /// <summary>
    /// Units per second, so a bullet covers 3 units in 0.15 s.
    /// </summary>
    private float bulletSpeed = 20;

    [Header("Effects")]

    public Material whiteMaterial;
    /// <summary>
    /// Material for the last marker of the shot line. whiteMaterial is used for the others.
    /// </summary>
    public Material redMaterial;

    /// <summary>
    /// Swipes that start at or below this screen height are ignored; this is checked on startPos.y.
    /// </summary>
    public float minimumSwipeHeight;
    /// <summary>
    /// When true, lifting the finger never fires, and AttackButton is the only way to attack.
    /// </summary>
    public bool hasAttackButton;
    private int shootsFromTheSameTile;

    /// <summary>
    /// Tile left at the start of the current step. It is freed only after the walk ends.
    /// </summary>
    private Vector3 lastPlayerTile;

    /// <summary>
    /// True from reaching a level exit until that step ends. While set, Rotate forces a
    /// front-facing turn.
    /// </summary>
    private bool inTransit;
    /// <summary>
    /// Makes bumping into the gold chest open its window on every other bump: bump one shows it (0
    /// to 1), bump two only counts to 2 and resets to 0, and bump three shows it again.
    /// </summary>
    private int chestWindowCount;

    /// <summary>
    /// After Level.Shit runs, the next MoveTo call only clears this flag, so it never happens on
    /// two calls in a row.
    /// </summary>
    private bool justShat;
    /// <summary>
    /// Hits on the current sweep tile. Attack resets it when it stops a non-penetrating shot.
    /// </summary>
    private int hits;
    /// <summary>
    /// Counts shots for the revolver reload sound.
    /// </summary>
    private int shootCount;
    private Vector3 damageArea;
    /// <summary>
    /// Index of the bang sprite child shown last. Bang advances it in a cycle.
    /// </summary>
    private int nextBang;
    private GameObject shownBang;
    /// <summary>
    /// Kept between attacks, so dual weapons alternate 1, 0, 1, and so on. Single weapons keep the
    /// last value, which starts at 0.
    /// </summary>
    private int bulletNumber;
    private Transform activeBullet;
    private Vector3 finalBulletPosition;
    private Vector3 initialBulletPosition;

    /// <summary>
    /// One shared instance per effect. Hit moves it to the target and replays its particle systems,
    /// so two hits close in time restart the same effect.
    /// </summary>
    public Transform explosion;
    public Transform sparks;
    public Transform rocks;
    public Transform boxCrash;
    public Transform cactusCrash;
    /// <summary>
    /// Cleared and refilled by each Explode before any damage is dealt.
    /// </summary>
    public List<Transform> bombHitTarget;
    private Vector3 explosionAreaMax;
    private Vector3 explosionAreaMin;
    private Transform bloodParent;

	/// <summary>
	/// Sets up input scaling and the character choice before Start builds the model. When
	/// chosenChar is still -1 at the end, SetRandom replaces it with a real index.
	/// </summary>
	void Awake() {
        // Example: on a 1920-pixel-tall screen the swipe threshold is 19.2 pixels.
        swipeDistance = (Screen.height * 1f) / 100;
        controller = this;
        // Child layout the code depends on: child 0 holds the model, child 1 the bang sprites,
        // child 2 the hold sign, and the hold sign's child 0 is the shot line.
        holdSign = transform.GetChild(2).gameObject;
        shotLine = holdSign.transform.GetChild(0);
        chosenChar = PlayerPrefs.GetInt("chosenChar");
        // A saved index past the end of Parameters.names falls back to a random pick.
        if (chosenChar >= Parameters.names.Length) {
            chosenChar = -1;
        }
        // PlayerPrefs.GetInt returns 0 for a missing key, so on the first run this forces a random
        // character once and stores both the -1 choice and the flag.
        if (PlayerPrefs.GetInt("triedRandomChars") == 0) {
            chosenChar = -1;
            PlayerPrefs.SetInt("chosenChar", -1);
            PlayerPrefs.SetInt("triedRandomChars", 1);
        }
        // Parameters.charLockName must have at least as many entries as Parameters.names, because
        // it is indexed with the same i.
        for (int i = 0; i < Parameters.names.Length; i++) {
            charLocks.Add(PlayerPrefs.GetInt(Parameters.charLockName[i]));
            if (charLocks[i] == 1) {
                unlockedChars++;
            }
        }
        if (unlockedChars >= 5) {
            Achievements.Unlock("ACHIEVEMENT_ID_ORDINARY_OUTLAW");
        }
        if (chosenChar == -1) {
            SetRandom();
        }
	}

    /// <summary>
    /// Picks a random unlocked character other than lastCharModel. The loop ends only while at
    /// least one index is both unlocked and different from lastCharModel; the unlockedChars &gt; 1
    /// test guarantees that, since at most one unlocked index is excluded. With one or no unlocked
    /// characters, the saved firstChar is used.
    /// </summary>
    void SetRandom() {
        if (unlockedChars > 1 && chosenChar == -1) {
            Debug.Log("<b>Random character!</b>");
            int rnd = UnityEngine.Random.Range(0, Parameters.names.Length);
            // Example: with only indexes 2 and 7 unlocked and lastCharModel 7, the loop keeps
            // drawing until it gets 2.
            while (charLocks[rnd] != 1 || rnd == lastCharModel) {
                rnd = UnityEngine.Random.Range(0, Parameters.names.Length);
            }
            chosenChar = rnd;
            lastCharModel = rnd;
        } else {
            chosenChar = PlayerPrefs.GetInt("firstChar");
        }
    }

    /// <summary>
    /// Must run after Level.manager and MainUI.manager exist. It puts the player into targetList,
    /// so enemy sweeps and Explode can find it.
    /// </summary>
    void Start () {
        level = Level.manager;
        level.targetList.Add(transform);
        if (Level.manager.tutorial) {
            // In the tutorial, "cw" and "cwm" become -1 and "cu" 0 before SetWeapons reads them.
            // With -1, SetWeapons installs the no-gun controller and Attack's weaponType >= 0
            // check blocks firing.
            PlayerPrefs.SetInt("cw", -1);
            PlayerPrefs.SetInt("cwm", -1);
            PlayerPrefs.SetInt("cu", 0);
        }
        SetCharModel();
        // MoveTo steps only when transform.position equals this exactly, so it must start on the
        // spawn point.
        currentPlayerTile = transform.position;
        if (MainUI.manager.comboMeter != null) {
            comboMeterText = MainUI.manager.comboMeter.GetComponent<Text>();
            comboMeterAnim = MainUI.manager.comboMeter.GetComponent<Animation>();
        }
	}

    /// <summary>
    /// Builds the chosen character's model under mesh, finds head and hat, then calls SetWeapons,
    /// which reads bones under mesh and so needs the model first. In the tutorial the saved
    /// firstChar replaces whatever Awake picked.
    /// </summary>
    void SetCharModel() {
        if (level.tutorial) {
            chosenChar = PlayerPrefs.GetInt("firstChar");
        }
        if (chosenChar == Parameters.devNumber[0] || chosenChar == Parameters.devNumber[1]) {
            isDev = true;
        } else {
            isDev = false;
        }
        mesh = transform.GetChild(0);
        bang = transform.GetChild(1);
        // chosenChar must be a valid charModels index here. Awake has already replaced -1.
        newMesh = Instantiate(charModels[chosenChar]);
        newMesh.parent = mesh;
        newMesh.localPosition = new Vector3(0,0,0);
        head = newMesh.GetChild(0).GetChild(0);
        // A head with no child gets an empty GameObject, so head.GetChild(0) below always finds a
        // hat. TakeDamage and GetHat then move that empty object like a real hat.
        if (head.childCount == 0) {
            GameObject emptyTransform = new GameObject();
            emptyTransform.transform.parent = head;
        }
        hat = head.GetChild(0);
        hatPosition = hat.localPosition;
        Debug.Log("<color=blue>" + "Character: " + Parameters.names[chosenChar] + "</color>");
        SetWeapons();
    }

    /// <summary>
    /// Rebuilds weapons from PlayerPrefs, so callers must save "cw", "cwm" and "cu" first. The
    /// animator controller is cleared until SetWeapons installs a new one.
    /// </summary>
    public void ChangeWeapons() {
        animator.runtimeAnimatorController = null;
        Destroy(leftWeapon);
        Destroy(rightWeapon);
        SetWeapons();
    }

    /// <summary>
    /// Mounts horse horseNumber from ObjectPool.manager.horseMesh and adds one life, capped at 4. A
    /// horse LoseHorse left behind still exists, so mounting the same number again takes that
    /// object back instead of making a new one.
    /// </summary>
    public void MountHorse(int horseNumber) {
        Debug.Log("Got a horse");
        hadHorse = true;
		hasHorse = true;
        mesh.localPosition = new Vector3(0,0.25f,0);
        if (horse == null || horseNumber != currentHorse) {
            Destroy(horse);
            horse = Instantiate(ObjectPool.manager.horseMesh[horseNumber]);
        } else {
            horse.SetActive(true);
        }
        horse.transform.parent = newMesh;
        // The horse sits 0.05 forward of the rider's tile and copies the model's facing.
        horse.transform.position = currentPlayerTile + new Vector3(0,0,0.05f);
        horse.transform.eulerAngles = mesh.eulerAngles;
        attackAnimation = horseAttackAnimation;
        currentHorse = horseNumber;
        // Example: with 3 lives, SetLife(4) shows the fourth icon; with 4, the cap keeps it at 4.
        StartCoroutine(SetLife(lifeCount+1));
        Achievements.Unlock("ACHIEVEMENT_ID_HORSE_RIDE", "Horse Ride");
        if (chosenChar == 8) {
            Achievements.Unlock("ACHIEVEMENT_ID_MOUNTED_BULL", "Mounted Bull");
        }
        if (chosenChar == 24) {
            Achievements.Unlock("ACHIEVEMENT_ID_HORSE_ON_HORSE", "I saw a horse on a horse");
        }
    }

    /// <summary>
    /// Destroys the horse and takes back the extra life. hadHorse stays true.
    /// </summary>
    public void UnmountHorse() {
        hasHorse = false;
        Destroy(horse);
        mesh.localPosition = Vector3.zero;
        StartCoroutine(SetLife(lifeCount-1));
    }

    /// <summary>
    /// Reads weapon type, model and upgrade from PlayerPrefs; missing keys read as 0, which gives
    /// revolver model 0 with no upgrade. It sets the base stats first, then applies the upgrade on
    /// top, then builds the weapon objects, the shot line and the bang sprites. Any type other than
    /// 0 to 2 leaves the stats and model from before.
    /// </summary>
    void SetWeapons() {
        if (animator == null) {
            // The Animator is found once on the model under mesh and kept across ChangeWeapons
            // calls.
            animator = mesh.GetChild(0).GetComponent<Animator>();    
        }
        // The controller stays null until SetAnimatorController runs through Invoke 0.01 s after
        // the weapons are parented to the bones.
        animator.runtimeAnimatorController = null;
        
        weaponType = PlayerPrefs.GetInt("cw");
        Weapons.manager.currentWeaponType = weaponType;
        weaponModel = PlayerPrefs.GetInt("cwm");
        weaponUpgrade = PlayerPrefs.GetInt("cu");
        string weapon = null;
        string upgrade = null;

        switch(weaponType) {
            case 0:
                weapon = "Revolver";
                attackSound = Parameters.revolverAttack;
                ricochetSound = Parameters.revolverRicochet;
                hitSound = null;
                weaponPower = Parameters.revolverDamage;
                weaponRange = Parameters.revolverRange;
                fireRate = Parameters.revolverRate;
                weaponExitLateral = 0.15f;
                weaponExitDistance = 0.5f;
                hasBullet = true;
                hasFireArm = true;
                chosenWeaponModel = Weapons.manager.revolvers[weaponModel];
                break;

            case 1:
                weapon = "Shotgun";
                attackSound = Parameters.shotgunAttack;
                ricochetSound = Parameters.shotgunRicochet;
                hitSound = null;
                // Shotgun cannot take upgrade 1, so it runs with no upgrade.
                if (weaponUpgrade == 1) {
                    weaponUpgrade = 0;
                }
                weaponPower = Parameters.shotgunDamage;
                weaponRange = Parameters.shotgunRange;
                fireRate = Parameters.shotgunRate;
                weaponExitLateral = 0.05f;
                weaponExitDistance = 1.0f;
                hasBullet = true;
                hasFireArm = true;
                chosenWeaponModel = Weapons.manager.shotguns[weaponModel];
                break;

            case 2:
                weapon = "Meelee";
                attackSound = Parameters.meeleeAttack;
                ricochetSound = Parameters.meeleeRicochet;
                hitSound = Parameters.meeleeHit;
                if (weaponModel == 0) {
                    attackSound = Parameters.macheteAttack;
                } else if (weaponModel == 2) {
                    attackSound = Parameters.hammerAttack;
                    ricochetSound = Parameters.hammerRicochet;
                    hitSound = Parameters.hammerHit;
                    if (chosenChar == 3) {
                        Achievements.Unlock("ACHIEVEMENT_ID_HAMMER_MAN");
                    }
                }
                // Melee takes none of upgrades 1 to 3.
                if (weaponUpgrade == 1 || weaponUpgrade == 2 || weaponUpgrade == 3) {
                    weaponUpgrade = 0;
                }
                weaponPower = Parameters.meeleeDamage;
                weaponRange = Parameters.meeleeRange;
                fireRate = Parameters.meeleeRate;
                hasBullet = false;
                hasFireArm = false;
                chosenWeaponModel = Weapons.manager.meelee[weaponModel];
                break;

            default:
                break;
        }

        // Upgrade values outside 0 to 3 leave upgrade null and change no stats.
        switch(weaponUpgrade) {
            case 0:
                upgrade = "No upgrades";
                break;

            case 1:
                upgrade = "Dual guns";
                dualWeapons = true;
                fireRate = Parameters.dualGunsRate;
                Achievements.Unlock("ACHIEVEMENT_ID_DUAL_GUNS" , "Dual Guns!");
                if (chosenChar == 9 || chosenChar == 5) {
                    Achievements.Unlock("ACHIEVEMENT_ID_DYNAMIC_DUO");
                }
                break;

            case 2:
                upgrade = "Extended Sight";
                // Example: a base range of 4 becomes 5. The shot line below then lights five
                // markers.
                weaponRange = weaponRange+1;
                Achievements.Unlock("ACHIEVEMENT_ID_USE_THE_SIGHT" , "Use the Sight!");
                if (weaponType == 1) {//shotgun
                    Achievements.Unlock("ACHIEVEMENT_ID_SHOTGUN_SIGHT");
                }
                break;

            case 3:
                upgrade = "Power Bullets";
                weaponPower = weaponPower+1;
                Achievements.Unlock("ACHIEVEMENT_ID_POWER_BULLETS" , "Power Bullets!");
                if (weaponType == 0) { //gun
                    attackSound = "pistol02";
                    Achievements.Unlock("ACHIEVEMENT_ID_SEE_THE_BULLETS");
                }
                break;
        }

        Debug.Log("<color=blue>Weapon: " + weapon + " " + weaponModel + " and " + upgrade + "</color>", gameObject);
        
        // Needed because case 1 only ever sets dualWeapons to true, and a value left from an
        // earlier call would otherwise remain.
        if (weaponUpgrade != 1) {
            dualWeapons = false;
        }

        // Fixed bone paths in the model under mesh: child 3 leads to the right hand and child 1 to
        // the left.
        Transform rightBone = mesh.GetChild(0).GetChild(0).GetChild(3).GetChild(0);
        Transform leftBone = mesh.GetChild(0).GetChild(0).GetChild(1).GetChild(0);
        if (weaponType != -1) {
            rightWeapon = Instantiate(chosenWeaponModel, rightBone);
            rightWeapon.name = "right_weapon";
            GameObject rightFire = Instantiate(Weapons.manager.gunFire, rightWeapon.transform);
            rightFire.name = "right_fire";
            if (dualWeapons) {
                leftWeapon = Instantiate(chosenWeaponModel, leftBone);
                leftWeapon.name = "left_weapon";
                GameObject leftFire = Instantiate(Weapons.manager.gunFire, leftWeapon.transform);
                leftFire.name = "left_fire";
                Invoke("SetAnimatorController", 0.01f);
            } else {
                Invoke("SetAnimatorController", 0.01f);
            }
            // Hides every marker, then lights the first weaponRange of them, the last one red.
            // Example: range 4 gives markers 0 to 2 white and 3 red. shotLine needs at least
            // weaponRange children. With range 1 this block is skipped and the markers keep their
            // earlier state.
            if (weaponRange > 1) {
                for (int i = 0; i < shotLine.childCount; i++) {
                    shotLine.GetChild(i).gameObject.SetActive(false);
                }
                for (int i = 0; i < weaponRange; i++) {
                    Transform child = shotLine.GetChild(i);
                    child.gameObject.SetActive(true);
                    if (child.GetChild(4).GetComponent<Renderer>() != null) {
                        if (i == weaponRange-1) {
                            child.GetChild(4).GetComponent<Renderer>().material = redMaterial;
                        } else {
                            child.GetChild(4).GetComponent<Renderer>().material = whiteMaterial;
                        }
                    }
                }
            }     
            // bangSprites is indexed by weaponType, so it needs an entry for each type from 0 to
            // 2.
            for (int i = 0; i < bang.childCount; i++) {
                bang.GetChild(i).GetComponent<SpriteRenderer>().sprite = ObjectPool.manager.bangSprites[weaponType];
            }
        } else {
            animator.runtimeAnimatorController = Weapons.manager.noGunAnimatorController;
        }
    }

    /// <summary>
    /// Installs the controller for the current type, model and dual setting. Melee models 4 and 5
    /// override the melee controller, and any other type leaves the controller null.
    /// </summary>
    void SetAnimatorController() {
        if (weaponType == 0) {
            if (dualWeapons) {
                animator.runtimeAnimatorController = Weapons.manager.dualGunsAnimatorController;
            } else {
                animator.runtimeAnimatorController = Weapons.manager.singleGunAnimatorController;
            }
        } else if (weaponType == 1) {
            animator.runtimeAnimatorController = Weapons.manager.shotgunAnimatorController;
        } else if (weaponType == 2) {
            animator.runtimeAnimatorController = Weapons.manager.meeleeAnimatorController;
            if (weaponModel == 4 || weaponModel == 5) { //knives
                animator.runtimeAnimatorController = Weapons.manager.knifeAnimatorController;
            }
        }
    }

    /// <summary>
    /// Sets lifeCount, capped at 4, and shows or hides the fourth icon at once. It then walks the
    /// live icons, and each one not at full scale, such as those Die shrank to zero, plays lifeGain
    /// 0.35 s after the one before. Example: after Die, SetLife(3) regrows three icons over about
    /// 1.05 s. FixLifePosition runs at the start and again after the last icon.
    /// </summary>
    public IEnumerator SetLife(int lifeQuantity) {
        lifeCount = lifeQuantity;
        if (lifeCount >= 4) {
            lifeCount = 4;
        }
        StartCoroutine(FixLifePosition());
        if (lifeCount < 4) {
            lifeIcon[3].SetActive(false);
		} else {
            lifeIcon[3].SetActive(true);
		}
        for (int i = 0; i < lifeCount; i++) {
            if (lifeIcon[i].transform.localScale != Vector3.one) {
                yield return new WaitForSeconds(0.35f);
                lifeIcon[i].GetComponent<Animation>().Play("lifeGain");
            } else {
                yield return null;
            }
        }
        StartCoroutine(FixLifePosition());
    }

    /// <summary>
    /// Reads only the first touch and ignores input while paused. A swipe turns the character and,
    /// if quick, also steps; a tap, or a release while the hold sign shows, fires.
    /// </summary>
    void Update() {
        if (Input.touchCount > 0) {
            if (!Game.manager.isPaused) {
                Touch myTouch = Input.GetTouch(0);
                // holdTime keeps growing for as long as the first finger stays down. It is only
                // reset when that touch ends or is cancelled.
                holdTime += 1 * Time.deltaTime;

                switch (myTouch.phase) {
                    case TouchPhase.Began:
                        // A new touch clears didSwipe, so only a swipe in this touch can stop the
                        // release from firing.
                        startPos = myTouch.position;
                        didSwipe = false;
                        if (lifeCount > 0) {
                            animator.SetTrigger(holdAnimation);
                        }
                        break;

                    case TouchPhase.Moved:
                        endPos = myTouch.position;
                        direction = endPos - startPos;

                        // Either axis passing the threshold counts as a swipe.
                        if (Mathf.Abs(direction.x) > swipeDistance || Mathf.Abs(direction.y) > swipeDistance) {
                            if (Mathf.Abs(startPos.y) > minimumSwipeHeight) {
                                // The larger axis wins, and a tie goes to the vertical branch.
                                // Example: a drag of (30, -30) turns and steps back.
                                if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y)) {
                                    // No turn starts while a step is underway.
                                    if (direction.x < 0 && !isMoving) {
                                        StartCoroutine(Rotate(rotateLeft, 0));
                                        // Moved fires on every frame the finger moves. After the
                                        // first step, canMove stays false until the touch ends, so
                                        // later MoveTo calls in the same touch return at once.
                                        // Past holdTimeLimit the swipe only turns, which aims the
                                        // shot.
                                        if (holdTime < holdTimeLimit) {
                                            StartCoroutine(MoveTo(moveLeft));
                                        }
                                    } else if (direction.x > 0 && !isMoving) {
                                        StartCoroutine(Rotate(rotateRight, 0));
                                        if (holdTime < holdTimeLimit) {
                                            StartCoroutine(MoveTo(moveRight));
                                        }
                                    }
                                } else if (direction.y < 0 && !isMoving) {
                                    StartCoroutine(Rotate(rotateBack, 0));
                                    if (holdTime < holdTimeLimit) {
                                        StartCoroutine(MoveTo(moveBack));
                                    }
                                } else if (direction.y > 0 && !isMoving) {
                                    StartCoroutine(Rotate(rotateFront, 0));
                                    if (holdTime < holdTimeLimit) {
                                        StartCoroutine(MoveTo(moveFront));
                                    }
                                }
                                // This is set even when isMoving blocked the turn, so such a touch
                                // fires on release only if the hold sign is already showing.
                                didSwipe = true;
                            }
                        }
                        
                        if (lifeCount <= 0) {
                            animator.SetTrigger("fall");
                        }
                        break;
                    case TouchPhase.Ended:
                        // Re-allows a step for the next touch.
                        canMove = true;
                        animator.SetTrigger(holdAnimation);
                        if (!hasAttackButton) {
                            // Fires on a plain tap, or after holding long enough for the sign to
                            // appear, which gives hold, swipe to aim, then release to fire in the
                            // new direction.
                            if (!didSwipe || holdSign.activeSelf == true) {
                                ControlAlert();
                                StartCoroutine(Attack());
                            }
                        }
                        if (lifeCount <= 0) {
                            animator.SetTrigger("fall");
                        }
                        holdTime = 0;
                        holdSign.SetActive(false);
                        break;
                    case TouchPhase.Canceled:
                        // A touch the system takes away neither steps nor fires.
                        canMove = true;
                        holdTime = 0;
                        holdSign.SetActive(false);
                        break;
                }
                // The sign appears only if this touch has not swiped yet. Once shown, it stays on
                // through a later swipe until the touch ends.
                if (!didSwipe && holdTime > holdTimeLimit) {
                    holdSign.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// In tutorial level 2, every tap shot after the seventh shows the window again and queues
    /// another hide 5.5 s later.
    /// </summary>
    void ControlAlert() {
        if (level.tutorial) {
            tutorialShots++;
            if (level.tutorialLevel == 2 && tutorialShots > 7) {
                MainUI.manager.windowTutorial03.SetActive(true);
                Invoke("HideControlAlert", 5.5f);
            }
        } 
    }

    void HideControlAlert() {
        MainUI.manager.windowTutorial03.SetActive(false);
    }

    /// <summary>
    /// Maps the new rotation to shootDirection, overriding the shootDir argument for the four known
    /// rotations. While inTransit, it always faces front. The shot line snaps at once, and the
    /// model turns step by step toward it.
    /// </summary>
    IEnumerator Rotate(Vector3 newRotation, int shootDir = 0) {
        if (newRotation == rotateFront) {
            shootDir = 0;
        } else if (newRotation == rotateBack) {
            shootDir = 1;
        } else if (newRotation == rotateLeft) {
            shootDir = 2;
        } else if (newRotation == rotateRight) {
            shootDir = 3;
        }
        rotation = newRotation;
        shootDirection = shootDir;
        if (inTransit) {
            rotation = rotateFront;
            shootDirection = 0;
        }
        shotLine.rotation = Quaternion.Euler(rotation);
        // Unity's Quaternion equality allows a tiny error, and RotateTowards lands exactly on the
        // target, so the loop ends.
        while (mesh.transform.rotation != Quaternion.Euler(rotation)) {
            yield return null;
            mesh.transform.rotation = Quaternion.RotateTowards(mesh.transform.rotation, Quaternion.Euler(rotation), rotationSpeed * 500 * Time.deltaTime);
        }
    }
    
    /// <summary>
    /// Performs one step toward nextMove. exception skips the canMove check, and shouldRotate false
    /// keeps the current facing. canMove is cleared even when the step is blocked. Traps and loot
    /// are checked after a blocked bump as well as after a move.
    /// </summary>
    public IEnumerator MoveTo(Vector3 nextMove, bool exception = false, bool shouldRotate = true) {
        if (canMove || exception) {

            if (shouldRotate) {
                if (nextMove == moveRight) {
                    StartCoroutine(Rotate(rotateRight));
                } else if (nextMove == moveLeft) {
                    StartCoroutine(Rotate(rotateLeft));
                } else if (nextMove == moveFront) {
                    StartCoroutine(Rotate(rotateFront));
                } else if (nextMove == moveBack) {
                    StartCoroutine(Rotate(rotateBack));
                }
            }
            canMove = false;
            // The step is taken only when the body has reached the logical tile, so input during a
            // walk does nothing.
            if (transform.position == currentPlayerTile) {
                lastPlayerTile = currentPlayerTile;
                // Inside, doors are checked on the tile being left. Outside, the check runs after
                // the move on the tile reached.
                if (level.isTileFree(currentPlayerTile + nextMove)) {
                    if (isInside) {
                        CheckDoors();
                    }
                    animator.SetTrigger("walk"); 
                    // The destination is taken out of freeTiles before the walk, so others see it
                    // as occupied during the animation.
                    currentPlayerTile = currentPlayerTile + nextMove;
                    level.freeTiles.Remove(currentPlayerTile);
                    // Stepping onto one of level.lastTile swaps the tile theme. newModulePosition
                    // uses transform.position, which is still the tile being left.
                    for (int i = 0; i < level.lastTile.Count; i++) {
                        if (level.lastTile[i].position == currentPlayerTile) {
                            level.lastTile[i].GetComponent<TileStatus>().SetNewTheme();
                            Level.manager.newModulePosition = new Vector3(transform.position.x, transform.position.y, (transform.position.z + Level.defaultDistance));
                            // The level advances only after every enemy is gone. Tutorial targets
                            // lower enemyCount through Hit.
                            if (level.enemyCount <= 0) {
                                if (!level.tutorial) {
                                    // Karma is cleared before a new level only when it is at least
                                    // 5 and troubleTime is set.
                                    if (level.karma >= 5 && level.troubleTime) {
                                        level.ClearKarma();
                                    }
                                    level.NewLevel();
                                    Events.Increment(Events.clearedLevels);
                                } else {
                                    level.NewTutorial();
                                }
                                inTransit = true;
                                // Only x and z are redirected, so the walk loop below carries the
                                // player straight to the new level's first tile.
                                currentPlayerTile.x = Level.manager.firstTilePosition.x;
                                currentPlayerTile.z = Level.manager.firstTilePosition.z;
                                Stats.manager.completedLevels++;
                            }
                        }
                    }

                    isMoving = true;
                    // MoveTowards lands exactly on the target, so exact equality ends the loop.
                    // isMoving blocks new turns in Update until then.
                    while (transform.position != currentPlayerTile) {
                        yield return null;
                        transform.position = Vector3.MoveTowards(transform.position, currentPlayerTile, movementSpeed * Time.deltaTime);
                    }
                    isMoving = false;
                    didMove = true;
                    if (nextMove == moveFront) {
                        stepsForward++;
                    }
                    else if (nextMove == moveBack) {
                        stepsForward--;
                    }
                    steps++;
                    GameEvents.PlayerMove();
                    if (lifeCount <= 0) {
                        animator.SetTrigger("fall");
                    }
                    if (inTransit) {
                        inTransit = false;
                    }
                    // The old tile becomes free only after arrival, so no one else can enter it
                    // mid-step.
                    level.MakeTileFree(lastPlayerTile);
                } else {
                    Debug.Log("<color=red>Tile indisponível</color>");
                    didMove = false;
                    // Bumping into the gold chest's tile opens the window according to
                    // chestWindowCount. Any other blocked tile checks targetList for enemies.
                    if (Level.manager.goldChest != null && currentPlayerTile+nextMove == Level.manager.goldChest.position) {
                        if (chestWindowCount == 0) {
                            Debug.Log("Found a gold chest!");
                            Game.manager.ShowChestWindow();
                        }
                        chestWindowCount++;    
                    } else if (level.targetList.Count > 0) {
                        for (int i = 0; i < level.targetList.Count; i++) {
                            if (level.targetList[i].tag == "Enemy") {
                                Transform enemy = level.targetList[i].transform;
                                if (enemy.position == currentPlayerTile + nextMove) {
                                    // An enemy standing on the blocked tile is attacked in the
                                    // current shootDirection. Only the first Attack in this loop
                                    // fires, because Attack clears canAttack through
                                    // SetFireRateTimer before yielding.
                                    StartCoroutine(Attack());
                                }
                            } 
                        }
                    }
                }
                if (chestWindowCount > 1) {
                    chestWindowCount = 0;
                }
                // Doors, purchase triggers, gift and posters react only to an actual arrival.
                if (didMove) {
                    if (!isInside) {
                        CheckDoors();
                    }
                    if (level.triggerList.Count > 0) {
                        for (int i = 0; i < level.triggerList.Count; i++) {
                            if (level.triggerList[i] != null){
                                Transform trigger = level.triggerList[i];
                                if (trigger.position == currentPlayerTile) {
                                    TriggerPurchase(trigger);
                                }
                            } 
                        }
                    }

                    if (level.gift != null) {
                        if (level.gift.position == currentPlayerTile) {
                            level.gift.parent.GetComponent<Gift>().TakeGift();
                        }    
                    }

                    // Each poster on this tile hides its first child and pauses the game.
                    if (level.poster.Count > 0) {
                        for (int i = 0; i < level.poster.Count; i++) {
                            if (level.poster[i].position == currentPlayerTile) {
                                level.poster[i].GetChild(0).gameObject.SetActive(false);
                                Game.manager.Pause(true);
                            }
                        }
                    }
                }
                // Traps are checked even after a blocked step, so bumping a wall while standing on
                // a trap triggers it again.
                if (level.trapList.Count > 0) {
                    for (int i = 0; i < level.trapList.Count; i++) {
                        Transform trap = level.trapList[i];
                        if (trap.position == currentPlayerTile) {
                            StartCoroutine(GetTrapped(trap));
                        } 
                    }
                }
            }

            if (level.lootInScene.Count > 0) {
                CheckLoot();
            }
            // Each MoveTo call while mounted has a 1 in 30 chance (Range(0, 30) returning 0) to
            // call Level.Shit on the current tile.
            if (hasHorse) {
                if (!justShat) {
                    int rnd = UnityEngine.Random.Range(0, 30);
                    if (rnd == 0) {
                        Level.manager.Shit(currentPlayerTile);
                        justShat = true;
                    }
                } else {
                    justShat = false;
                }
            }
        }
    }

    /// <summary>
    /// Opens any door on currentPlayerTile. Facing front or left passes true and any other facing
    /// passes false.
    /// </summary>
    void CheckDoors() {
        if (level.doorTiles.Count > 0) {
            for (int i = 0; i < level.doorTiles.Count; i++) {
                Transform door = level.doorTiles[i];
                if (door.position == currentPlayerTile) {
                    if (rotation == rotateFront || rotation == rotateLeft) {
                        door.GetComponent<Door>().OpenDoor(true);
                    } else {
                        door.GetComponent<Door>().OpenDoor(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores the trigger in InGamePurchaser.manager.lastTrigger before the trigger's own setup and
    /// window calls.
    /// </summary>
    void TriggerPurchase(Transform trigger) {
        PurchaseTrigger triggerScript = trigger.GetComponent<PurchaseTrigger>();

        Debug.Log("<color=cyan>Passed on IAP trigger</color>", trigger.gameObject);

        InGamePurchaser.manager.lastTrigger = trigger;

        triggerScript.SetPurchaser();
        triggerScript.ShowPurchaseWindow();
    }

    /// <summary>
    /// Applies a trap's effect while the player is alive, depending on the trap's tag. Horse and
    /// snake traps wait first and act only if the player is still on the trap tile, so stepping off
    /// in time avoids them.
    /// </summary>
    IEnumerator GetTrapped(Transform trap) {
        if (lifeCount > 0) {

            switch (trap.tag) {
                case "BearTrap":
                    // Unmounted, 4 damage empties any life count up to the cap and closes the
                    // trap. Mounted, 1 damage costs the horse, and the trap is left armed.
                    if (!hasHorse) {
                        TakeDamage(4);
                        trap.GetComponent<Trap>().Close();
                        trap.GetComponent<Trap>().DisableTrap();
                        Stats.manager.traps++;
                        Debug.Log("<color=red>Player killed by bear trap!</color>", trap);
                    } else {
                        TakeDamage();
                    }
                    break;

                case "HorseTrap":
                    Audio.manager.Play("horseSnort");
                    // A mounted player only hears the snort.
                    if (!hasHorse) {
                        yield return new WaitForSeconds(0.5f);
                        Transform horse = trap.parent;
                        horse.GetChild(0).GetComponent<Animator>().SetTrigger("kick");
                        if (trap.position == currentPlayerTile) {
                            TakeDamage();
                            Stats.manager.horseKicks++;
                            Audio.manager.Play("kick");
                            Debug.Log("<color=red>Kicked by a horse!</color>", trap);
                            // The push goes one tile away from the horse, using exception so it
                            // works even though canMove is false, and without turning. Example:
                            // horse at x 2, player at x 3, push to x 4, if that tile is free.
                            if (horse.position.x < currentPlayerTile.x) {
                                StartCoroutine(MoveTo(Vector3.right, true, false));
                            } else if (horse.position.x > currentPlayerTile.x) {
                                StartCoroutine(MoveTo(Vector3.left, true, false));
                            } else if (horse.position.z < currentPlayerTile.z) {
                                StartCoroutine(MoveTo(Vector3.forward, true, false));
                            } else if (horse.position.z > currentPlayerTile.z) {
                                StartCoroutine(MoveTo(Vector3.back, true, false));
                            }
                        }
                    } 
                    break;

                case "SnakeTrap":
                    Audio.manager.Play("snakeRattle");
                    // The snake bites after 0.6 s, whether or not the player is mounted.
                    yield return new WaitForSeconds(0.6f);
                    if (trap.position == currentPlayerTile && lifeCount > 0) {
                        Transform snake = trap.parent;
                        snake.GetChild(0).GetChild(0).GetComponent<Animator>().SetTrigger("attack");
                        TakeDamage();
                        Stats.manager.snakeBites++;
                        Audio.manager.Play("snakeAttack");
                        Debug.Log("<color=red>Bitten by a snake!</color>", trap);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Collects loot on the current tile. Names are compared with pool entries loot[0] and loot[1],
    /// "hat" reattaches the hat, and any other name counts as a gold piece worth 10.
    /// </summary>
    void CheckLoot() {
        List<Transform> lootList = level.lootInScene;
        // Backwards, so taking an item off the list does not skip the next one.
        for (int i = lootList.Count - 1; i >= 0; i--) {
            Transform loot = lootList[i];
            if (loot.position == currentPlayerTile) {
                level.lootInScene.Remove(loot);
                if (loot.name == ObjectPool.manager.loot[0].name) {
                    loot.gameObject.SetActive(false);
                    Stats.manager.ChangeBalance(9);
                    Debug.Log("<color=lime>" + "Got loot: $ 8" + "</color>");
                } else if (loot.name == ObjectPool.manager.loot[1].name) {
                    loot.gameObject.SetActive(false);
                    Stats.manager.ChangeBalance(3);
                    Debug.Log("<color=lime>" + "Got loot: $ 3" + "</color>");
                } else if (loot.name == "hat") {
                    GetHat();
                } else {
                    loot.gameObject.SetActive(false);
                    Stats.manager.ChangeBalance(10);
                    Debug.Log("<color=lime>" + "Got gold piece: $ 10" + "</color>");
                }
            }
        }
    }

    /// <summary>
    /// GetUp resets to idle and reattaches the hat, so it also unlocks the LOST_AND_FOUND
    /// achievement through GetHat.
    /// </summary>
    public void GetUp() {
        animator.SetTrigger(idleAnimation);
        GetHat();
    }

    /// <summary>
    /// Puts the hat back on the head at its saved local position, wherever it is. TakeDamage adds
    /// the hat to lootInScene, and CheckLoot removes it before calling here.
    /// </summary>
    public void GetHat() {
        hat.parent = head;
        hat.localPosition = hatPosition;
        hat.eulerAngles = head.eulerAngles;
        Debug.Log("<color=lime>" + "Got hat back" + "</color>");
        Achievements.Unlock("ACHIEVEMENT_ID_LOST_AND_FOUND");
    }

    /// <summary>
    /// Flies a bullet model from the gun's exit point along shootDirection, then hides it. The
    /// damage is done separately by Attack's sweep.
    /// </summary>
    IEnumerator MoveBullet(int bulletNumber = 0) {
        activeBullet = bullet[bulletNumber];
        activeBullet.gameObject.SetActive(true);
        initialBulletPosition = currentPlayerTile;
        if (shootDirection == 0) { //frente
            initialBulletPosition.x = currentPlayerTile.x + weaponExitLateral;
            initialBulletPosition.z = currentPlayerTile.z + weaponExitDistance;
            // Example, facing front with revolver offsets (0.15 lateral, 0.5 distance) and range
            // 4: it starts at tile + (0.15, 0, 0.5) and travels 4 - 1 = 3 units.
            finalBulletPosition = initialBulletPosition + (moveFront * (weaponRange-(weaponExitDistance+0.5f)));
            activeBullet.rotation = Quaternion.Euler(rotateFront);
        }
        if (shootDirection == 1) { //costas
            initialBulletPosition.x = currentPlayerTile.x - weaponExitLateral;
            initialBulletPosition.z = currentPlayerTile.z - weaponExitDistance;
            finalBulletPosition = initialBulletPosition + (moveBack * (weaponRange-0.5f));
            activeBullet.rotation = Quaternion.Euler(rotateBack);
        }
        if (shootDirection == 2) { //esquerda
            initialBulletPosition.x = currentPlayerTile.x - weaponExitDistance;
            initialBulletPosition.z = currentPlayerTile.z + weaponExitLateral;
            finalBulletPosition = initialBulletPosition + (moveLeft * (weaponRange-0.65f));
            activeBullet.rotation = Quaternion.Euler(rotateLeft);
        }
        if (shootDirection == 3) { //direita
            initialBulletPosition.x = currentPlayerTile.x + weaponExitDistance;
            initialBulletPosition.z = currentPlayerTile.z - weaponExitLateral;
            finalBulletPosition = initialBulletPosition + (moveRight * (weaponRange-0.65f));
            activeBullet.rotation = Quaternion.Euler(rotateRight);
        }
        activeBullet.position = initialBulletPosition;
        

        // MoveTowards reaches the end point exactly, so the loop ends. Attack may hide the bullet
        // early when it hits something.
        while(activeBullet.position != finalBulletPosition) {
            yield return null;
            activeBullet.position = Vector3.MoveTowards(activeBullet.position, finalBulletPosition, (bulletSpeed * Time.deltaTime));
        }

        activeBullet.gameObject.SetActive(false);
    }

    /// <summary>
    /// UI entry point for firing. With hasAttackButton set, it is the only one.
    /// </summary>
    public void AttackButton() {
        StartCoroutine(Attack());
    }

    /// <summary>
    /// Fires once if the cooldown allows, the game is not paused, and a weapon is set. The sweep
    /// checks tile 1 to weaponRange ahead, 0.05 s apart, and hits every target within 0.75 of that
    /// tile's centre in x and z, ignoring y. Starting at 1 keeps the player's own targetList entry
    /// out of the sweep.
    /// </summary>
    IEnumerator Attack() {
        if (canAttack && !Game.manager.isPaused && weaponType >= 0) {
            GameEvents.StartShooting();
            GameEvents.PlayerAttack();
            StartCoroutine(SetFireRateTimer());
            animator.SetTrigger("attack");
            Audio.manager.Play(attackSound);
            shots++;
            // Example: shootCount goes 0 to 6 over six revolver shots, the seventh plays the
            // reload and resets, and then every sixth shot after that reloads. A shotgun plays its
            // reload after every shot.
            if (shootCount == 6 && weaponType == 0) {
                Invoke("Reload", 0.6f);
                shootCount = 0;
            } else if (weaponType == 1) {
                Invoke("Reload", 0.4f);
            }
            shootCount = shootCount + 1;

            List<Transform> targetList = level.targetList;
            if (hasBullet) {
                if (dualWeapons) {
                    if (bulletNumber == 0) {
                        bulletNumber = 1;
                    } else {
                        bulletNumber = 0;
                    }
                }
                StartCoroutine(MoveBullet(bulletNumber));
            }
            // For chosenChar 2, the bang is shown from Hit instead, so it appears only when
            // something is struck.
            if (chosenChar != 2) {
                StartCoroutine(Bang());
            }
            // Example: revolver range 4 facing right from (2, 0, 5) checks x 3, 4, 5 and 6. A
            // target at (4, 0, 5) is hit 0.1 s after firing, and a non-penetrating shot then
            // stops.
            for (int bulletPosition = 1; bulletPosition <= weaponRange; bulletPosition++) {
                yield return new WaitForSeconds(0.05f);
                for (int i = 0; i < targetList.Count; i++) {
                    Transform target = targetList[i];
                    switch(shootDirection) {
                        case 0:
                            damageArea = new Vector3(currentPlayerTile.x, 0, currentPlayerTile.z+bulletPosition);
                            break;
                        case 1:
                            damageArea = new Vector3(currentPlayerTile.x, 0, currentPlayerTile.z-bulletPosition);
                            break;
                        case 2:
                            damageArea = new Vector3(currentPlayerTile.x-bulletPosition, 0, currentPlayerTile.z);
                            break;
                        case 3:
                            damageArea = new Vector3(currentPlayerTile.x+bulletPosition, 0, currentPlayerTile.z);
                            break;
                    }
                    Vector3 damageMaxArea = damageArea + new Vector3(0.75f, 0, 0.75f);
                    Vector3 damageMinArea = damageArea - new Vector3(0.75f, 0, 0.75f);
                    if (target.position.x <= damageMaxArea.x) {
                        if (target.position.x >= damageMinArea.x) {
                            if (target.position.z <= damageMaxArea.z) {
                                if (target.position.z >= damageMinArea.z) {
                                    if (hasBullet) {
                                        activeBullet.gameObject.SetActive(false);
                                    }
                                    Hit(target, transform, weaponPower, hitSound, ricochetSound, weaponRange);
                                    hits++;
                                }
                            }
                        }
                    }
                }
                // A penetrating shot keeps going and hits accumulates. Otherwise the first tile
                // with any hit ends the sweep.
                if (!penetratorBullet) {
                    if (hits > 0) {
                        hits = 0;
                        break;
                    }    
                }
            }
            
        }
    }

    /// <summary>
    /// Started synchronously from Attack, so canAttack is false before Attack's first yield.
    /// </summary>
    IEnumerator SetFireRateTimer() {
        canAttack = false;
        yield return new WaitForSeconds(fireRate);
        canAttack = true;
    }

    IEnumerator EnableMovement() {
        yield return new WaitForSeconds(stepRate);
        canMove = true;
    }

    /// <summary>
    /// Melee has no reload sound.
    /// </summary>
    void Reload() {
        if (weaponType == 0) {
            Audio.manager.Play("revolverReload");
        } else if (weaponType == 1) {
            Audio.manager.Play("shotgunReload");
        }
    }

    /// <summary>
    /// Applies one strike to target according to its tag. A null attacker, as Explode passes,
    /// counts as neither enemy nor ally; this object counts as ally; any other transform counts as
    /// an enemy. Kills by the player and by explosions both feed the combo. hitSFX plays after the
    /// switch for every tag.
    /// </summary>
    public void Hit(Transform target, Transform attacker, int damageAmount = 1, string hitSFX = null, string ricochetSFX = "ricochet", int range = 1) {
        bool isEnemy = false;
        bool isAlly = false;
        if (attacker != transform && attacker != null) {
            isEnemy = true;
        } 
        if (attacker == transform) {
            isAlly = true;
        }
        if (isEnemy) {
            Debug.Log("<i><color=brown>" + "Enemy attacked " + target.name + "</color></i>", target);
        } else {
            // This branch also runs for explosion hits, so for chosenChar 2 explosions show a bang
            // too.
            if (chosenChar == 2) {
                StartCoroutine(Bang());
            }
            Debug.Log("<i><color=darkblue>" + "Player attacked " + target.name + "</color></i>", target);
        }
        switch (target.tag) {
            // Only enemy attacks hurt the player here. Explode damages the player by its own tile
            // test.
            case "Player":
                if (isEnemy) {
                    TakeDamage(damageAmount);
                }
                break;

            case "Enemy":
                // Damage is applied only when the enemy's isInside matches the player's, even when
                // another enemy is the attacker. Shooting police adds karma.
                if (attacker != target) { 
                    Enemy enemy = target.GetComponent<Enemy>();
                    if (enemy.isInside == isInside) {
                        enemy.TakeDamage(damageAmount);
                       if (enemy.police) {
                            if (isAlly) {
                                level.ChangeKarma(1);
                            }
                        } 
                    }
                    // Enemy-on-enemy hits mark wasTrapped. Player and explosion hits go on to kill
                    // accounting.
                    if (isEnemy) {
                        enemy.wasTrapped = true;
                    } else {
                        
                        if (enemy.lifeCount <= 0) {
                            if (enemy.innocent) {
                                Stats.manager.killedInnocents += 1;
                            }
                            if (Game.manager.isOnSecondChance) {
                                if (!enemy.police && !enemy.innocent) {
                                    Stats.manager.killedBanditsOnSecondChance++;
                                    if (Stats.manager.killedBanditsOnSecondChance == 3) {
                                        Achievements.Unlock("ACHIEVEMENT_ID_UNDEAD_AVENGER" , "Undead avenger");
                                    }
                                }
                            }
                            // Only non-innocent kills raise combo, comboGoal and the bandit
                            // counters.
                            if (!enemy.innocent) {
                                combo++;
                                comboGoal++;
                                Stats.manager.killedBandits = Stats.manager.killedBandits + 1;
                                Events.Increment(Events.killedBandits);
                                if (weaponType == 0) {
                                    Events.Increment(Events.killedBanditsRevolver);
                                }
                                if (weaponType == 1) {
                                    Events.Increment(Events.killedBanditsShotgun);
                                }
                                if (weaponType == 2) {
                                    Events.Increment(Events.killedBanditsMeelee);
                                }
                            }
                            // Every fifth bandit kill pays comboPrize: 10, then 15, then 20. The
                            // super sound plays when combo equals superCombo, which is at 10, then
                            // 20, and so on, unless damage has reset combo while superCombo stayed
                            // raised.
                            if (comboGoal == 5) {
                                Stats.manager.ChangeBalance(comboPrize);
                                MainUI.manager.giftRewardText.text = "+ $" + comboPrize;
                                MainUI.manager.giftReward.GetComponent<Animation>().Play();
                                comboPrize = comboPrize+5;
                                if (combo == superCombo) {
                                    Audio.manager.Play("comboSuper");
                                    superCombo = superCombo+10;
                                } else {
                                    Audio.manager.Play("combo");
                                }
                                comboGoal = 0;
                            } else {
                                // Between payouts, the meter shows "Nx" from 2 kills up and is
                                // blank at 1. Innocent kills also reach this branch and pop the
                                // meter.
                                if (combo > 1) {
                                    comboMeterText.text = combo + "x";
                                } else {
                                    comboMeterText.text = string.Empty;
                                }
                                comboMeterAnim.Play("comboPop");
                            }

                            // Combo achievements unlock only at these exact values.
                            if (combo == 5) {
                                Achievements.Unlock("ACHIEVEMENT_ID_COMBO_5", "5x Combo");
                            } else if (combo == 15) {
                                Achievements.Unlock("ACHIEVEMENT_ID_COMBO_15", "15x Combo");
                            } else if (combo == 25) {
                                Achievements.Unlock("ACHIEVEMENT_ID_COMBO_25", "25x Combo");
                            } else if (combo == 50) {
                                Achievements.Unlock("ACHIEVEMENT_ID_COMBO_50", "50x Combo");
                            }
                        }
                    }
                }
                break;

            case "Cactus":
                // Random.Range with int bounds 1 and 4 shows broken child 1, 2 or 3. The cactus
                // leaves targetList but keeps its tile blocked.
                cactusCrash.position = target.position;
                cactusCrash.GetChild(0).GetComponent<ParticleSystem>().Play();
                target.GetChild(0).gameObject.SetActive(false);
                target.GetChild(UnityEngine.Random.Range(1, 4)).gameObject.SetActive(true);
                level.targetList.Remove(target);
                Audio.manager.Play("cactus");
                if (attacker == transform) {
                    Stats.manager.destroyedCactus++;
                }
                Events.Increment(Events.destroyedCactus);

                break;

            case "HardProp":
                // Hard props stay in targetList, so they always stop non-penetrating shots. The
                // well adds a bucket sound, its animation, and for bullet weapons the ricochet03
                // sound with sparks.
                if (target.name == "well") {
                    Audio.manager.Play("bucket");
                    if (hasBullet) {
                        ricochetSFX = "ricochet03";
                        sparks.position = target.position;
                        sparks.GetChild(0).GetComponent<ParticleSystem>().Play();
                    }
                    target.GetComponent<Animator>().SetTrigger("hit");
                } else if (target.name == "safe" || target.name == "giftSafe") {
                    sparks.position = target.position;
                    sparks.GetChild(0).GetComponent<ParticleSystem>().Play();
                }
                Audio.manager.Play(ricochetSFX);
                // An enemy's shot into a prop counts as a miss. The player's fifth or later such
                // hit unlocks the ricochet achievement.
                if (isEnemy) {
                    attacker.GetComponent<Enemy>().missedShots += 1;
                }
                if (isAlly) {
                    Stats.manager.hardHits += 1;
                    if (Stats.manager.hardHits >= 5) {
                        Achievements.Unlock("ACHIEVEMENT_ID_RICOCHETS");
                    }
                }

                break;

            case "Rock":
                rocks.position = target.position;
                rocks.GetChild(0).GetComponent<ParticleSystem>().Play();
                Audio.manager.Play(ricochetSFX);
                if (isEnemy) {
                    attacker.GetComponent<Enemy>().missedShots += 1;
                }
                if (isAlly) {
                    Stats.manager.hardHits += 1;
                    if (Stats.manager.hardHits >= 5) {
                        Achievements.Unlock("ACHIEVEMENT_ID_RICOCHETS");
                    }
                }
                break;

            case "Horse":
                if (isEnemy) {
                    attacker.GetComponent<Enemy>().missedShots += 1;
                }
                Audio.manager.Play("horse");
                // Any hit on a horse drops blood, and the player's hits add karma.
                level.DropBlood(target.position, 0);
                if (isAlly) {
                    level.ChangeKarma(1);
                }
                break;

            case "Bomb":
                // The bomb leaves targetList before Explode scans it, so it cannot hit itself. A
                // second bomb in range is still listed and blows up 0.3 s later, chaining.
                level.targetList.Remove(target);
                StartCoroutine(Explode(target));
                explosion.position = target.position;
                explosion.GetChild(0).GetComponent<ParticleSystem>().Play();
                explosion.GetChild(1).GetComponent<ParticleSystem>().Play();
                Audio.manager.Play("bomb");
                if (isAlly) {
                    Stats.manager.explodedBarrels++;
                    if (Stats.manager.explodedBarrels >= 3) {
                        Achievements.Unlock("ACHIEVEMENT_ID_BOOM");
                    }
                    Events.Increment(Events.explodedBarrels);
                }

                break;

            case "Animal":
                // Animal damage uses damageAmount. Only the player's hits on big animals add
                // karma.
                Animal animal = target.GetComponent<Animal>();
                animal.TakeDamage(damageAmount);
                if (isAlly && animal.bigAnimal) {
                    level.ChangeKarma(1);
                }
                break;

            case "Toilet":
                target.GetComponent<Toilet>().Break();
                break;

            case "Gravestone":
                rocks.position = target.position;
                rocks.GetChild(0).GetComponent<ParticleSystem>().Play();
                target.GetChild(0).gameObject.SetActive(false);
                target.GetChild(1).gameObject.SetActive(true);
                level.targetList.Remove(target);
                // Breakable props free their tile so it can be walked on, and ask Level to drop
                // loot there.
                level.MakeTileFree(target.position);
                Audio.manager.Play("rocks");
                level.DropLoot(target.position, 0, 10);
                break;

            case "Pumpkin":
                target.GetChild(0).gameObject.SetActive(false);
                target.GetChild(1).gameObject.SetActive(true);
                level.targetList.Remove(target);
                level.MakeTileFree(target.position);
                Audio.manager.Play("box");
                level.DropLoot(target.position, 0, 2);
                break;

            case "Box":
                boxCrash.position = target.position;
                boxCrash.GetComponent<ParticleSystem>().Play();
                target.GetChild(0).gameObject.SetActive(false);
                target.GetChild(1).gameObject.SetActive(true);
                level.targetList.Remove(target);
                level.MakeTileFree(target.position);
                Audio.manager.Play("box");
                level.DropLoot(target.position, 0, 2);
                Stats.manager.destroyedBoxes++;
                Events.Increment(Events.destroyedBoxes);
                break;

            case "Piano":
                target.GetComponent<Piano>().Fall();
                if (isAlly) {
                    level.ChangeKarma(1);
                }
                // Piano and musician hits count an innocent kill whoever the attacker is. Karma is
                // added only for the player.
                Stats.manager.killedInnocents = Stats.manager.killedInnocents + 1;
                break;

            case "Musician":
                target.GetComponent<Musician>().Fall();
                if (isAlly) {
                    level.ChangeKarma(1);
                }
                Stats.manager.killedInnocents = Stats.manager.killedInnocents + 1;
                break;

            case "Civilian":
                bool addKarma = false;
                // A Civilian takes damage only on the player's side of an interior and gives karma
                // unless it is immortal or wanted. A DemoChar always takes damage, counts an
                // innocent kill and gives karma. In both cases, karma is added only when the
                // player attacks.
                if (target.GetComponent<Civilian>() != null) {
                    Civilian civilian = target.GetComponent<Civilian>();
                    if (civilian.isInside == isInside) {
                        addKarma = true;
                        civilian.TakeDamage(damageAmount);
                        if (isAlly) {
                            if (civilian.lifeCount <= 0) {
                                Stats.manager.killedInnocents = Stats.manager.killedInnocents + 1;
                            }
                        }
                        if (civilian.immortal || civilian.wanted) {
                            addKarma = false;
                        }
                    }
                }

                else if (target.GetComponent<DemoChar>() != null) {
                    addKarma = true;
                    target.GetComponent<DemoChar>().TakeDamage(damageAmount);
                    Stats.manager.killedInnocents = Stats.manager.killedInnocents + 1;
                }
                    
                if (isAlly) {
                    if (addKarma) {
                        level.ChangeKarma(1);
                    }
                }
                break;

            case "Target":
                // Tutorial targets lower enemyCount, which MoveTo needs at 0 or below to advance.
                Level.manager.enemyCount--;
                Audio.manager.Play("woodHit");
                target.GetComponent<TutorialTarget>().Fall();
                break;

            case "GoldNugget":
                Audio.manager.Play(ricochetSFX);
                int damage = 0;
                // Nugget damage ignores damageAmount: 2 for melee model 3, otherwise 1. These are
                // the player's weapon fields, whoever the attacker is.
                if (weaponType == 2 && weaponModel == 3) { //piercing knife
                    damage = 2;
                } else {
                    damage = 1;
                }
                target.GetComponent<GoldNugget>().TakeDamage(damage);
                sparks.position = target.position;
                sparks.GetChild(0).GetComponent<ParticleSystem>().Play();
                break;
        }

        if (target.tag != null) {
            Audio.manager.Play(hitSFX);
        }
    }

    /// <summary>
    /// Shakes the camera and swaps the barrel's visuals, waits 0.3 s, frees the bomb's tile, then
    /// strikes everything strictly within 1.5 units in x and z, which is the 3×3 tiles around it.
    /// Example: a bomb at (5, 0, 5) reaches x and z 4 to 6.
    /// </summary>
    public IEnumerator Explode(Transform bomb) {
        Vector3 bombPosition = bomb.position;
        level.mainCamera.GetComponent<Animation>().Play();
        bomb.GetChild(0).gameObject.SetActive(false);
        bomb.GetChild(2).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        bomb.GetChild(1).gameObject.SetActive(true);
        // Targets are gathered first and hit afterwards, because Hit removes some of them, such as
        // cacti, boxes and bombs, from targetList.
        bombHitTarget.Clear();

        List<Transform> targetList = level.targetList;
        level.MakeTileFree(bombPosition);

        for (int i = 0; i < targetList.Count; i++) {
            Transform target = targetList[i];
            explosionAreaMax = bombPosition + new Vector3(1.5f,0,1.5f);
            explosionAreaMin = bombPosition - new Vector3(1.5f,0,1.5f);
            if (target.position.x < explosionAreaMax.x) {
                if (target.position.x > explosionAreaMin.x) {
                    if (target.position.z < explosionAreaMax.z) {
                        if (target.position.z > explosionAreaMin.z) {
                            bombHitTarget.Add(target);
                        }
                    }
                }
            }
        }
        for (int j = 0; j < bombHitTarget.Count; j++) {     
            // A null attacker makes these hits count for combo and kill stats but not for karma or
            // ally counters.
            Hit(bombHitTarget[j], null, 2);
        }
        // The player's own targetList entry does nothing on a null-attacker hit, so this tile test
        // is what deals 2 damage to the player.
        if (currentPlayerTile.x < explosionAreaMax.x && currentPlayerTile.x > explosionAreaMin.x) {
            if (currentPlayerTile.z < explosionAreaMax.z && currentPlayerTile.z > explosionAreaMin.z) {
                TakeDamage(2);
            }
        }
    }

    void PrepareHaptic() {

    }

    /// <summary>
    /// Runs 0.5 s after mounted damage through Invoke. The horse is dropped lying on its side at y
    /// 0.1 and is kept, not destroyed. Inside, it is parented to the current interior.
    /// </summary>
    void LoseHorse() {
        horse.transform.parent = null;
        horse.transform.position = new Vector3(horse.transform.position.x, 0.1f, horse.transform.position.z);
        horse.transform.eulerAngles = new Vector3(0, horse.transform.eulerAngles.y, 90);
        mesh.localPosition = Vector3.zero;
        Transform parent = null;
        if (isInside) {
            horse.transform.parent = Level.manager.currentInterior;  
            parent = Level.manager.currentInterior;
        }
        level.DropBlood(horse.transform.position, 0, parent);
        hasHorse = false;
    }

    /// <summary>
    /// Removes damageAmount lives unless the player is dead or godMode is set, and resets the
    /// combo. Mounted, the horse is lost after 0.5 s and the hat stays on. Unmounted, the hat drops
    /// onto the tile as loot, but only if it is still on the head.
    /// </summary>
    public void TakeDamage(int damageAmount = 1) {
        if (lifeCount > 0 && !Game.manager.godMode) {
            bloodParent = null;
            if (hasHorse) {
                Audio.manager.Play("horse");
                Invoke("LoseHorse", 0.5f);
            } else {
                if (hat.parent == head) {
                    level.lootInScene.Add(hat);
                    if (isInside) {
                        hat.parent = Level.manager.currentInterior;
                    } else {
                        hat.parent = null;
                    }
                    hat.position = currentPlayerTile;
                }
            }
            if (isInside) {
                bloodParent = Level.manager.currentInterior;
            }
            level.DropBlood(currentPlayerTile, 0, bloodParent);
            // Plays lifeLoss on the top icons. Example: 3 lives and 2 damage play icons 2 and 1; a
            // 4-damage bear trap with 3 lives plays just three.
            for (int i = 0; i < damageAmount && i < lifeCount; i++) {
                lifeIcon[lifeCount-1-i].GetComponent<Animation>().Play("lifeLoss");
            }
            if (lifeCount > 0) {
                lifeCount -= damageAmount;
            }
            // At zero or below, Die starts and the game moves on to the second-chance prompt.
            if (lifeCount <= 0) {
                if (chosenChar == 1) {//mexican
                    Audio.manager.Play("mexicanFall");
                }
                StartCoroutine(Die());
            }
            combo = 0;
            comboGoal = 0;
            comboPrize = 10;
            Debug.Log("<color=red>Player took: " + damageAmount + " of damage</color>");
            StartCoroutine(FixLifePosition());
        }
    }

    /// <summary>
    /// After 0.35 s, lays out the icons for the lifeCount at that moment: three in a row at -45, 0
    /// and 45 with the fourth below, two at ±22.5, or one centred. At zero or below, nothing moves.
    /// </summary>
    IEnumerator FixLifePosition() {
        yield return new WaitForSeconds(0.35f);
        if (lifeCount == 4) {
            lifeIcon[0].transform.localPosition = new Vector3(-45, 0, 0);
            lifeIcon[1].transform.localPosition = new Vector3(0, 0, 0);
            lifeIcon[2].transform.localPosition = new Vector3(45, 0, 0);
            lifeIcon[3].transform.localPosition = new Vector3(0, -45, 0);
        } else if (lifeCount == 3) {
            lifeIcon[0].transform.localPosition = new Vector3(-45, 0, 0);
            lifeIcon[1].transform.localPosition = new Vector3(0, 0, 0);
            lifeIcon[2].transform.localPosition = new Vector3(45, 0, 0);
        } else if (lifeCount == 2) {
            lifeIcon[0].transform.localPosition = new Vector3(-22.5f, 0, 0);
            lifeIcon[1].transform.localPosition = new Vector3(22.5f, 0, 0);
        } else if (lifeCount == 1) {
            lifeIcon[0].transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Blocks input, shrinks the first initialLifeCount icons to zero so SetLife can grow them
    /// back, drops the larger blood, and after 1 s shows the second-chance prompt.
    /// </summary>
    IEnumerator Die() {
        MainUI.manager.attackButton.SetActive(false);

        for (int i = 0; i < initialLifeCount; i++) {
            lifeIcon[i].transform.localScale = Vector2.zero;
        }

        Debug.Log("<color=red>Player died!</color>", gameObject);
        // Disabling the component stops Update, but coroutines keep running, so the wait below
        // still finishes.
        enabled = false;
        canMove = false;
        canAttack = false;
        animator.SetTrigger(fallAnimation);

        level.DropBlood(currentPlayerTile, 1, bloodParent);
        
        yield return new WaitForSeconds(1f);
        Game.manager.ShowSecondChance();
    }

    /// <summary>
    /// Shows the next bang sprite child in a cycle for 0.35 s, hiding the one shown before. Example
    /// with three children: 1, 2, 0, 1, and so on, starting from nextBang 0.
    /// </summary>
    IEnumerator Bang() {
        if (shownBang != null) {
            shownBang.SetActive(false);
        }
        if (nextBang < bang.childCount-1) {
            nextBang += 1;
        } else {
            nextBang = 0;
        }
        shownBang = bang.GetChild(nextBang).gameObject;
        shownBang.SetActive(true);
        yield return new WaitForSeconds(0.35f);
        shownBang.SetActive(false);
    }
}
