/*
 * Turns on this object's MeshRenderer when gameStarted fires, listening only while the object is
 * enabled.
 */
using UnityEngine;

public class TutorialText : MonoBehaviour
{

    private void OnEnable()
    {
        GameEvents.gameStarted += ShowText;
    }

    private void OnDisable()
    {
        GameEvents.gameStarted -= ShowText;
    }

    void ShowText()
    {
        GetComponent<MeshRenderer>().enabled = true;
    }
}
