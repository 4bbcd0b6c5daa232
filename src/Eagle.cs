/*
 * Flies the eagle across the view once per Fly coroutine. The mesh is shown, placed three units
 * beyond the player's tile in z, mirrored in x by its target position and scale, moved each frame
 * until it arrives, then hidden.
 */
using UnityEngine;
using System.Collections;

public class Eagle : MonoBehaviour
{

    public static Eagle controller;

    Transform mesh;
    MeshRenderer meshRenderer;
    int flightCount = 0;
    float newPosition;
    float speed = 7.5f;

    void Awake()
    {
        controller = this;

        mesh = transform.GetChild(0);
        meshRenderer = mesh.GetComponent<MeshRenderer>();
    }


    public IEnumerator Fly()
    {
        meshRenderer.enabled = true;
        mesh.transform.position = new Vector3(mesh.transform.position.x, mesh.transform.position.y, Character.controller.currentPlayerTile.z + 3);
        Audio.manager.Play("eagle");
        // Invert X
        Vector3 thisPosition = mesh.transform.position;
        Vector3 thisScale = mesh.transform.localScale;

        Vector3 newPosition = thisPosition;
        newPosition.x *= -1;
        Vector3 newScale = thisScale;
        newScale.x *= -1;
        mesh.transform.localScale = newScale;
        // MoveTowards never overshoots, so the loop ends exactly at the target. For example, going
        // from x = -10 to 10 at 7.5 units per second takes about 2.7 seconds.
        while (mesh.transform.position != newPosition)
        {
            yield return 0;
            mesh.transform.position = Vector3.MoveTowards(mesh.transform.position, newPosition, speed * Time.deltaTime);
        }
        meshRenderer.enabled = false;
        flightCount++;
    }


}
