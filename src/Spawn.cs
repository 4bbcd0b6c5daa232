using UnityEngine;

/// <summary>
/// Spawn point in a level module. Each time it is enabled it places the object that ObjectToSpawn
/// names, taken from the ObjectPool prefabs, on its own tile as its child, and registers it with
/// the level: what can be hit joins targetList and takes its tile, loot joins lootInScene. Traps,
/// small animals and the gold chest register themselves.
/// </summary>
public class Spawn : MonoBehaviour
{
    public SpawnObjects ObjectToSpawn;
    public bool onToilet;
    public bool shouldMove = true;
    public bool shouldRotate = true;

    void OnEnable()
    {
        Transform prefab = SpawnPrefab();
        if (prefab == null)
        {
            return;
        }

        Transform spawned = ObjectPool.manager.instantiate(prefab, transform.position, transform.eulerAngles);
        spawned.parent = transform;

        // Enemy and Civilian read these in Start, which runs after this.
        Enemy enemy = spawned.GetComponent<Enemy>();
        if (enemy != null)
        {
            enemy.onToilet = onToilet;
            enemy.shouldMove = shouldMove;
            enemy.shouldRotate = shouldRotate;
        }
        Civilian civilian = spawned.GetComponent<Civilian>();
        if (civilian != null)
        {
            civilian.onToilet = onToilet;
            civilian.shouldMove = shouldMove;
            civilian.shouldRotate = shouldRotate;
        }

        Animal animal = spawned.GetComponent<Animal>();
        bool smallAnimal = animal != null && !animal.coyote && !animal.cow;
        if (spawned.tag == "Loot")
        {
            Level.manager.lootInScene.Add(spawned);
        }
        else if (spawned.GetComponent<Trap>() == null && !smallAnimal)
        {
            Level.manager.freeTiles.Remove(spawned.position);
            if (spawned.GetComponent<GoldChest>() == null)
            {
                Level.manager.targetList.Add(spawned);
            }
        }
    }

    Transform SpawnPrefab()
    {
        ObjectPool pool = ObjectPool.manager;
        switch (ObjectToSpawn)
        {
            case SpawnObjects.enemy: return pool.enemy;
            case SpawnObjects.civilian: return pool.civilian;
            case SpawnObjects.banker: return RandomPrefab(pool.bankers);
            case SpawnObjects.trap: return RandomPrefab(pool.traps);
            case SpawnObjects.loot: return pool.loot[0];
            case SpawnObjects.animal: return RandomPrefab(pool.animals);
            case SpawnObjects.box: return pool.box;
            case SpawnObjects.cactus: return pool.cactus;
            case SpawnObjects.goldNugget: return pool.goldNugget;
            case SpawnObjects.goldChest: return pool.goldChest;
            case SpawnObjects.piano: return pool.piano;
            case SpawnObjects.rock: return pool.rock;
            case SpawnObjects.toilet: return pool.toilet;
            case SpawnObjects.tnt: return pool.tnt;
            case SpawnObjects.well: return pool.well;
            case SpawnObjects.pumpkin: return pool.pumpkin;
            case SpawnObjects.gravestone: return pool.gravestone;
            case SpawnObjects.deadTree: return pool.deadTree;
            default: return null;
        }
    }

    Transform RandomPrefab(Transform[] prefabs)
    {
        return prefabs[Random.Range(0, prefabs.Length)];
    }
}
