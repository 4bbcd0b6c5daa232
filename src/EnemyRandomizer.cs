/*
 * On Awake, when the group has more than three children and karma is below 5, hides every child
 * and re-enables a random set: 2 before checkpoint 3, 3 for checkpoints 3 to 6, and all of them
 * from 7. Otherwise the children keep their scene state.
 */
using UnityEngine;

public class EnemyRandomizer : MonoBehaviour
{
    private int quantityToEnable;

    private void Awake()
    {
        var checkpoint = Level.manager.checkpointLevel;

        int totalChilds = transform.childCount;

        if (totalChilds > 3 && Level.manager.karma < 5) {

            for (int i = 0; i < totalChilds; i++) {
                transform.GetChild(i).gameObject.SetActive(false);
            }

            if (checkpoint < 3) {
                quantityToEnable = 2;
            } else if (checkpoint >= 3 && checkpoint < 7) {
                quantityToEnable = 3;
            } else if (checkpoint >= 7) {
                quantityToEnable = totalChilds;
            }

            // Starting at 0 keeps child 0 off the first pick, and skipping active children means
            // each pick enables a new one.
            int lastRandom = 0;
            for (int j = 0; j < quantityToEnable; j++) {
                int random = Random.Range(0, totalChilds);
                while (random == lastRandom || transform.GetChild(random).gameObject.activeSelf) {
                    random = Random.Range(0, totalChilds);
                }
                lastRandom = random;
                transform.GetChild(random).gameObject.SetActive(true);
            }
        }
    }

}
