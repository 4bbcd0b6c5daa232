/*
 * Decides on start whether a person sits hidden in this toilet. If so, it builds an inactive child
 * holding a Spawn set to an enemy or a civilian that neither moves nor rotates. Breaking the
 * toilet activates that child, or else returns the tile to the level's free positions. Either way,
 * the toilet leaves the target list. While someone is inside, a repeating check plays a fart sound
 * whenever the player's tile is within 4 units.
 */
using System.Collections.Generic;
using UnityEngine;

public class Toilet : MonoBehaviour
{
    private GameObject gun;
    private GameObject person;
    private GameObject characterSpawn;
    private Animator anim;
    bool canFart;

    private void Awake()
    {
        gun = transform.GetChild(0).gameObject;
        anim = GetComponent<Animator>();
    }

    void Start()
    {
        // Range(0, 2) yields 0 or 1. Tutorial level 4, or a karma of 5 or more, forces 0, so a
        // person is always seated.
        int chanceSpawn = Random.Range(0, 2); //Chance 50 & 50 de ter uma pessoa
        if (Level.manager.tutorialLevel == 4 || Level.manager.karma >= 5)
        {
            chanceSpawn = 0;
        }
        if (chanceSpawn == 0)
        {
            SortPerson();
        }
        else
        {
            gun.SetActive(false); //Desabled a chance de ter arma.
        }

    }

    public void SortPerson()
    {
        // On a second call the child already exists and is destroyed instead. Another fart timer
        // is still started below.
        if (characterSpawn == null)
        {
            characterSpawn = new GameObject();
            characterSpawn.name = "SatPerson";
            characterSpawn.transform.parent = transform;
            characterSpawn.transform.position = transform.position;
            characterSpawn.transform.eulerAngles = transform.eulerAngles;
            characterSpawn.SetActive(false);
            Spawn spawn = characterSpawn.AddComponent<Spawn>();
            spawn.onToilet = true; //Desabilita parte dos efeitos para esta instância do spawn
            spawn.shouldMove = false;
            spawn.shouldRotate = false;


            int randomPerson = Random.Range(0, 2); //Codigo recebe 0 ou 1
            if (Level.manager.tutorialLevel == 4)
            {
                randomPerson = 1;
            }
            if (randomPerson == 0)
            {
                spawn.ObjectToSpawn = SpawnObjects.enemy;
            }
            else
            {
                // Only an enemy leaves the gun child as it was. A civilian always hides it.
                gun.SetActive(false); //Desabled a chance de ter arma.
                spawn.ObjectToSpawn = SpawnObjects.civilian;
            }
            canFart = true;
        }
        else
        {
            Destroy(characterSpawn);
        }
        InvokeRepeating("Fart", Random.Range(2f, 4f), Random.Range(2f, 4f));
    }

    public void Break()
    {
        Audio.manager.Play("woodHit");
        Audio.manager.Play("box");
        anim.SetTrigger("break");
        if (characterSpawn != null)
        {
            Audio.manager.Play("wScared01");
            // The child was kept inactive from its creation until now, when the toilet breaks.
            characterSpawn.SetActive(true);
            Achievements.Unlock("ACHIEVEMENT_ID_SECRET_TOILET", "Anyone in?");
        }
        else
        {
            // With nobody inside, the broken toilet's tile becomes a free position.
            Level.manager.freeTiles.Add(transform.position);
        }
        Level.manager.targetList.Remove(transform);
        canFart = false;
        if (Level.manager.tutorialLevel == 4) //Adicionado no segundo Nível Tutorial
        {
            MainUI.manager.windowTutorial01.SetActive(true);
            Invoke("HideTutorialBox", 4f);
        }
    }

    /// <summary>
    /// Efeito sonoro que intriga o player caso tenha uma pessoa sentada na
    /// privada
    /// </summary>
    private void Fart()
    {
        if (canFart && Vector3.Distance(Character.controller.currentPlayerTile, transform.position) < 4f)
        {
            Audio.manager.Play("fart");
        }
    }
    private void HideTutorialBox()
    {
        MainUI.manager.windowTutorial01.SetActive(false);
    }
}
