/*
 * Runs one grid-based enemy. In Start it rolls lives and builds a body, weapon and optional horse,
 * then adds itself to the level's enemy count. After that it runs FakeUpdate every
 * movementInterval seconds. Each tick the enemy either fires along the way it faces (onlyAttack)
 * or uses targetAlignment, smartDirection and checkAndConfirmDirection to pick one of four
 * direction codes, which NextMove turns into a rotation, a hitscan Attack, or a one-tile MoveTo.
 * TakeDamage, Die and Exit keep level.enemyCount and level.targetList in step with this enemy, and
 * the level's gates open once the count reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    private Level level;
    /// <summary>
    /// Child 0 of the enemy. Rotate turns it to face the chosen direction, a horse lifts it by
    /// 0.25, and the spawned body model sits inside it.
    /// </summary>
    private Transform mesh;
    /// <summary>
    /// Child 1 of the enemy. It holds the muzzle-flash sprites that Bang cycles through, and
    /// SetWeapons swaps their sprite to match the weapon.
    /// </summary>
    private Transform bang;
    private GameObject alertSign;
    private Transform hat;
    /// <summary>
    /// Read by TakeDamage: a rider loses its horse on a hit, while an enemy without a horse loses
    /// its hat.
    /// </summary>
    private bool hasHat = true;
    private string attackSound;
    private string hitSound;
    private string ricochetSound;

    public bool police;
    public bool onlyAttack;
    [Header("Atributos de vida")]
    public bool dueller;
    public bool wanted;
    public bool innocent;
    /// <summary>
    /// Start overrides this for enemies that are not duellers (1, or 2 from checkpoint 2). A horse
    /// raises it to at most 2. At 0 or below the enemy counts as dead, and most coroutines then
    /// stop acting.
    /// </summary>
    public int lifeCount = 1;
    public bool shouldMove = true;
    public bool shouldRotate = true;
    /// <summary>
    /// Cleared while an Attack runs and during DelayMovement. Rotate and MoveTo do nothing while it
    /// is false.
    /// </summary>
    private bool canMove = true;

    [Header("Atributos de loot")]
    public int lootType;

    [Header("Atributos de movimentação")]
    public bool onToilet;
    public bool isInside;
    /// <summary>
    /// The logical grid tile that all targeting, movement and hit checks use. MoveTo updates it as
    /// soon as a step is accepted, before the body has finished sliding there.
    /// </summary>
    public Vector3 currentEnemyTile;
    /// <summary>
    /// The tile held before the latest MoveTo attempt. If it still equals currentEnemyTile after
    /// the attempt, the step was blocked and counts as a missed move.
    /// </summary>
    public Vector3 lastEnemyTile;
    private Vector3 nextMoveDirection;
    private Vector3 nextRotation;
    /// <summary>
    /// smartDirection seeks the player when a roll of 0 to 9 is at or below this value, so 3 gives
    /// a 4 in 10 chance. ShowAlertSign raises it to 10, which makes seeking certain and stops
    /// MoveTo from counting missed moves.
    /// </summary>
    private int sharpMoveOdds = 3;
    /// <summary>
    /// movementSpeed is in units per second. Rotate multiplies rotationSpeed by 500, so a value of
    /// 10 turns at 5000 degrees per second.
    /// </summary>
    private int movementSpeed = 5;
    private int rotationSpeed = 10;
    public float recoveryInterval = 0.5f;
    /// <summary>
    /// Period of FakeUpdate. MoveTo waits a quarter of it (0.25 s at the default) before stepping.
    /// </summary>
    private float movementInterval = 1;
    /// <summary>
    /// Target Euler angles of the last Rotate call. It also sets the initial rotation of the pooled
    /// bullet.
    /// </summary>
    private Vector3 rotation = new Vector3(0f, 180, 0f);
    /// <summary>
    /// Direction codes used throughout: 1 = moveRight (-x), 2 = moveLeft (+x), 3 = moveFront (-z),
    /// 4 = moveBack (+z). shootDirection uses the same codes.
    /// </summary>
    private Vector3 moveLeft = new Vector3(1, 0, 0);
    private Vector3 moveRight = new Vector3(-1, 0, 0);
    private Vector3 moveFront = new Vector3(0, 0, -1);
    private Vector3 moveBack = new Vector3(0, 0, 1);
    /// <summary>
    /// The rotate vectors follow the same codes. FakeUpdate compares mesh.eulerAngles against them,
    /// and Unity reports those angles in the 0 to 360 range, so 270 is used rather than -90.
    /// </summary>
    private Vector3 rotateLeft = new Vector3(0, 90, 0);
    private Vector3 rotateRight = new Vector3(0, 270, 0);
    private Vector3 rotateFront = new Vector3(0, 180, 0);
    private Vector3 rotateBack = new Vector3(0, 0, 0);
    
    /// <summary>
    /// Cleared by TakeDamage and restored by EnableAttack after the recovery delay. Attack does
    /// nothing while it is false.
    /// </summary>
    private bool canAttack = true;
    [Header("Atributos de arma")]
    private bool dualWeapons;
    public int weaponRange = 4;
    public float fireRate = 0.5f;
    public int weaponPower = 1;
    /// <summary>
    /// Line of fire, as a direction code. Rotate and FakeUpdate set it, and Attack and MoveBullet
    /// read it.
    /// </summary>
    private int shootDirection;
    private bool hasFireArm;
    private bool hasBullet = true;
    /// <summary>
    /// One pooled tracer per firearm enemy, parented to it. MoveBullet reuses it for every shot.
    /// </summary>
    private Transform bullet;
    

    [Header("Animations")]
    public RuntimeAnimatorController toiletAnimatorController;
    private Animator animator;

    //Animation Strings
    public string idleAnimation = "idle";
    public string holdAnimation = "hold";
    public string walkkAnimation = "walk";
    public string attackAnimation = "attack";
    public string horseAttackAnimation = "horseAttack";
    public string fallAnimation = "fall";

    private Character character;
    public GameObject spawner;
    private Transform newMesh;
    private Transform head;
    private Vector3 hatPosition;
    private int chosenEnemy;
    private GameObject leftWeapon;
    private GameObject rightWeapon;
    private float weaponExitLateral = 0.15f;
    private float weaponExitDistance = 0.5f;
    private GameObject chosenWeaponModel;
    /// <summary>
    /// Static, so the count is shared by every enemy. SetEnemyModel adds one each time karma turns
    /// an enemy into police.
    /// </summary>
    public static int policeCount;
    /// <summary>
    /// Cleared for 2 seconds after two missed moves or shots. During that time smartDirection
    /// always picks a random direction.
    /// </summary>
    private bool sharpMoves = true;
    /// <summary>
    /// One-shot latch, so ShowAlertSign plays its alert and raises the odds only the first time.
    /// </summary>
    private bool alertRing = true;
    /// <summary>
    /// Sideways offset of 0.3 added to the tracer's end point.
    /// </summary>
    private Vector3 bulletVariation = new Vector3(0.3f,0,0.3f);
    private float bulletSpeed = 20f;

    [Header("Horses")]
    public GameObject horse;
    private bool hasHorse;
    public int weaponType;
    /// <summary>
    /// Value 1 gives dual guns and value 4 gives a horse. Any other value leaves the upgrade switch
    /// with no effect.
    /// </summary>
    public int weaponUpgrade;
    /// <summary>
    /// Index of the horse mesh currently held in horse. SetWeapons reuses that object when the new
    /// roll picks the same index.
    /// </summary>
    public int currentHorse;
    private int horseNumber;
    private int weaponModel;
    public int timesOnSameTile = 0;
    /// <summary>
    /// Recomputed by NextMove and checkAndConfirmDirection on each tick. OnDrawGizmos draws a red
    /// sphere while it is set.
    /// </summary>
    public bool readyToShoot;
    private Vector3 positionToMove;
    private float differenceX;
    private float differenceZ;
    /// <summary>
    /// MoveTo adds one when a step is blocked. smartDirection uses a nonzero value to take the
    /// shorter axis once, and a value of 2 triggers NextMove's fallback.
    /// </summary>
    private int missedMoves = 0;
    private int sharpChance = 0;
    private Vector3 nextStep;
    public int missedShots = 0;
    public bool wasTrapped;
    private int bulletNumber;
    private Transform activeBullet;
    private Vector3 finalBulletPosition;
    /// <summary>
    /// The tile Attack is testing at the current step of its sweep. Only its x and z are compared.
    /// </summary>
    private Vector3 damageArea;
    /// <summary>
    /// Targets hit on the tile being tested. Attack resets it to 0 when it stops the sweep.
    /// </summary>
    private int hits;

    /// <summary>
    /// Index of the last bang child shown. Bang advances it and wraps it back to 0.
    /// </summary>
    private int nextBang;
    private GameObject shownBang;

    void Start()
    {
        // The parent spawner. OnDisable deactivates it once this enemy is dead, and Exit moves it
        // for indoor enemies.
        spawner = transform.parent.gameObject;
        character = Character.controller;
        level = Level.manager;

        // On a duel level every enemy is a dueller. Duellers keep their inspector lifeCount, and
        // SetWeapons gives them a golden revolver.
        if (level.duel == true)
        {
            dueller = true;
        }

        // Innocents keep the tiles set in the inspector instead of taking their spawn position.
        if (innocent == false)
        {
            currentEnemyTile = transform.position;
            lastEnemyTile = currentEnemyTile;
        }

        if (!dueller)
        {
            if (Level.manager.checkpointLevel < 2)
            {
                lifeCount = 1;
            }
            else
            {
                // Random.Range with integer arguments excludes the upper bound, so this rolls 0, 1
                // or 2. That gives a 1 in 3 chance of two lives.
                int hpRoll = Random.Range(0,3);
                if (hpRoll == 0)
                {
                    lifeCount = 2;
                }
                else
                {
                    lifeCount = 1;
                }
            }
        }

        // Must run before the count below and before bang is used. It assigns bang, and when karma
        // is above 4 it can set police, which keeps that enemy out of enemyCount.
        SetEnemyModel();
        if (!police && !innocent)
        {
            level.enemyCount += 1;
        }
        

        bang.rotation = Quaternion.Euler(Vector3.zero);
        // SetWeapons has already run inside SetEnemyModel and set hasBullet false for melee. Only
        // firearm enemies and toilet enemies, which skip SetWeapons, get a pooled tracer.
        if (hasBullet)
        {
            bullet = ObjectPool.manager.instantiate(ObjectPool.manager.bullet,transform.position,rotation);
            bullet.parent = transform;
        }

        if (onlyAttack)
        {
            // Replaces the weapon's fire rate that SetWeapons just set, giving stationary shooters
            // a random 0.75 to 1.25 s delay.
            fireRate = Random.Range(0.75f, 1.25f);
        }

        if (level.tutorialLevel != 3)
        {
            // On tutorial level 3 the repeating timer is never started, so the enemy does not act
            // on its own.
            InvokeRepeating("FakeUpdate", movementInterval, movementInterval);
        }
    }

    /// <summary>
    /// Picks a police, dueller or bandit body, and police takes precedence. It then caches the
    /// child objects the rest of the class relies on: mesh, bang, alert sign, head and hat. Last,
    /// it either arms the enemy or puts it on the toilet.
    /// </summary>
    void SetEnemyModel()
    {
        // Karma above 4 turns any outdoor enemy into police, including duellers and innocents.
        if (level.karma > 4 && !isInside)
        {
            policeCount += 1;
            police = true;
        }

        Transform chosenMesh;
        if (police)
        {
            chosenEnemy = Random.Range(0, ObjectPool.manager.policeMesh.Length);
            chosenMesh = ObjectPool.manager.policeMesh[chosenEnemy];
        }
        else if (dueller)
        {
            chosenEnemy = Random.Range(0, ObjectPool.manager.duellerMesh.Length);
            chosenMesh = ObjectPool.manager.duellerMesh[chosenEnemy];
        }
        else
        {
            chosenEnemy = Random.Range(0, ObjectPool.manager.banditMesh.Length);
            chosenMesh = ObjectPool.manager.banditMesh[chosenEnemy];
        }

        // Assumes a fixed child order: 0 holds the body, 1 the bang sprites, and 2 the alert sign,
        // whose child 1 carries the emoji sprite.
        mesh = transform.GetChild(0);
        bang = transform.GetChild(1);
        alertSign = transform.GetChild(2).gameObject;
        alertSign.transform.eulerAngles = Vector3.zero;

        if (alertSign.transform.GetChild(1).GetComponent<SpriteRenderer>() != null)
        {
            if (onToilet)
            {
                alertSign.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = ObjectPool.manager.toiletEmojis[Random.Range(0, ObjectPool.manager.toiletEmojis.Length)];
            }
            else
            {
                alertSign.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = ObjectPool.manager.madEmojis[Random.Range(0, ObjectPool.manager.madEmojis.Length)];

            }
        }
        
        // A body already present under mesh is reused. The random model and the 0.9 to 1 height
        // scale apply only when mesh starts empty.
        if(mesh.childCount == 0)
        {
            newMesh = Instantiate(chosenMesh);
            newMesh.parent = mesh;
            newMesh.localPosition = new Vector3(0, 0, 0);
            mesh.localScale = new Vector3(1, Random.Range(0.9f, 1), 1);
        }
        else
        {
            newMesh = mesh.GetChild(0);
        }

        // Assumes the body rig has its head at child 0 of child 0, with the hat as the head's
        // first child.
        head = newMesh.GetChild(0).GetChild(0);
        hat = head.GetChild(0);
        hatPosition = hat.localPosition;
        animator = newMesh.GetComponent<Animator>();
        // Toilet enemies get no weapon yet and cannot turn or walk. ShowAlertSign fires at once
        // and schedules React, which arms them 2 seconds later.
        if (onToilet == false)
        {
            SetWeapons();
        }
        else
        {
            animator.runtimeAnimatorController = toiletAnimatorController;
            shouldRotate = false;
            shouldMove = false;
            ShowAlertSign();
        }
    }

    /// <summary>
    /// Rolls the weapon type, model and upgrade, then sets the sounds and stats from Parameters. It
    /// attaches weapon models to the rig's hands, applies or undoes the horse and dual-gun state,
    /// and schedules the animator controller. React calls it a second time, so the undo steps at
    /// the end matter.
    /// </summary>
    void SetWeapons()
    {
        
        //Setting Weapons
        //WeaponType 0: Revolver
        //WeaponType 1: Shotgun
        //WeaponType 2: Butcher
        if (isInside)
        {
            // Indoors, half the rolls force melee and the other half pick any of the three types
            // uniformly. Melee therefore comes up 1/2 + 1/2 × 1/3 = 2/3 of the time.
            int meelee2 = Random.Range(0, 2);
            if (meelee2 == 0)
            {
                weaponType = 2;
            }
            else
            {
                weaponType = Random.Range(0, 3);
            }
        }
        else
        {
            // Outdoors, melee comes up 1 in 3. From checkpoint 3 a 1 in 5 shotgun roll overrides
            // it, giving shotgun 1/5, melee 4/15 and revolver 8/15.
            weaponType = 0;

            int meelee = Random.Range(0, 3);
            if (meelee == 0)
            {
                weaponType = 2;
            }
            if (level.checkpointLevel > 2)
            {
                int shotgun = Random.Range(0, 5);
                if (shotgun == 0)
                {
                    weaponType = 1;
                }
            }
        }

        // Police never carry melee weapons.
        if (police && weaponType == 2)
        {
            weaponType = 0;
        }

        // onlyAttack replaces the roll above: revolver 2 in 3, shotgun 1 in 3.
        if (onlyAttack)
        {
            weaponType = 0;
            int onlyAttackWeapon = Random.Range(0, 3);
            if (onlyAttackWeapon == 0)
            {
                weaponType = 1;
            }
        }

        if (wanted)
        {
            //Only guns are allowed for wanted enemies
            weaponType = 0;
        }

        //The weapon now has a specific weapon model
        //Weapon model 0: Normal
        //Weapon model 1: Upgraded
        //Weapon model 2: Golden
        //Weapon model 3: Strong meelee
        //Weapon model 4: Light meelee
        weaponModel = Random.Range(0, 2);
        // Toilet enemies always get the basic shotgun. React calls this method while onToilet is
        // still true, so they reach this branch when they get up, and the grandparent's first
        // child is hidden at that point.
        if (onToilet)
        {
            weaponType = 1;
            weaponModel = 0;

            if (transform.parent.parent.childCount > 0)
            {
                transform.parent.parent.GetChild(0).gameObject.SetActive(false);
            }
        }
        // Theme 3 gives melee model 0, theme 2 gives model 3, and any other theme picks 1, 2 or 4
        // at random.
        if (weaponType == 2)
        {
            if (level.newModuleTheme == 3)
            {
                weaponModel = 0;
            }
            else if (level.newModuleTheme == 2)
            {
                weaponModel = 3;
            }
            else
            {
                int[] meeleeModel = { 1, 2, 4 };
                weaponModel = meeleeModel[Random.Range(0, meeleeModel.Length)];
            }
        }
        // Placed after every other rule, so duellers always end up with model 2 of the revolver.
        if (dueller)
        {
            weaponType = 0;
            weaponModel = 2;
        }

        if (weaponType == 0)
        {
            // Roll 0 to 9, from checkpoint 2 only. Rolls 0 to 2 give dual guns (3 in 10). Rolls at
            // or above golden give a horse: 2 in 10 by default, 3 in 10 on theme 3, 4 in 10 on
            // theme 5 or for police. The horse is never given on theme 2, indoors, or to innocents
            // or wanted enemies.
            int bonus = Random.Range(0, 10);
            int golden = 8;
            if (level.newModuleTheme == 3)
            {
                golden = 7;
            }
            else if (level.newModuleTheme == 5)
            {
                golden = 6;
            }
            if (police)
            {
                golden = 6; //Police have more chances to get a horse
            }
            
            if (level.checkpointLevel >= 2)
            {
                if (bonus <= 2)
                {
                    weaponUpgrade = 1;
                }
                else if (bonus >= golden && level.newModuleTheme != 2 && !isInside && !innocent && !wanted)
                {
                    weaponUpgrade = 4; //The enemy gets a horse
                }
            }
        }

        string weapon = null;
        switch (weaponType)
        {
            case 0: //Weapon Stats and Mesh for Revolver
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

            case 1: //Weapon Stats and Mesh for Shotgun
                weapon = "Shotgun";
                attackSound = Parameters.shotgunAttack;
                ricochetSound = Parameters.shotgunRicochet;
                hitSound = null;
                // Shotguns cannot be dual-wielded, so upgrade 1 is dropped. A horse upgrade is
                // kept.
                if (weaponUpgrade == 1)
                {
                    weaponUpgrade = 0;
                }
                weaponPower = Parameters.shotgunDamage;
                weaponRange = Parameters.shotgunRange;
                fireRate = Parameters.shotgunRate;
                weaponExitLateral = 0.05f;
                weaponExitDistance = 1f;
                hasBullet = true;
                hasFireArm = true;
                chosenWeaponModel = Weapons.manager.shotguns[weaponModel];
                break;

            case 2: //Weapon Stats and Mesh for Butcher Knife
                weapon = "Meelee";
                attackSound = Parameters.meeleeAttack;
                ricochetSound = Parameters.meeleeRicochet;
                hitSound = Parameters.meeleeHit;
                // Model 0 replaces only the attack sound. Model 2 uses hammer sounds throughout.
                if (weaponModel == 0)
                {
                    attackSound = Parameters.macheteAttack;
                }
                else if (weaponModel == 2)
                {
                    attackSound = Parameters.hammerAttack;
                    ricochetSound = Parameters.hammerRicochet;
                    hitSound = Parameters.hammerHit;
                }
                // Melee keeps only upgrade 4 (horse).
                if(weaponUpgrade == 1 || weaponUpgrade == 2 || weaponUpgrade == 3)
                {
                    weaponUpgrade = 0;
                }
                weaponPower = Parameters.meeleeDamage;
                weaponRange = Parameters.meeleeRange;
                fireRate = Parameters.meeleeRate;
                hasBullet = false;
                hasFireArm = false;
                chosenWeaponModel = Weapons.manager.meelee[weaponModel];
                break;
        }
        //Weapon Upgrade Functions
        string weaponUp = null;
        switch (weaponUpgrade)
        {
            case 0:
                weaponUp = "No upgrades";
                break;

            case 1:
                weaponUp = "Dual guns";
                dualWeapons = true;
                fireRate = Parameters.dualGunsRate;
                break;
                
			// Lifts the rider 0.25 and reuses the existing horse object only when it shows the
			// same mesh index. Lives rise by one up to 2, so a 1-life rider gets 2 and a 2-life
			// rider stays at 2.
			case 4: //Add horse
                weaponUp = "a Horse";
                hasHorse = true;
                horseNumber = Random.Range(0, 3);
                mesh.localPosition = new Vector3(0, 0.25f, 0);
                
                if (horse == null || horseNumber != currentHorse) {
                    Destroy(horse);
                    horse = Instantiate(ObjectPool.manager.horseMesh[horseNumber]);
                } 
				else 
				{
                    horse.SetActive(true);
                }

				if (lifeCount < 2)
				{
					lifeCount++;
				}
                
                // Parenting the horse to the body makes it turn with the rider. It is placed just
                // behind the enemy's tile, offset 0.05 on z.
                horse.transform.parent = newMesh;
                horse.transform.position = currentEnemyTile + new Vector3(0,0,0.05f);
                horse.transform.eulerAngles = newMesh.eulerAngles;
                attackAnimation = horseAttackAnimation;
                currentHorse = horseNumber;
                break;
        }

        // Undoes the state left by an earlier call when the new roll gives no dual guns or no
        // horse, so re-arming in React does not keep a stale upgrade.
        if (weaponUpgrade != 1) {
            dualWeapons = false;
        }

        if (weaponUpgrade != 4) {
            hasHorse = false;
            mesh.localPosition = Vector3.zero;
            attackAnimation = attackAnimation;
            if(horse != null) {
                horse.SetActive(false);
            }
        }

        if (animator == null)
        {
            animator = mesh.GetChild(0).GetComponent<Animator>();
        }

        // Assumes the body rig holds the right hand at child 3 → child 0 and the left hand at
        // child 1 → child 0.
        Transform rightArm = mesh.GetChild(0).GetChild(0).GetChild(3).GetChild(0);
        Transform leftArm = mesh.GetChild(0).GetChild(0).GetChild(1).GetChild(0);

        // A hand that already holds something keeps it, and no new model is spawned into it. Each
        // new weapon gets its own gunFire child.
        if (rightArm.childCount <= 0)
        {
            rightWeapon = Instantiate(chosenWeaponModel, rightArm);
            rightWeapon.name = "right_weapon";
            GameObject cannon = Instantiate(Weapons.manager.gunFire, rightWeapon.transform);
            cannon.name = "right_fire";
        }
        else
        {
            rightWeapon = rightArm.GetChild(0).gameObject;
        }

        if (dualWeapons == true)
        {
            if (leftArm.childCount <= 0)
            {
                leftWeapon = Instantiate(chosenWeaponModel, leftArm);
                leftWeapon.name = "left_weapon";
                GameObject cannon = Instantiate(Weapons.manager.gunFire, leftWeapon.transform);
                cannon.name = "left_fire";
            }
            else
            {
                leftWeapon = leftArm.GetChild(0).gameObject;
            }
            // In both branches the animator controller is applied 0.01 s later through Invoke, not
            // within this call.
            Invoke("SetAnimatorController", 0.01f);
        }
        else
        {
            Invoke("SetAnimatorController", 0.01f);
        }

        for (int i = 0; i < bang.childCount; i++)
        {
            // bangSprites is indexed by weapon type, so it needs an entry for each of types 0, 1
            // and 2.
            bang.GetChild(i).GetComponent<SpriteRenderer>().sprite = ObjectPool.manager.bangSprites[weaponType];
        }
    }

    /// <summary>
    /// Chooses the animator controller from the weapon type, with separate controllers for dual
    /// pistols and for knives (melee model 4). A type outside 0 to 2 leaves the current controller
    /// unchanged.
    /// </summary>
    void SetAnimatorController()
    {
        if (weaponType == 0)
        {//Pistol
            if (dualWeapons)
            {
                animator.runtimeAnimatorController = Weapons.manager.dualGunsAnimatorController;
            }
            else
            {
                animator.runtimeAnimatorController = Weapons.manager.singleGunAnimatorController;
            }
        }
        else if (weaponType == 1)
        {//Shotgun
            animator.runtimeAnimatorController = Weapons.manager.shotgunAnimatorController;
        }
        else if (weaponType == 2)
        {//Meelee
            if (weaponModel == 4)
            {//Knives
                animator.runtimeAnimatorController = Weapons.manager.knifeAnimatorController;
            }
            else
            {//Other meelee
                animator.runtimeAnimatorController = Weapons.manager.meeleeAnimatorController;
            }
        }
    }

    /// <summary>
    /// Exit runs first so the enemy count and target list are updated before the object is
    /// destroyed. The spawner is deactivated only when the enemy died, so a living enemy that
    /// leaves keeps its spawner active.
    /// </summary>
    void OnDisable()
    {
        Exit();
        Destroy(gameObject);
        if (lifeCount <= 0)
        {
            spawner.SetActive(false);
        }
    }

    /// <summary>
    /// A mobile enemy passes its alignment code to NextMove, and 0 means "choose a direction". A
    /// stationary shooter reads its facing from exact Euler angles and fires on every tick after a
    /// delay of fireRate. If its angle matches none of the four, it keeps the last shootDirection.
    /// </summary>
    void FakeUpdate()
    {
        if (!onlyAttack)
        {
            NextMove(targetAlignment());
        }
        else
        {
            if (mesh.eulerAngles == rotateRight)
            {
                shootDirection = 1;
            }
            else if (mesh.eulerAngles == rotateLeft)
            {
                shootDirection = 2;
            }
            else if (mesh.eulerAngles == rotateBack)
            {
                shootDirection = 4;
            }
            else if (mesh.eulerAngles == rotateFront)
            {
                shootDirection = 3;
            }

            StartCoroutine(Attack(fireRate));
        }
    }

    /// <summary>
    /// Returns a direction code. When the 0 to 9 roll is at or below sharpMoveOdds, it steers
    /// toward the player along one axis; otherwise it returns a random 1 to 4. The axis gaps are
    /// measured between the absolute values of the coordinates.
    /// </summary>
    int smartDirection(bool revertOrder = false)
    {
        //Random chance to not use AI
        if (sharpMoves)
        {
            // With the default odds of 3, rolls 0 to 3 seek the player, which is 4 in 10. Setting
            // sharpChance to 100 forces the random branch while sharp moves are off.
            sharpChance = Random.Range(0, 10);
        }
        else
        {
            sharpChance = 100;
        }

        if (sharpChance <= sharpMoveOdds)
        {
            //Intelligence to choose which axis is closer to the player
            float currentEnemyTileX = Mathf.Abs(currentEnemyTile.x);
            float currentPlayerTileX = Mathf.Abs(character.currentPlayerTile.x);
            float currentEnemyTileZ = Mathf.Abs(currentEnemyTile.z);
            float currentPlayerTileZ = Mathf.Abs(character.currentPlayerTile.z);
            differenceX = Mathf.Abs(currentPlayerTileX - currentEnemyTileX);
            differenceZ = Mathf.Abs(currentPlayerTileZ - currentEnemyTileZ);

            // After a blocked step, the next choice uses the shorter axis, which may route around
            // the obstacle. The counter is then cleared.
            if(missedMoves > 0)
            {
                revertOrder = true;
                missedMoves = 0;
            }

            if (!revertOrder)
            {
                return longestDirection();
            }
            
            return shortestDirection();
        }
        else
        {
            return Random.Range(1, 5);
        }
    }

    /// <summary>
    /// Walks along the axis with the larger gap, toward the player, and returns a random direction
    /// when the gaps are equal. Example: enemy at z=5 and player at z=1 on the same x gives gaps 0
    /// &lt; 4, and the enemy's z is greater, so it returns 3 (moveFront, -z).
    /// </summary>
    int longestDirection()
    {
        if (differenceX < differenceZ)
        {
            if (currentEnemyTile.z > character.currentPlayerTile.z)
            {
                return checkAndConfirmDirection(3);
            }
            else if (currentEnemyTile.z < character.currentPlayerTile.z)
            {
                return checkAndConfirmDirection(4);
            }
            else if (currentEnemyTile.x > character.currentPlayerTile.x)
            {
                return checkAndConfirmDirection(1);
            }
            else
            {
                return checkAndConfirmDirection(2);
            }
        }
        else if (differenceX > differenceZ)
        {
            if (currentEnemyTile.x > character.currentPlayerTile.x)
            {
                return checkAndConfirmDirection(1);
            }
            else if (currentEnemyTile.x < character.currentPlayerTile.x)
            {
                return checkAndConfirmDirection(2);
            }
            else if (currentEnemyTile.z > character.currentPlayerTile.z)
            {
                return checkAndConfirmDirection(3);
            }
            else
            {
                return checkAndConfirmDirection(4);
            }
        }
        else
        {
            return Random.Range(1, 5);
        }
    }

    /// <summary>
    /// The mirror of longestDirection: it walks along the axis with the smaller gap, closing the
    /// distance that keeps the enemy out of line with the player. Equal gaps give a random
    /// direction.
    /// </summary>
    int shortestDirection()
    {
        if (differenceX > differenceZ)
        {
            if (currentEnemyTile.z > character.currentPlayerTile.z)
            {
                return checkAndConfirmDirection(3);
            }
            else if (currentEnemyTile.z < character.currentPlayerTile.z)
            {
                return checkAndConfirmDirection(4);
            }
            else if (currentEnemyTile.x > character.currentPlayerTile.x)
            {
                return checkAndConfirmDirection(1);
            }
            else
            {
                return checkAndConfirmDirection(2);
            }
        }
        else if (differenceX < differenceZ)
        {
            if (currentEnemyTile.x > character.currentPlayerTile.x)
            {
                return checkAndConfirmDirection(1);
            }
            else if (currentEnemyTile.x < character.currentPlayerTile.x)
            {
                return checkAndConfirmDirection(2);
            }
            else if (currentEnemyTile.z > character.currentPlayerTile.z)
            {
                return checkAndConfirmDirection(3);
            }
            else
            {
                return checkAndConfirmDirection(4);
            }
        }
        else
        {
            return Random.Range(1, 5);
        }
    }

    /// <summary>
    /// Returns the given code unchanged, or a smartDirection pick when the code is 0. For codes 1
    /// to 4 it takes the one-tile step along that axis toward the player's side and flags
    /// readyToShoot when that step would land on the player's tile.
    /// </summary>
    int checkAndConfirmDirection(int direction = 0)
    {
        int dir = direction;
        //If no direction was given, pick one
        if (direction == 0)
        {
            dir = smartDirection();
        }

        if (direction == 1)
        {
            positionToMove = moveRight;
            if (currentEnemyTile.x < character.currentPlayerTile.x)
            {
                positionToMove = moveLeft;
            }
        }

        if (direction == 2)
        {
            positionToMove = moveLeft;
            if (currentEnemyTile.x > character.currentPlayerTile.x)
            {
                positionToMove = moveRight;
            }
        }

        if (direction == 3)
        {
            positionToMove = moveFront;
            if (currentEnemyTile.z < character.currentPlayerTile.z)
            {
                positionToMove = moveBack;
            }
        }

        if (direction == 4)
        {
            positionToMove = moveBack;
            if (currentEnemyTile.z > character.currentPlayerTile.z)
            {
                positionToMove = moveFront;
            }
        }

        if(character.currentPlayerTile == currentEnemyTile + positionToMove)
        {
            readyToShoot = true;
        }
        return dir;
    }

    /// <summary>
    /// Maps a direction code to its facing. Any other code gives zero, which is the same as
    /// rotateBack.
    /// </summary>
    Vector3 newRotation(int direction)
    {
        if (direction == 1)
        {
            return rotateRight;
        }
        else if (direction == 2)
        {
            return rotateLeft;
        }
        else if (direction == 3)
        {
            return rotateFront;
        }
        else if (direction == 4)
        {
            return rotateBack;
        }
        else
        {
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Returns the tile one step away in the given direction. Code 0 returns the current tile.
    /// </summary>
    Vector3 newPosition(int direction)
    {
        if (direction == 1)
        {
            nextStep = moveRight;
        }
        else if (direction == 2)
        {
            nextStep = moveLeft;
        }
        else if (direction == 3)
        {
            nextStep = moveFront;
        }
        else if (direction == 4)
        {
            nextStep = moveBack;
        }
        else
        {
            nextStep = Vector3.zero;
        }

        return currentEnemyTile + nextStep;
    }

    /// <summary>
    /// Does nothing unless the game has started, is not paused and the enemy is alive. It checks
    /// whether the target is in range on the axis of the chosen direction, then either turns and
    /// attacks, or turns and steps. Finally it raises the alert whenever the player shares a row or
    /// column with the enemy, at any distance.
    /// </summary>
    void NextMove(int direction = 0)
    {
        if (Game.manager.hasStarted && !Game.manager.isPaused && lifeCount > 0)
        {
            // Cleared first, so any true value comes from this tick's checks.
            readyToShoot = false;
            
            //If the player is not aligned, pick a direction
            if (direction == 0)
            {
                direction = checkAndConfirmDirection();
            }

            if (missedMoves < 2 && missedShots < 2)
            {
                // isTargetOnRange returns 1 for an x-axis line and 2 for a z-axis line. A
                // direction code counts only when it lies on the same axis as the line to the
                // player.
                if (direction == 1 || direction == 2)
                {
                    if (isTargetOnRange() == 1)
                    {
                        readyToShoot = true;

                    }
                    else
                    {
                        readyToShoot = false;
                    }
                }
                else if (direction == 3 || direction == 4)
                {
                    if (isTargetOnRange() == 2)
                    {
                        readyToShoot = true;

                    }
                    else
                    {
                        readyToShoot = false;
                    }
                }
                StartCoroutine(Rotate(newRotation(direction), direction));

            }
            else //Loses some accuracy on future attempts to catch up if the enemy missed twice
            {
                // Two blocked steps or two missed shots turn off seeking for 2 seconds and reset
                // both counters.
                sharpMoves = false;
                missedShots = 0;
                missedMoves = 0;
                Invoke("EnableSharpMoves", 2);
            }

            if (readyToShoot)
            { //Rotate and attack if the player is within LOS
                StartCoroutine(Rotate(newRotation(direction), direction));
                StartCoroutine(Attack(fireRate));
            }
            else
            {
                // Returns the same code as direction, but it also rechecks whether the step would
                // reach the player's tile, which can set readyToShoot.
                int nextDirection = checkAndConfirmDirection(direction);
                StartCoroutine(Rotate(newRotation(nextDirection), nextDirection));
                // The enemy turns but stays put when the player is on the other side of an
                // interior wall, or while it may not move, as when seated on a toilet.
                if (character.isInside == isInside && shouldMove)//Don't trespass
                {
                    StartCoroutine(MoveTo(newPosition(nextDirection)));
                }
            }
            
            //Prepare for attack if it finds the player
            if (targetAlignment() != 0)
            {
                ShowAlertSign();
            }
        }

    }

    /// <summary>
    /// Editor-only aid that marks enemies about to shoot.
    /// </summary>
    void OnDrawGizmos()
    {
        if (readyToShoot)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(transform.position + new Vector3(0, 0.25f, 0), 0.25f);
        }
    }

    void EnableSharpMoves()
    {
        sharpMoves = true;
    }

    /// <summary>
    /// Waits a quarter interval, then claims the target tile if it is free and movement is allowed.
    /// The tile is taken from freeTiles before the body slides there, so other movers see it as
    /// occupied at once. A paused game drops the move entirely. After the step it checks for traps
    /// on the new tile, counts a missed move if the enemy stayed put, and may trigger the horse
    /// roll.
    /// </summary>
    IEnumerator MoveTo(Vector3 newPosition)
    {
        
        yield return new WaitForSeconds(movementInterval / 4);
        if (!Game.manager.isPaused)
        {
            lastEnemyTile = currentEnemyTile;

            if (canMove && level.isTileFree(newPosition, true))
            {
                level.MakeTileFree(lastEnemyTile);
                currentEnemyTile = newPosition;
                if (lifeCount > 0)
                {
                    Level.manager.freeTiles.Remove(newPosition);
                    animator.SetTrigger("walk");
                    // MoveTowards lands exactly on the target, so the exact comparison ends the
                    // loop.
                    while (transform.position != newPosition)
                    {
                        yield return 0;
                        transform.position = Vector3.MoveTowards(transform.position, newPosition, movementSpeed * Time.deltaTime);
                    }
                }
                // Covers an enemy that died while this coroutine was waiting.
                if (lifeCount <= 0)
                {
                    animator.SetTrigger(fallAnimation);
                }

                if (Level.manager.trapList.Count > 0)
                {
                    for (int i = 0; i < level.trapList.Count; i++)
                    {
                        Transform trap = level.trapList[i];
                        if (trap.position == currentEnemyTile)
                        {
                            StartCoroutine(GetTrapped(trap));
                        }
                    }
                }
            }
            
            //Missed move increment
            if (currentEnemyTile == lastEnemyTile)
            {
                // Missed moves are counted only before the alert. A blocked non-police enemy with
                // a ranged weapon also has a 1 in 7 chance to fire in whatever direction it faces.
                if (sharpMoveOdds != 10)
                {
                    missedMoves += 1;

                    if (!police)
                    {
                        int itchy = Random.Range(0, 7);
                        if (itchy == 0)
                        {
                            if(weaponRange > 1)
                            {
                                StartCoroutine(Attack(fireRate));
                            }
                        }
                    }
                }
            }

            if (hasHorse && lifeCount > 0)
            {
                // A mounted, living enemy has a 1 in 20 chance per MoveTo to call the level's Shit
                // method on its tile, whether or not it moved.
                int shitRoll = Random.Range(0, 20);
                if (shitRoll == 0)
                {
                    Level.manager.Shit(currentEnemyTile, 1);
                }
            }
        }

    }

		/// <summary>
		/// Sets the target rotation and shootDirection before turning, so an Attack started on the
		/// same tick fires along the new line while the body is still turning. It does nothing
		/// while paused, dead, unable to move or unable to rotate. RotateTowards reaches the target
		/// exactly, which ends the loop.
		/// </summary>
		IEnumerator Rotate(Vector3 newRotation, int shootDir = 0, bool move = false)
		{ //Rotates enemy mesh on selected direction
        if (!Game.manager.isPaused)
        {
            if(lifeCount > 0)
            {
                if (canMove)
                {
                    if (shouldRotate)
                    {
                        rotation = newRotation;
                        shootDirection = shootDir;
                        
                        while (mesh.transform.rotation != Quaternion.Euler(rotation))
                        {
                            yield return 0;
                            mesh.transform.rotation = Quaternion.RotateTowards(mesh.transform.rotation, Quaternion.Euler(rotation), rotationSpeed * 500 * Time.deltaTime);
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Returns the direction code toward the player when the two share a column (3 or 4) or a row
    /// (1 or 2), and 0 otherwise. Example: enemy at x=2, z=0 and player at x=2, z=-3 gives 3 (-z).
    /// On the same tile it returns 4.
    /// </summary>
    int targetAlignment()
    { //Check how the player is positioned relative to the enemy
        if (currentEnemyTile.x == character.currentPlayerTile.x)
        {
            if (currentEnemyTile.z > character.currentPlayerTile.z)
            {
                return 3;
            }
            else
            {
                return 4;
            }
        }
        else if (currentEnemyTile.z == character.currentPlayerTile.z)
        {
            if (currentEnemyTile.x > character.currentPlayerTile.x)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
        else
        {
            return 0; //Not aligned
        }
    }

    /// <summary>
    /// Returns 1 when the player is on the same row within range, 2 when on the same column within
    /// range, and 0 otherwise. On the x-axis a ranged weapon reaches one tile less: with
    /// weaponRange 4, a player 4 tiles away along x is out of range, but 4 tiles away along z is in
    /// range.
    /// </summary>
    int isTargetOnRange()
    {
        Vector3 difference = new Vector3();
        
        difference.x = Mathf.Abs(currentEnemyTile.x - character.currentPlayerTile.x);
        difference.z = Mathf.Abs(currentEnemyTile.z - character.currentPlayerTile.z);

        if (targetAlignment() == 1 || targetAlignment() == 2)
        {
            int range = weaponRange;
            if (weaponRange > 1)
            {
                range -= 1;
            }
            if (difference.x <= range)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        else if (targetAlignment() == 3 || targetAlignment() == 4)
        {
            if (difference.z <= weaponRange)
            {
                return 2;
            }
            else
            {
                return 0;
            }
        }
        return 0;
    }

    /// <summary>
    /// Applies the effect of the trap on the enemy's tile by its tag. The horse and snake cases
    /// wait before striking, so the enemy can escape by moving off the tile. A dead enemy is
    /// ignored.
    /// </summary>
    IEnumerator GetTrapped(Transform trap)
    {
        if(lifeCount > 0)
        {
            switch (trap.tag)
            {
                case "BearTrap": //Bear Trap damage if you don't have a horse or damage the horse

                    // Without a horse the trap deals 3 damage and then closes and disarms. With a
                    // horse it deals only 1, which makes TakeDamage drop the horse, and the trap
                    // stays armed.
                    if (!hasHorse)
                    {
                        wasTrapped = true;
                        TakeDamage(3);
                        trap.GetComponent<Trap>().Close();
                        trap.GetComponent<Trap>().DisableTrap();
                        Debug.Log("<color=brown>Enemy killed by bear trap!</color>", trap);
                    }
                    else
                    {
                        TakeDamage(1);
                    }
                    break;

                case "HorseTrap": //Horse kick damage

                    if (!hasHorse)
                    {
                        // Only enemies without a horse get kicked. The kick animation on the horse
                        // under trap.parent plays even when the enemy has left the tile.
                        Audio.manager.Play("horseSnort");
                        yield return new WaitForSeconds(0.5f);
                        Transform horse = trap.parent;
                        horse.GetChild(0).GetComponent<Animator>().SetTrigger("kick");

                        // Tile and life are checked again after the half second wait, since the
                        // enemy may have moved off the trap or been killed.
                        if (trap.position == currentEnemyTile && lifeCount > 0)
                        {
                            wasTrapped = true;
                            TakeDamage(2);
                            Audio.manager.Play("kick");
                            Debug.Log("<color=brown>Enemy got kicked by a horse!</color>", trap);
                        }
                    }
                    break;

                case "SnakeTrap": //Snake trap damage
                    // The snake's animator is expected at child 0 → child 0 of the trap's parent.
                    Audio.manager.Play("snakeRattle");
                    yield return new WaitForSeconds(0.6f);
                    if (trap.position == currentEnemyTile && lifeCount > 0)
                    {
                        wasTrapped = true;
                        Transform trapRoot = trap.parent;
                        trapRoot.GetChild(0).GetChild(0).GetComponent<Animator>().SetTrigger("attack");
                        TakeDamage(1);
                        Debug.Log("<color=red>Bitten by a snake!</color>", trap);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Runs its body only once per enemy. It shows the sign and sets sharpMoveOdds to 10, so every
    /// later smartDirection call seeks the player. For an enemy on the toilet it also schedules
    /// React 2 seconds later.
    /// </summary>
    void ShowAlertSign()
    {
        if (alertRing)
        {
            alertSign.SetActive(true);
            sharpMoveOdds = 10;
            Audio.manager.Play("alert");
            if(onToilet == true)
            {
                Invoke("React", 2);
            }
            alertRing = false;
        }
    }

    /// <summary>
    /// Gets a toilet enemy up if it is still alive. onToilet is cleared only after SetWeapons, so
    /// that call goes through its toilet branch and hands out the basic shotgun.
    /// </summary>
    void React()
    {
        if(lifeCount > 0)
        {
            shouldMove = true;
            shouldRotate = true;
            SetWeapons();
            onToilet = false;
        }
    }

    /// <summary>
    /// Faces the player along the first axis that differs, x before z, with the shoot direction
    /// passed to Rotate, then attacks if the player is still alive.
    /// </summary>
    void AimTo()
    {

        if(currentEnemyTile.x < character.currentPlayerTile.x)
        {
            StartCoroutine(Rotate(new Vector3(0, 90, 0),1));
        }
        else if (currentEnemyTile.x > character.currentPlayerTile.x)
        {
            StartCoroutine(Rotate(new Vector3(0, -90, 0),2));
        }
        else if (currentEnemyTile.z > character.currentPlayerTile.z)
        {
            StartCoroutine(Rotate(new Vector3(0, -180, 0),4));
        }
        else
        {
            StartCoroutine(Rotate(new Vector3(0, 0, 0),3));
        }
        
        if (character.lifeCount > 0)
        {
            StartCoroutine(Attack(fireRate));
        }
    }

    /// <summary>
    /// Moves the pooled tracer from the enemy's tile about weaponRange tiles along shootDirection,
    /// at 20 units per second, with a 0.3 sideways offset. It then hides the tracer and parks it at
    /// the origin. Example: range 4 facing 3 ends at the tile plus (0.3, 0, -3.5). The tracer is
    /// purely visual; Attack decides hits.
    /// </summary>
    IEnumerator MoveBullet(int bulletNumber = 0) {
        activeBullet = bullet;
        activeBullet.gameObject.SetActive(true);
        activeBullet.position = currentEnemyTile;
        
        if (shootDirection == 3)
        {
            finalBulletPosition = currentEnemyTile + moveFront * (weaponRange - 0.5f) + new Vector3(bulletVariation.x, 0, 0);
            activeBullet.rotation = Quaternion.Euler(rotateFront);
        }
        if (shootDirection == 4)
        {
            finalBulletPosition = currentEnemyTile + moveBack * (weaponRange + 0.5f) + new Vector3(bulletVariation.x, 0, 0);
            activeBullet.rotation = Quaternion.Euler(rotateBack);
        }
        if (shootDirection == 1)
        {
            finalBulletPosition = currentEnemyTile + moveRight * weaponRange + new Vector3(0, 0, bulletVariation.z);
            activeBullet.rotation = Quaternion.Euler(rotateRight);
        }
        if (shootDirection == 2)
        {
            finalBulletPosition = currentEnemyTile + moveLeft * weaponRange + new Vector3(0, 0, bulletVariation.z);
            activeBullet.rotation = Quaternion.Euler(rotateLeft);
        }

        while(activeBullet.position != finalBulletPosition) {
            yield return 0;
            activeBullet.position = Vector3.MoveTowards(activeBullet.position, finalBulletPosition, bulletSpeed * Time.deltaTime);
        }

        activeBullet.gameObject.SetActive(false);
        activeBullet.position = Vector3.zero;
        
    }

    /// <summary>
    /// Waits for the delay, then fires only if both sides are alive, the enemy can attack, and both
    /// are indoors or both outdoors. It sweeps tiles 1 through weaponRange along shootDirection,
    /// 0.05 s apart (0.2 s for range 4), testing every target against a ±0.5 box around each tile.
    /// The sweep stops after the first tile with a hit, but every target on that tile is hit.
    /// canMove stays false until 0.5 s after the attack ends.
    /// </summary>
    IEnumerator Attack(float delay = 0)
    {//Fire arm and deal damage if hit (hitscan)
        yield return new WaitForSeconds(delay);
        if (lifeCount > 0 && character.lifeCount > 0 && canAttack)
        {
            if (!isInside && !character.isInside || (isInside && character.isInside))
            {
                GameEvents.StartShooting();
                canMove = false;
                animator.SetTrigger("attack");
                Audio.manager.Play(attackSound);
                // Adds an extra sound for weapon ranges 1, 4 and 6 on top of the weapon's own
                // attack sound.
                switch (weaponRange)
                {
                    case 1:
                        Audio.manager.Play("knife");
                        break;
                    case 4:
                        Audio.manager.Play("enemyPistol");
                        break;
                    case 6:
                        Audio.manager.Play("enemyPistol");
                        break;

                }
                if (hasBullet)
                {
                    StartCoroutine(MoveBullet());
                }
                StartCoroutine(Bang());
                List<Transform> targetList = Level.manager.targetList;

                for (int bulletPosition = 1; bulletPosition <= weaponRange; bulletPosition++)
                {
                    yield return new WaitForSeconds(0.05f);

                    for (int z = 0; z < targetList.Count; z++)
                    {
                        Transform targetTransform = targetList[z];

                        //Hit if this tile is the target tile
                        if (shootDirection == 4)
                        {
                            damageArea = new Vector3(currentEnemyTile.x, 0, currentEnemyTile.z + bulletPosition);
                        }
                        else if (shootDirection == 3)
                        {
                            damageArea = new Vector3(currentEnemyTile.x, 0, currentEnemyTile.z - bulletPosition);
                        }
                        else if (shootDirection == 1)
                        {
                            damageArea = new Vector3(currentEnemyTile.x - bulletPosition, 0, currentEnemyTile.z);
                        }
                        else if (shootDirection == 2)
                        {
                            damageArea = new Vector3(currentEnemyTile.x + bulletPosition, 0, currentEnemyTile.z);
                        }

                        Vector3 targetMaxPosition = (damageArea + new Vector3(0.5f, 0, 0.5f));
                        Vector3 targetMinPosition = (damageArea - new Vector3(0.5f, 0, 0.5f));

                        if (targetTransform.position.x <= targetMaxPosition.x && targetTransform.position.x >= targetMinPosition.x && targetTransform.position.z <= targetMaxPosition.z && targetTransform.position.z >= targetMinPosition.z)
                        {
                            // Hiding the tracer on a hit stops it from flying past the target.
                            // MoveBullet keeps moving it out of sight until it reaches its end
                            // point.
                            if (hasBullet)
                            {
                                bullet.gameObject.SetActive(false);
                            }

                            character.Hit(targetTransform, transform, weaponPower,hitSound,ricochetSound, weaponRange);
                            hits += 1;

						}
                    }
                    if(hits > 0)
                    {
						hits = 0;
						break;
                    }
                }
            }
        }
        

		yield return new WaitForSeconds(0.5f);
        
        canMove = true;
        
    }

	/// <summary>
	/// Detaches the horse and lays it on its side at ground level, drops the rider back to height
	/// 0, and spills blood where the horse lies. The horse object stays in the scene.
	/// </summary>
	void LoseHorse()
	{
		horse.transform.parent = null;
		horse.transform.position = new Vector3(horse.transform.position.x, 0.1f, horse.transform.position.z);
		horse.transform.eulerAngles = new Vector3(0, horse.transform.eulerAngles.y, 90);
		mesh.localPosition = Vector3.zero;
		level.DropBlood(horse.transform.position, 0);
		hasHorse = false;
	}

    /// <summary>
    /// Blocks attacks immediately, subtracts the damage, and on death calls Die. It drops blood
    /// (type 1 on death, 0 otherwise), then either dismounts a rider or knocks off the hat, and
    /// schedules EnableAttack. Example: a rider with 1 base life has 2, so its first hit leaves 1
    /// life, drops the horse and blocks attacks for twice the recovery interval.
    /// </summary>
    public void TakeDamage(int damageAmount) {
        Transform currentInterior = null;
        int dieType = 0;
        canAttack = false;
        if (lifeCount > 0)
        {
            // Damage is subtracted only while the enemy is alive, but a single hit can push
            // lifeCount below zero, for example 1 − 3 = −2 from a bear trap.
            lifeCount -= damageAmount;
        }
        
        if (lifeCount <= 0) {
            Audio.manager.Play("death");
            Die();
            dieType = 1;
        }
        else {
            Audio.manager.Play("manHit");
        }
        if (isInside)
        {
            // Indoor enemies pass their spawner's parent as the interior for the blood decal.
            currentInterior = transform.parent.parent;
        }
        Level.manager.DropBlood(currentEnemyTile, dieType, currentInterior);

        if (hasHorse)
        {
            //Drop the horse
            Invoke("LoseHorse",0.15f);
            Invoke("EnableAttack", recoveryInterval * 2);
        }
        else if (hasHat)
        {
            hat.gameObject.SetActive(false);
            Invoke("EnableAttack", recoveryInterval);
        }
        else
        {
            Invoke("EnableAttack", recoveryInterval);
        }
        wasTrapped = false;

    }

    void EnableAttack()
    {
        canAttack = true;
    }

    /// <summary>
    /// Holds canMove false for the given time, which blocks Rotate and MoveTo, then sets it true
    /// whatever it was before.
    /// </summary>
    IEnumerator DelayMovement(float seconds = 0.5f)
    {
        canMove = false;
        yield return new WaitForSeconds (seconds);
        canMove = true;
    }

    /// <summary>
    /// Decrements enemyCount only for the enemies that Start counted: neither police nor
    /// innocents.
    /// </summary>
    void Die()
    {
        // Forced to 0 so every later check sees a dead enemy, even after overkill.
        lifeCount = 0;
        animator.SetTrigger(fallAnimation);
        level.targetList.Remove(transform);
        if (!innocent)
        {
            if (!police)
            {
                level.enemyCount -= 1;
            }
        }
        else
        {
            // Innocents also free the tile they came from, on top of the current tile freed below.
            level.MakeTileFree(lastEnemyTile);
        }
        
        if(wanted == true)
        {
            Audio.manager.Play("mexicanSecondChance");
            StartCoroutine(Wanted.manager.WantedKilled());
        }
        level.MakeTileFree(currentEnemyTile);
        if(police == false && onToilet == false)
        {
            Transform currentInterior = null;
            if (isInside)
            {
                currentInterior = Level.manager.currentInterior;
            }
            // Police and toilet enemies drop no loot. Duellers drop with arguments 0 and no
            // interior; others use 2 and the level's current interior when indoors.
            if (dueller)
            {
                level.DropLoot(currentEnemyTile, lootType, 0, null);
            }
            else
            {
                level.DropLoot(currentEnemyTile, lootType, 2, currentInterior);
            }
        }
        //IF IT WAS THE LAST ENEMY
        if (level.enemyCount <= 0)
        {
            StartCoroutine(level.OpenGates());

        }
    }

    /// <summary>
    /// Hides the previous flash and shows the next bang child for 0.25 s. The index advances before
    /// use, so with 3 children and nextBang starting at 0 the order is 1, 2, 0, 1 and so on.
    /// </summary>
    IEnumerator Bang()
    {
        if (shownBang != null)
        {
            shownBang.SetActive(false);
        }

        if(nextBang < bang.childCount -1)
        {
            nextBang += 1;
        }
        else
        {
            nextBang = 0;
        }

        shownBang = bang.GetChild(nextBang).gameObject;
        shownBang.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        shownBang.SetActive(false);

    }

    /// <summary>
    /// Runs on disable; a living enemy that Start counted (neither police nor innocent) leaving is
    /// removed from the count so the gates can still open. Indoor enemies move the spawner to where
    /// they stood.
    /// </summary>
    void Exit()
    {
        if (isInside)
        {
            spawner.transform.position = currentEnemyTile;
        }
        level.targetList.Remove(transform);
        // Requiring lifeCount > 0 keeps a dead enemy, already removed from the count by Die, from
        // being subtracted a second time when it is disabled.
        if (lifeCount > 0 && !innocent && !police)
        {
            level.enemyCount -= 1;
        }
    }
}
