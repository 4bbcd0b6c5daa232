/*
 * Deactivates its own GameObject the given number of seconds after each time it is enabled.
 */
using UnityEngine;

// Disable gameObject after defined secs
public class DisableOnTime : MonoBehaviour
{

    public bool playAnimationOnChild;
    public string animationClipName;
    public float seconds = 3;
   
    void OnEnable()
    {
        Invoke("Disable", seconds);
    }
    void Disable()
    {
        gameObject.SetActive(false);
    }

}
