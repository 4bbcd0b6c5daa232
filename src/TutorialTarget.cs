/*
 * Counts a tutorial dummy as an enemy and a target on start. Fall plays its hit animation, removes
 * it from the target list and frees its tile.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialTarget : MonoBehaviour
{

    void Start()
    {
        Level.manager.enemyCount++;
        Level.manager.targetList.Add(transform);
    }

    /// <summary>
    /// Faz o boneco cair quando acertado
    /// </summary>
    public void Fall()
    {
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(0).GetComponent<Animator>().SetTrigger("hit");
        Level.manager.targetList.Remove(transform);
        Level.manager.freeTiles.Add(transform.position);
        // enemyCount is not lowered here, so the gates open only once other code has brought it to
        // zero or below. On tutorial level 2, a hint window then shows for 3.5 seconds.
        if (Level.manager.enemyCount <= 0)
        {
            StartCoroutine(Level.manager.OpenGates());
            if(Level.manager.tutorialLevel == 2) //Nível em que a privada aparece
            {
                MainUI.manager.windowTutorial02.SetActive(true);
                Invoke("HideTutorialWindow", 3.5f);
            }
        }
    }

    private void HideTutorialWindow()
    {
        MainUI.manager.windowTutorial02.SetActive(false);
    }
}
