/*
 * Keeps the chest in the level only when a Heyzap rewarded ad is ready and
 * Game.manager.didOpenChest is false; otherwise its tile is freed and the chest is hidden.
 */
using UnityEngine;
using Heyzap; 

public class GoldChest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (HZIncentivizedAd.IsAvailable() && !Game.manager.didOpenChest)
        {
            Level.manager.goldChest = transform;
            Stats.manager.goldChestAvailable = true;
        } else
        {
            Level.manager.freeTiles.Add(transform.position);
            gameObject.SetActive(false);
        }
        
    }
}
