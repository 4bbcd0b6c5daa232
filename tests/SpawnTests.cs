/*
 * Drives play to the first fight and checks that each spawn point holding a child has listed it as
 * a target and taken its tile, then hunts one enabled enemy and expects it gone from the targets
 * with no lives left.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpawnTests
{
    [Fact]
    public void SpawnPointsPutTheirObjectsOnTheirTilesAsTargetsThatTakeTheTile()
    {
        Play.ToFirstFight();
        Spawn[] spawns = Engine.FindAll<Spawn>().Where(s => s.transform.childCount > 0).ToArray();
        Assert.NotEmpty(spawns);
        foreach (Spawn spawn in spawns)
        {
            Transform placed = spawn.transform.GetChild(0);
            Assert.Contains(placed, Level.manager.targetList);
            // Enemies and civilians are checked by their recorded tile; anything else by its
            // position.
            Vector3 tile = placed.GetComponent<Enemy>() != null ? placed.GetComponent<Enemy>().currentEnemyTile : placed.GetComponent<Civilian>() != null ? placed.GetComponent<Civilian>().currentCivilianTile : placed.position;
            Assert.DoesNotContain(tile, Level.manager.freeTiles);
        }
        // First throws, failing the test, if no spawn placed an enabled enemy.
        Enemy enemy = spawns.Select(s => s.transform.GetChild(0).GetComponent<Enemy>()).First(e => e != null && e.enabled);
        Assert.Same(enemy.transform.parent.gameObject, enemy.spawner);
        Play.Hunt(t => t == enemy.transform);
        Assert.DoesNotContain(enemy.transform, Level.manager.targetList);
        Assert.Equal(0, enemy.lifeCount);
    }
}
