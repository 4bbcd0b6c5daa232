using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manages the civilians behavoiur and their appearence and their change to enemies.
/// </summary>
public class Civilian : MonoBehaviour
{
    Animator anim; //Cria referência ao componente Animator.
    public bool wanted; //Indica se o civil é foragido.
    Transform mesh; //Cria referência para a mesh do civil.

    public int lifeCount = 1; //Cria referência ao atributo 'LifeCount'.
    public bool shouldMove = true; //Cria referência ao atributo 'shouldMove'.
    public bool shouldRotate = true; //Cria referência ao atributo 'shouldRotate'.
    bool canMove = true; //Cria referência ao atributo 'CanMove'.
    int movementSpeed = 5; //Determina a velocidade de movimentação do personagem.
    public bool banker; //Determina se o civil é o banqueiro.
    int initialLifeCount = 1; //Determina o valor inicial da quantidade de vida do civil.
    int rotationSpeed = 20; //Determina a velocidade da rotação do civil.
    float movementInterval = 1.25f; //Determina o tempo entre os movimentos do personagem.
    Transform bang;
    public bool onToilet;
    public bool isInside;
    GameObject alertSign;
    public bool female;
    bool desperate;
    public bool immortal;

    //Atributos de movimentação
    Vector3 rotation = new Vector3(0, 180, 0); //Rotação padrão do personagem.
    Vector3 moveLeft = new Vector3(1, 0, 0); //Declara a aux. de movimento para a esquerda.
    Vector3 moveRight = new Vector3(-1, 0, 0); //Declara a aux. de movimento para a direita.
    Vector3 moveFront = new Vector3(0, 0, -1); //Declara a aux. de movimento para frente.
    Vector3 moveBack = new Vector3(0, 0, 1); //Declara a aux. de movimento para trás.

    Vector3 rotateLeft = new Vector3(0, 90, 0); //Declara a aux. de rotação para a esquerda.
    Vector3 rotateRight = new Vector3(0, -90, 0); //Declara a aux. de rotação para a direita.
    Vector3 rotateFront = new Vector3(0, 180, 0); //Declara a aux. de rotação para frente.
    Vector3 rotateBack = new Vector3(0, 0, 0); //Declara a aux. de rotação para trás.
    
    [Header("Atributos de movimentação")]
    Vector3 randomDirection; //Declara a aux. de número aleatório.
    public Vector3 currentCivilianTile; //Cria aux. usada para armazenar a posição atual do civil.
    Vector3 lastCivilianTile; //Cria aux. usada para armazenar a posição anterior do civil.
    Vector3 nextMoveDirection;

    Level level; //Cria referência ao script 'Level'.
    bool becameEnemy; //Indica se o civil virou inimigo.

    Transform head; //Cria referência ao componente da cabeça.
    Transform hat; //Cria referência ao componente do chapéu.
    int meshNumber; //Cria referência ao número da mesh do civil.
    Transform rightForearm; //Cria referência ao componente do antebraço direito.
    Transform meshModel; //Cria referência ao componente da mesh do modelo do civil.
    bool alert; //Indica se o civil está alerta.
    GameObject rightWeapon; //Cria referência para a arma de fogo.

    //Animation controllers
    public RuntimeAnimatorController[] animatorController = new RuntimeAnimatorController[2];
    bool canCry = true;
    bool alertRing = true;
    bool calmForever;
    int lastLevel; //Determina o último nível.
    Sprite emoji;

    /// <summary>
    /// Crie listeners para os eventos definidos na classe GameEvents.
    /// </summary>
    void OnEnable()
    {
        GameEvents.shootingStarted += GetDesperate;
        GameEvents.levelCleared += CalmDown;
    }

