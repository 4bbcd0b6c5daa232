/*
 * Switches a building between its exterior and interior as the player goes through the door.
 * Entering darkens the scenario, shows the interior child, hides the exterior objects and turns
 * the exit arrow around; leaving reverses each step and restores the saved background color. Start
 * registers the door with Level.manager and marks the door's tile and its exit arrow's tile as
 * forbidden to NPCs.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public GameObject[] interior = new GameObject[1];
    public GameObject[] exterior = new GameObject[1];

    LayerMask defaulLayerMask = (LayerMask)~0;
    LayerMask interiorLayerMask = 1 << 9;
    LayerMask playerLayerMask = 1 << 8;
    Transform exitArrow;
    Vector3 exitArrowInitialRotation;
    // Use this for initialization
    void Start()
    {

        // save this location to forbidden areas
        Level.manager.doorTiles.Add(transform);
        Level.manager.NPCforbiddenTiles.Add(transform.position);
        exitArrow = transform.GetChild(2);
        exitArrowInitialRotation = exitArrow.eulerAngles;
        // Child 2 is the exit arrow; its position, taken at height 0, is also kept free of NPCs.
        Level.manager.NPCforbiddenTiles.Add(new Vector3(exitArrow.position.x, 0, exitArrow.position.z));
        // Set initial Value
        interior[0] = transform.GetChild(0).gameObject;
        exterior[0] = transform.GetChild(1).gameObject;
        interior[0].SetActive(false);
    }
    /// <summary>
    ///  true = Open Door
    ///  false = Close Door
    /// </summary>
    public void OpenDoor(bool open = true)
    {
        if (!open)
        {
            Character.controller.isInside = false;
            RotateArrow(true);
            Level.manager.isDark = false;
            Level.manager.ChangeScenarioColor(Level.manager.currentBackgroundColor, true);

            interior[0].SetActive(false);
            for (int i = 0; i < exterior.Length; i++)
            {
                if (exterior[i] != null)
                {
                    exterior[i].SetActive(true);
                }
            }
        }
        else
        {
            Character.controller.isInside = true;
            RotateArrow(false);
            Level.manager.isDark = true;
            Level.manager.ChangeScenarioColor(Color.black, true);


            interior[0].SetActive(true);
            Level.manager.currentInterior = interior[0].transform;
            for (int i = 0; i < exterior.Length; i++)
            {
                if (exterior[i] != null)
                {
                    exterior[i].SetActive(false);
                }
            }
        }
    }
    void RotateArrow(bool initialRotation = true)
    {
        if (initialRotation)
        {
            exitArrow.eulerAngles = exitArrowInitialRotation;
        }
        else
        {
            // While inside, the arrow is turned 180 degrees about y from its saved rotation;
            // leaving restores the saved angles.
            exitArrow.eulerAngles = new Vector3(exitArrowInitialRotation.x, exitArrowInitialRotation.y - 180, exitArrowInitialRotation.z);
        }

    }

    void OnDrawGizmos()
    {
        Gizmos.color = GizmoManager.doorTile;
        // The unit cube is raised by half its height so it sits on top of the tile.
        Gizmos.DrawCube(transform.position + new Vector3(0, 0.5f, 0), new Vector3(1, 1, 1));
    }

}
