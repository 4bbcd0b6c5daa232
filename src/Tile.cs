/*
 * On start, places a pooled ground tile at this object's position and picks its material from the
 * level's current theme. typeA tiles use index 0 of the theme's material array, and other tiles
 * use index 1. Blocked tiles also take their position out of the level's free positions. In the
 * editor, gizmos draw the tile shape, plus a cube over blocked tiles.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tile : MonoBehaviour
{
    [Tooltip("Dark tile")]
    public bool typeA;

    public bool blockedTile;

    void Start()
    {
        if (blockedTile)
        {
            Level.manager.freeTiles.Remove(transform.position);
        }
        ObjectPool op = ObjectPool.manager;
        Level l = Level.manager;
        Transform nTile = op.request(op.tile, transform.position, Vector3.zero);
        // Sand is the fallback. Any theme other than 2, 4, 5 or 6 keeps sandGrounds, so theme 3 on
        // a typeA tile stays sandGrounds[0] and on the other type becomes sandGrounds[1].
        Material tileMaterial = l.sandGrounds[0];
        if (typeA)
        {
            if (l.newModuleTheme == 2)
            {
                tileMaterial = l.earthGrounds[0];
            }
            if (l.newModuleTheme == 4)
            {
                tileMaterial = l.redGrounds[0];
            }
            if (l.newModuleTheme == 5)
            {
                tileMaterial = l.grassGrounds[0];
            }
            if (l.newModuleTheme == 6)
            {
                tileMaterial = l.nightSandGrounds[0];
            }
        }
        else
        {
            if (l.newModuleTheme == 2)
            {
                tileMaterial = l.earthGrounds[1];
            }
            else if (l.newModuleTheme == 4)
            {
                tileMaterial = l.redGrounds[1];
            }
            else if (l.newModuleTheme == 5)
            {
                tileMaterial = l.grassGrounds[1];
            }
            else if (l.newModuleTheme == 6)
            {
                tileMaterial = l.nightSandGrounds[1];
            }
            else
            {
                tileMaterial = l.sandGrounds[1];
            }
        }
        // The material goes on the pooled tile's Renderer, not on this object.
        nTile.GetComponent<Renderer>().material = tileMaterial;
    }

    /// <summary>
    /// Gizmos para ajudar a visualizar o mapa
    /// </summary>
    void OnDrawGizmos()
    {
        if (typeA)
        {
            Gizmos.color = GizmoManager.darkTile;
        }
        else
        {
            Gizmos.color = GizmoManager.tile;
        }
        // The mesh is loaded from Resources again on every gizmo draw.
        Gizmos.DrawMesh(Resources.Load<Mesh>("TileGizmo"),
            new Vector3(transform.position.x, transform.position.y, transform.position.z),
            Quaternion.identity, new Vector3(1, 1, 1));
        if (blockedTile)
        {
            Gizmos.color = GizmoManager.blockedTile;
            Gizmos.DrawCube(transform.position + new Vector3(0, .5f, 0), new Vector3(1, 1, 1));
        }
    }
}
