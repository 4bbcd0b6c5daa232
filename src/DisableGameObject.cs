/*
 * Deactivates whichever GameObject is passed to DisableThis.
 */
using UnityEngine;

public class DisableGameObject : MonoBehaviour
{

    public void DisableThis(GameObject objectToDisable)
    {
        objectToDisable.SetActive(false);
    }

}
