/*
 * Registers the level's gate with Level.manager on start and, when keepOpen is set, opens the
 * gates 1.25 seconds later and zeroes the enemy count.
 */
using UnityEngine;

public class GateController : MonoBehaviour
{
    public bool isDuel;
    public bool keepOpen;

    public Transform gate;
    
    // Start is called before the first frame update
    void Start()
    {
        Invoke("OpenGates", 1.25f);

        if (gate == null)
        {
            // Falls back to the first child when no gate was assigned in the inspector.
            gate = transform.GetChild(0);
        }
        Level.manager.levelGate = gate;

        if (isDuel) MainUI.manager.ShowDuelBanner();
    }

    void OpenGates()
    {
        if (keepOpen)
        {
            Level.manager.OpenGatesEvent();
            Level.manager.enemyCount = 0;
        }
    }
}
