/*
 * Drives a wandering animal on a unit grid. Start caches references, picks sound names from the
 * kind flags, adds small animals to the level's target list, and schedules NextMove every second.
 * Each NextMove rolls one of four directions, then starts a Rotate coroutine on the mesh and a
 * MoveTo coroutine on the body together. Big animals keep their occupied tile out of
 * Level.manager.freeTiles while they move. TakeDamage lowers lifeCount and calls Die, which
 * unregisters the animal, frees its tile, plays effects, counts statistics and disables the
 * component.
 */
using System.Collections;
using UnityEngine;
public class Animal : MonoBehaviour
{
    private Transform mesh;
    private GameObject hat;

    private Animator anim;
    /// <summary>
    /// These kind flags are set per instance. Start recomputes bigAnimal from coyote and cow, so
    /// any value set in the inspector is replaced.
    /// </summary>
    public bool bigAnimal, coyote, rat, chicken, cow;


    [Header("Atributos de loot")]
    public int lootType;

    #region Atributos de vida
    [Header("Atributos de vida")]
    public int lifeCount = 1;
    #endregion
    #region Atributos de movimentação
    [Header("Atributos de movimentação")]
    bool canMove = true;
    /// <summary>
    /// This is the speed in units per second used by MoveTowards, so a one-unit step takes 0.2
    /// seconds.
    /// </summary>
    int movementSpeed = 5;
    int rotationSpeed = 10;
    /// <summary>
    /// MoveTo waits a quarter of this interval, 0.2 seconds, before it acts.
    /// </summary>
    private float movementInterval = 0.8f;

    /// <summary>
    /// These are one-unit offsets on x or z. NextMove pairs each one with one of the yaw angles
    /// below, and those angles are applied only to the mesh child.
    /// </summary>
    private Vector3 moveLeft = new Vector3(1f, 0f, 0f);
    private Vector3 moveRight = new Vector3(-1f, 0f, 0f);
    private Vector3 moveFront = new Vector3(0f, 0f, -1f);
    private Vector3 moveBack = new Vector3(0f, 0f, 1f);
    private Vector3 rotateLeft = new Vector3(0f, 90f, 0f);
    private Vector3 rotateRight = new Vector3(0f, 270f, 0f);
    private Vector3 rotateFront = new Vector3(0f, 180f, 0f);
    private Vector3 rotateBack = new Vector3(0f, 0f, 0f);

    private Vector3 randomDirection;
    /// <summary>
    /// This is the tile the animal counts as occupying. It is updated as soon as a move is
    /// accepted, before the body reaches it.
    /// </summary>
    public Vector3 currentAnimalTile;
    private Vector3 lastAnimalTile;
    private Vector3 nextMoveDirection;
    Vector3 rotation;
    #endregion
    #region Atributos de Ataque
    [Header("Atributos de ataque")]
    public int attackRange = 1;
    public int attackPower = 1;

    private Character character;

    /// <summary>
    /// This becomes true after the first dropping, so each animal leaves at most one.
    /// </summary>
    bool shit;

    #endregion
    #region Atributos de áudio
    string alertSound = string.Empty;
    string preAttackSound = string.Empty;
    string deathSound = string.Empty;
    bool alertRing = true;  //Toca o som de alerta apenas uma vez
    #endregion
    /// <summary>
    /// This keeps the pre-attack sound to at most one play per animal.
    /// </summary>
    bool didAlert;
    void Start()
    {
        character = Character.controller;

        // The mesh is child 0 and the Animator sits on its first child. Only the mesh rotates, so
        // the root transform keeps its orientation.
        mesh = transform.GetChild(0);
        anim = mesh.GetChild(0).GetComponent<Animator>();

        float nextMoveTimer = 1;

        currentAnimalTile = transform.position;

        // NextMove first runs one second after Start and then repeats every second, whatever
        // movementInterval is.
        InvokeRepeating("NextMove", nextMoveTimer, nextMoveTimer);

        if (coyote || cow)
        {
            bigAnimal = true;
        }
        else
        {
            bigAnimal = false;
        }

        if (coyote)
        {
            alertSound = "coyoteAlert";
            preAttackSound = "coyotePreAttack";
            deathSound = "coyoteDeath";
        }
        if (cow)
        {
            deathSound = "cow01";
        }
        // Only small animals become targets. Big ones instead occupy their tile in freeTiles as
        // they move.
        if (!bigAnimal)
        {
            Level.manager.targetList.Add(transform);

            if (chicken)
            {
                alertSound = "chicken01";
                preAttackSound = "chicken02";
                deathSound = "chickenDeath";
            }
        }
        Audio.manager.Play(alertSound);
    }


