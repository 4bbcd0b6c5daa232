/*
 * Marks one step of the tutorial path. On start it registers itself as Tutorial's current arrow.
 * When passed, it can open the level gates, then hides itself and shows the next arrow unless it
 * is the last.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour //Diferente de WorldSpaceUI
{
    public bool openLevelGates;
    public bool lastArrow;
    public GameObject nextArrow;
    public string animationClip = string.Empty;

    private void Start()
    {
        Tutorial.controller.nextArrow = transform;
    }
    
    public void Passed()
    {
        if(openLevelGates)
        {
            Debug.Log("Abrindo portões por seta");
            Level.manager.OpenGatesEvent();
        }
        if (!lastArrow)
        {
            gameObject.SetActive(false);
            nextArrow.SetActive(true);
        }
        else
        {
            Debug.Log("Last arrow!");
        }
    }
}
