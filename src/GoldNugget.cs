/*
 * A diggable nugget that swaps between child models as its life drops. When its life runs out, it
 * drops loot, records the dig and frees its tile.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.SimpleAndroidNotifications;

public class GoldNugget : MonoBehaviour
{
    private int lifeCount = 6;

    public void TakeDamage(int damageAmount = 1)
    {
        lifeCount -= damageAmount;

        // Stages change only when lifeCount lands exactly on 6, 4 or 2, or falls to 0 or below.
        // With the default damage of 1, the second hit shows child 1, the fourth hit shows child 2
        // and the sixth hit breaks the nugget.
        if (lifeCount == 6)
        {
            transform.GetChild(0).gameObject.SetActive(true);

        } else if (lifeCount == 4)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);

        } else if (lifeCount == 2)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(true);

        } else if (lifeCount <= 0)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
            transform.GetChild(3).gameObject.SetActive(true);

            Level.manager.DropLoot(transform.position, 2, 2);

            Achievements.Unlock("CgkIvvXpy9MQEAIQJw");
            Stats.manager.dugNuggets++;
            Events.Increment(Events.dugNuggets);

            Level.manager.freeTiles.Add(transform.position);
            Level.manager.targetList.Remove(transform);
        }

    }
}