    /// <summary>
    /// Remove os listeners para os eventos definidos na classe GameEvents.
    /// </summary>
    void OnDisable()
    {
        GameEvents.shootingStarted -= GetDesperate;
        GameEvents.levelCleared -= CalmDown;

        // Civilians inside an interior unregister on disable; those that did not become enemies
        // are destroyed rather than pooled.
        if (isInside)
        {
            Exit();

            if (!becameEnemy)
            {
                Destroy(gameObject);
            }

            // A dead interior civilian also hides its parent object.
            if (lifeCount <= 0)
            {
                transform.parent.gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Define os atributos atuais de movimentação e estabelece a quantidade de vidas que o personagem possui.
    /// Define se o civil é um foragido, verifica qual mesh deve ser plotada e indica os materiais do modelo.
    /// </summary>
    void Start()
    {
        currentCivilianTile = transform.position;
        lastCivilianTile = currentCivilianTile;

        level = Level.manager;
        Wanted wantedData = Wanted.manager;
        ObjectPool op = ObjectPool.manager;
        level.civilians.Add(this);

        mesh = transform.GetChild(0);
        bang = transform.GetChild(1);
        alertSign = transform.GetChild(2).gameObject;
        alertSign.transform.eulerAngles = Vector3.zero;


        if (mesh.childCount > 0)
        {
            meshModel = mesh.GetChild(0);
        }

        // At most one wanted civilian per level: level.wanted is set to 1 here, and a new one
        // needs the level to be neither a checkpoint nor within two levels of the last wanted one.
        int isThisWanted = Random.Range(0, 2);
        if (isThisWanted == 1 && level.wanted == 0 && !immortal && Stats.manager.wantedPosters == 0 && level.levelCount != level.lastCheckpoint && level.levelCount != level.lastWantedLevel && level.levelCount > level.lastWantedLevel + 2 && !banker)
        {
            wanted = true;
            level.wanted = 1;
            level.lastWantedLevel = level.levelCount;
        }
        else
        {
            // One in three non-banker civilians uses the female mesh 1; others keep meshNumber 0.
            int femaleNumber = Random.Range(0, 3);
            if (femaleNumber == 0 && !banker)
            {
                meshNumber = 1;
                female = true;
            }
            wanted = false;
        }

        meshModel = Instantiate(op.civilianMesh[meshNumber]);
        meshModel.parent = mesh;
        meshModel.localPosition = Vector3.zero;
        meshModel.eulerAngles = transform.eulerAngles;

        anim = meshModel.GetComponent<Animator>();
        anim.runtimeAnimatorController = animatorController[0];

        if (onToilet)
        {
            // Index 2 is read here, so animatorController must hold at least three entries despite
            // its initial size of 2.
            anim.runtimeAnimatorController = animatorController[2];
            shouldRotate = false;
            shouldMove = false;
            ShowAlertSign();
        }

        head = meshModel.GetChild(0).GetChild(0);
        hat = head.GetChild(0);
        Transform body = meshModel.GetChild(0);
        Renderer _bodyRend = body.GetComponent<Renderer>();

        // A random 1.25-2 s interval keeps civilians from moving in step.
        movementInterval = Random.Range(1.25f, 2);
        InvokeRepeating("NextMove", movementInterval, movementInterval);

        Material headMat = op.clothMaterial[0];
        Material hatMat = op.clothMaterial[0];
        Material bodyMat = op.clothMaterial[0];
        int clothNumb = 0;

        if (!female)
        {
            clothNumb = op.clothMaterial.Length;
        }
        else
        {
            clothNumb = op.femaleClothMaterial.Length;
        }

        // The wanted civilian uses the clothing indices stored in Wanted, and gets 3 lives.
        if (wanted == true)
        {
            initialLifeCount = 3;

            if (wantedData.hasHat == 1)
            {
                hat.gameObject.SetActive(false);
            }

            headMat = op.clothMaterial[wantedData.bodyNumber];
            hatMat = op.clothMaterial[wantedData.hatNumber];
            bodyMat = op.clothMaterial[wantedData.bodyNumber];
        }
        else
        {
            int isEnemy = Random.Range(0, 4);

            // One in four, and always the banker, gets 2 or 3 lives; TakeDamage turns such a
            // civilian into an enemy on a non-fatal hit.
            if (isEnemy == 0 || banker)
            {
                initialLifeCount = Random.Range(2, 4);
            }
            else
            {
                initialLifeCount = 1;
            }

            int hasHat = Random.Range(0, 2);
            if (hasHat == 0)
            {
                hat.gameObject.SetActive(false);
            }

            int hNumberPick = Random.Range(0, clothNumb);
            int hatNumberPick = Random.Range(0, clothNumb);
            int bNumberPick = Random.Range(0, clothNumb);

            // Male civilians re-roll any pick that matches the wanted clothing so they cannot be
            // mistaken for the wanted one; these loops need clothMaterial to hold more than one
            // entry.
            if (!female)
            {
                while (hNumberPick == wantedData.bodyNumber)
                {
                    hNumberPick = Random.Range(0, clothNumb);
                }
                while (hatNumberPick == wantedData.hatNumber)
                {
                    hatNumberPick = Random.Range(0, clothNumb);
                }
                while (bNumberPick == wantedData.bodyNumber)
                {
                    bNumberPick = Random.Range(0, clothNumb);
                }
            }

            if (!female)
            {
                headMat = op.clothMaterial[hNumberPick];
                hatMat = op.clothMaterial[hatNumberPick];
                bodyMat = op.clothMaterial[bNumberPick];

                if (banker)
                {
                    hatMat = op.clothMaterial[5];
                    bodyMat = op.clothMaterial[5];
                    hat.gameObject.SetActive(false);
                }
            }
            else
            {
                headMat = op.femaleClothMaterial[hatNumberPick];
                hatMat = op.femaleClothMaterial[hatNumberPick];
                bodyMat = op.femaleClothMaterial[bNumberPick];
            }

        }

        lifeCount = initialLifeCount;

        for (int i = 0; i < body.childCount; i++)
        {
            if (body.GetChild(i) != null)
            {
                Transform limb = body.GetChild(i);
                limb.GetComponent<Renderer>().material = bodyMat;
                // Limb 0 has no child material set; limb 3's child is taken as the right forearm
                // that holds the weapon.
                if (i > 0 && limb.GetChild(0) != null)
                {
                    limb.GetChild(0).GetComponent<Renderer>().material = bodyMat;
                }

                if (i == 3)
                {
                    rightForearm = limb.GetChild(0);
                }
            }
        }

        mesh.localScale = new Vector3(1, Random.Range(0.95f, 1.05f), 1);

        Renderer _headRend = head.GetComponent<Renderer>();
        _headRend.material = headMat;

        if(hat.GetComponent<Renderer>() !=null)
        {
            Renderer _hatRend = hat.GetComponent<Renderer>();
            _hatRend.material = hatMat;
        }

        _bodyRend.material = bodyMat;
    }

    /// <summary>
    /// Calcula a próxima movimentação aleatória do civil, de acordo com os atributos definidos.
    /// </summary>
    void NextMove()
    {
        if (Game.manager.hasStarted == true && Game.manager.isPaused == false && lifeCount > 0 && gameObject.activeSelf)
        {
            int direction = Random.Range(1, 5);
            Vector3 curPlayer = Character.controller.currentPlayerTile;

            // An alerted wanted civilian only turns to face the player when they share a row or
            // column, and does not move.
            if (alert && wanted)
            {
                if (curPlayer.x == currentCivilianTile.x || curPlayer.z == currentCivilianTile.z)
                {
                    if (curPlayer.x == currentCivilianTile.x)
                    {
                        if (curPlayer.z > currentCivilianTile.z)
                        {
                            StartCoroutine(Rotate(rotateBack));
                        }
                        else
                        {
                            StartCoroutine(Rotate(rotateFront));
                        }
                    }
                    else
                    {
                        if (curPlayer.x > currentCivilianTile.x)
                        {
                            StartCoroutine(Rotate(rotateLeft));
                        }
                        else
                        {
                            StartCoroutine(Rotate(rotateRight));
                        }
                    }
                }
            }
            else
            {
                if (direction == 1)
                {
                    randomDirection = moveRight;
                    StartCoroutine(Rotate(rotateRight));

                }
                else if (direction == 2)
                {
                    randomDirection = moveLeft;
                    StartCoroutine(Rotate(rotateLeft));
                }
                else if (direction == 3)
                {
                    randomDirection = moveFront;
                    StartCoroutine(Rotate(rotateFront));
                }
                else if (direction == 4)
                {
                    randomDirection = moveBack;
                    StartCoroutine(Rotate(rotateBack));
                }

                StartCoroutine(MoveTo((currentCivilianTile + randomDirection)));
            }
        }
    }

    /// <summary>
    /// Plota as movimentações dos civis e define os estados do personagem (em movimento, parado, caído).
    /// </summary>
    /// <param name="newPosition">Tile de destino.</param>
    IEnumerator MoveTo(Vector3 newPosition)
    {
        // The move starts a quarter interval after the turn begins, so rotation leads.
        yield return new WaitForSeconds(movementInterval / 4);

        if (!Game.manager.isPaused)
        {
            lastCivilianTile = currentCivilianTile; //Mantém a última posição do civil.

            if (canMove)
            {
                if (lifeCount > 0)
                {
                    if (!desperate)
                    {
                        if (shouldMove)
                        {
                            anim.SetTrigger("walk"); //Informa ao animator que a animação de movimento deve ser chamada.
                        }
                    }
                    else
                    {
                        anim.SetTrigger("run");
                    }
                }

                if (lifeCount <= 0)
                {
                    anim.SetTrigger("fall"); //Informa ao animator que a animação de queda deve ser chamada.
                }

                // The old tile is freed only once the new one is free, so a blocked civilian keeps
                // its tile.
                if (level.isTileFree(newPosition, true) == true && shouldMove)
                {
                    level.MakeTileFree(lastCivilianTile);

                    currentCivilianTile = newPosition;

                    if (lifeCount > 0)
                    {
                        Level.manager.freeTiles.Remove(currentCivilianTile);
                        // Exact position equality ends the loop; MoveTowards lands exactly on the
                        // target when the remaining distance is within one step.
                        while ((transform.position) != (newPosition))
                        {
                            yield return 0;
                            transform.position = Vector3.MoveTowards(transform.position, newPosition, movementSpeed * Time.deltaTime);

                        }

                    }
                    else
                    {
                        anim.SetTrigger("fall"); //Personagem blockeado ou não pode andar
                    }

                    if (lifeCount <= 0)
                    {
                        anim.SetTrigger("fall"); //Informa ao animator que a animação de queda deve ser chamada.
                    }

                }
            }
        }
    }

    /// <summary>
    /// Plota a rotação do civil, em suas estapas de coordenadas.
    /// </summary>
    /// <param name="newRotation">Posição de rotação.</param>
    IEnumerator Rotate(Vector3 newRotation, int shootDir = 0, bool move = false)
    {
        if (Game.manager.isPaused == false && lifeCount > 0 && canMove && shouldRotate)
        {
            rotation = newRotation;

            // rotationSpeed is scaled by 500, so 20 gives 10000 degrees per second, which turns in
            // about one frame.
            while ((mesh.transform.rotation) != Quaternion.Euler(rotation))
            {
                yield return 0;
                mesh.transform.rotation = Quaternion.RotateTowards(mesh.transform.rotation, Quaternion.Euler(rotation), rotationSpeed * 500 * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Lida com o tiro do jogador: alerta o civil foragido e diminui sua vida.
    /// </summary>
    public void TakeDamage(int damageAmount)
    {
        if (immortal == false)
        {
            int isDead = 0;

            // The first hit on a wanted civilian arms them with a revolver and moves them every
            // 0.05 s.
            if (wanted)
            {
                ShowAlertSign();
                alert = true;
                hat.gameObject.SetActive(false);
                movementInterval = 0.05f;
                canMove = true;
                shouldMove = true;

                rightWeapon = Instantiate(Weapons.manager.revolvers[1], rightForearm);
                rightWeapon.name = "right_weapon";
                anim.runtimeAnimatorController = animatorController[1];

            }


            Transform inter = null;

            if (isInside)
            {
                inter = Level.manager.currentInterior;
            }

            // lifeCount is only reduced while positive, so further hits on a dead civilian still
            // drop blood but call Die again.
            if (lifeCount > 0)
            {
                lifeCount -= damageAmount;
            }

            if (lifeCount <= 0)
            {
                Die();

                isDead = 1;
            }

            Level.manager.DropBlood(currentCivilianTile, isDead, inter);

            // Only civilians that started with more than one life and survive the hit turn into
            // enemies.
            if (initialLifeCount > 1 && lifeCount > 0)
            {
                BecomeEnemy();
            }
        }
    }

    void BecomeEnemy()
    {
        // State is copied into the Enemy component on the same object before this script removes
        // itself.
        Enemy change = GetComponent<Enemy>();
        change.innocent = true;
        change.isInside = isInside;
        change.lifeCount = lifeCount;
        change.lastEnemyTile = lastCivilianTile;
        change.currentEnemyTile = currentCivilianTile;

        if (wanted)
        {
            change.wanted = true;
        }

        change.enabled = true;
        becameEnemy = true;
        gameObject.tag = "Enemy";
        // Destroy runs at end of frame, so OnDisable then sees becameEnemy set and does not
        // destroy the whole object.
        Destroy(this);
    }

    /// <summary>
    /// Inicia as ações de morrer do personagem e libera o tile antes ocupado.
    /// </summary>
    void Die()
    {
        if (isInside == false)
        {
            // Outdoor bodies are re-parented to the last module, so they stay with that level
            // section.
            transform.parent = Level.manager.lastModule;
        }

        Level.manager.targetList.Remove(transform);

        level.MakeTileFree(currentCivilianTile);

        if (female == false)
        {
            Audio.manager.Play("death");
        }
        else
        {
            Audio.manager.Play("wDeath01");
        }

        anim.SetTrigger("fall"); //Informa ao animator que a animação de queda deve ser chamada.

        if (wanted)
        {
            Audio.manager.Play("mexicanSecondChance");
            StartCoroutine(Wanted.manager.WantedKilled());
        }

        if(isInside == false)
        {
            enabled = false;
        }

    }

    public void GetDesperate()
    {
        // Only single-life civilians panic when shooting starts.
        if (initialLifeCount == 1)
        {

            // calmForever lasts only while the level count stays the one saved in CalmDown; on a
            // later level it is cleared and panic can return.
            if (Level.manager.levelCount != lastLevel)
            {
                calmForever = false;
            }

            if (lifeCount > 0 && !calmForever)
            {
                desperate = true;
                movementInterval = 0.25f;

                // Only civilians within 6 tiles along z may cry, with a one in three chance, once
                // until calmed.
                if (Mathf.Abs(Character.controller.currentPlayerTile.z - currentCivilianTile.z) < 6)
                {

                    int randomNumber = Random.Range(0, 3);

                    if (canCry && randomNumber == 0)
                    {
                        Invoke("Cry", Random.Range(0.1f, 0.75f));
                        canCry = false;
                    }
                }

            }
        }
    }

    void CalmDown()
    {
        if (lifeCount > 0 && !calmForever && desperate)
        {
            lastLevel = Level.manager.levelCount;

            desperate = false;
            calmForever = true;
            movementInterval = 1.25f;
            anim.SetTrigger("idle");
            canCry = true;
        }
    }

    void Cry()
    {
        if (female)
        {
            Audio.manager.Play("wScared");
        }
        else
        {
            Audio.manager.Play("scared");
        }
    }

    void Exit()
    {
        level.civilians.Remove(this);
        if (!becameEnemy)
        {
            level.targetList.Remove(transform);
        }
    }

    public void ShowAlertSign()
    {
        // The sign and sound play once per civilian.
        if (alertRing)
        {
            alertSign.SetActive(true);
            if (wanted)
            {
                Audio.manager.Play("alert");
                emoji = ObjectPool.manager.scaredEmojis[0];
            }
            if (onToilet)
            {
                emoji = ObjectPool.manager.toiletEmojis[1];
            }
            if (alertSign.transform.childCount > 1)
            {
                alertSign.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = emoji;
            }
            alertRing = false;
        }

    }
}