    void NextMove()
    {
        // Nothing is rolled while the game hasn't started, is paused, or the animal is dead.
        if (Game.manager.hasStarted && !Game.manager.isPaused && lifeCount > 0)
        {
            // The integer Range excludes its upper bound, so each value from 1 to 4 has a
            // one-in-four chance.
            int randomNumber = UnityEngine.Random.Range(1, 5);

            if (randomNumber == 1)
            {
                randomDirection = moveRight;

                StartCoroutine(Rotate(rotateRight));
            }
            else if (randomNumber == 2)
            {
                randomDirection = moveLeft;

                StartCoroutine(Rotate(rotateLeft));
            }
            else if (randomNumber == 3)
            {
                randomDirection = moveFront;

                StartCoroutine(Rotate(rotateFront));
            }
            else if (randomNumber == 4)
            {
                randomDirection = moveBack;

                StartCoroutine(Rotate(rotateBack));
            }

            // This runs in the same call as Rotate, but MoveTo waits 0.2 seconds first, so turning
            // begins before moving.
            StartCoroutine(MoveTo(currentAnimalTile + randomDirection)); //A posição do personagem se torna
                                                                //a posição atual + 1 no eixo escolhido
            if(!shit)
            {
                // The roll gives 0 to 24, so each move has a one-in-25 chance until the animal has
                // dropped once.
                int shitChance = Random.Range(0, 25);

                if (shitChance == 0)
                {
                    if(chicken)
                    {
                        // Chickens and rats use size 0.5, and every other kind uses 1.
                        Level.manager.Shit(currentAnimalTile, 0.5f);
                    }
                    else if(rat)
                    {
                        Level.manager.Shit(currentAnimalTile, 0.5f);
                    }
                    else
                    {
                        Level.manager.Shit(currentAnimalTile, 1);
                    }
                    shit = true;
                }
            }
        }
    }
    IEnumerator MoveTo(Vector3 newPosition)
    {
        yield return new WaitForSeconds(movementInterval / 4f);

        // Pause is checked only once, after the wait, and is not checked during the slide.
        if (!Game.manager.isPaused)
        {
            lastAnimalTile = currentAnimalTile;
            #region movimento
            if (lifeCount > 0 && canMove)
            {
                // If the tile is taken, the animal stays where it is, but the alert roll below
                // still runs.
                if (Level.manager.isTileFree(newPosition, true)) //Se a próxima tile estiver livre, mova para ela
                {
                    if (bigAnimal) //Se o animal for grande, desocupe a tile anterior
                    {
                        // The old tile is freed before currentAnimalTile is overwritten, because
                        // afterwards that position is no longer known here.
                        Level.manager.MakeTileFree(currentAnimalTile); //A tile que o personagem deixa se torna livre
                    }

                    currentAnimalTile = newPosition;

                    if (bigAnimal) //Se o animal for grande, ocupe a nova tile
                    {
                        // Removing the new tile from freeTiles keeps other movers from entering it
                        // while this animal holds it.
                        Level.manager.freeTiles.Remove(currentAnimalTile);
                    }

                    //Interpola o movimento do personagem com base no seu intervalo
                    if (!cow)
                    {
                        anim.SetTrigger("walk");
                    }
                    // MoveTowards never overshoots, so the loop ends exactly on newPosition. Each
                    // frame is yielded before each step.
                    while (transform.position != newPosition)
                    {
                        yield return 0;
                        transform.position = Vector3.MoveTowards(transform.position, newPosition, movementSpeed * Time.deltaTime);
                    }
                    // This handles an animal that died during the slide: it falls only after it
                    // arrives.
                    if (lifeCount <= 0 && !cow)
                    {
                        anim.SetTrigger("fall");
                    }
                }
                // Each accepted move gives a one-in-five chance of the pre-attack sound, limited
                // to once by didAlert.
                int randomAlert = UnityEngine.Random.Range(0, 5);

                if (randomAlert == 0 && !didAlert)
                {
                    Audio.manager.Play(preAttackSound);
                    didAlert = true;
                }
            }
            #endregion
        }
    }
    IEnumerator Rotate(Vector3 newRotation, int shootDir = 0, bool move = false)
    {
        if (!Game.manager.isPaused)
        {
            #region rotação
            if (lifeCount > 0 && canMove)
            {
                rotation = newRotation; //Rotaciona de acordo com a rotação recebida
                while (mesh.transform.rotation != Quaternion.Euler(rotation))
                {
                    yield return 0;
                    // The rate is 10 × 500 = 5000 degrees per second, so even a 180-degree turn
                    // finishes in about 0.04 seconds, and RotateTowards lands exactly on the
                    // target.
                    mesh.transform.rotation = Quaternion.RotateTowards(mesh.transform.rotation, Quaternion.Euler(rotation), rotationSpeed * 500 * Time.deltaTime);
                }
            }
            #endregion
        }
    }

    IEnumerator ShowAlertSign()
    {
        if (alertRing)
        {
            Audio.manager.Play(alertSound);

            alertRing = false;
        }
        // The alert sound plays at most once over the animal's life, then this waits two
        // one-second steps.
        for (float alertTimer = 0; alertTimer < 2; alertTimer++)
        {
            yield return new WaitForSeconds(1);
        }
    }
    public void TakeDamage(int damageAmount)
    {
        // Blood is dropped on every hit, including hits on cows.
        Level.manager.DropBlood(currentAnimalTile, 0, null);
        if (!cow)
        {
            // Damage is applied only while alive, but Die is still reached whenever life is zero
            // or below.
            if (lifeCount > 0)
            {
                lifeCount -= damageAmount;
            }
            if (lifeCount <= 0)
            {
                Die();
            }
        }
        else
        {
            // A cow never loses life or dies here. A hit only plays its sound.
            Audio.manager.Play(deathSound);
        }
    }

    void Die()
    {
        transform.parent = Level.manager.lastModule;
        Level.manager.targetList.Remove(transform);
        // Only big animals hold a tile out of freeTiles, so only they give it back.
        if (bigAnimal && !cow)
        {
            Level.manager.MakeTileFree(currentAnimalTile);
        }
        Audio.manager.Play(deathSound);


        if (!cow)
        {
            anim.SetTrigger("fall");
        }

        if(chicken)
        {
            Events.Increment(Events.killedChicken, 1u);

            // With weaponType 2, the chicken kill also counts toward killedChickenMeelee.
            if (Character.controller.weaponType == 2)
            {
                Events.Increment(Events.killedChickenMeelee, 1u);
            }
        }
        if(rat)
        {
            Events.Increment(Events.killedRats, 1u);
        }

        // Disabling the component ends Update-driven behaviour. NextMove is also blocked because
        // lifeCount is zero or below.
        enabled = false;
    }
}
