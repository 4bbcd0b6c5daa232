using UnityEngine;

/// <summary>
/// Adds each child position of this module to the level's free tiles while the module is active,
/// and withdraws them when it is disabled.
/// </summary>
public class ModuleTilesManager : MonoBehaviour
{
    int count;

    void Start()
    {
        SetTiles();
    }

    void OnEnable()
    {
        SetTiles();
    }

    //Adiciona todas as tiles da lista do módulo na lista de tiles da cena
    void SetTiles()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Vector3 pos = transform.GetChild(i).position;

            // OnEnable runs before Start on first activation, so SetTiles runs twice; the check
            // keeps each position in the list once.
            if (!Level.manager.freeTiles.Contains(transform.GetChild(i).position))
            {
                Level.manager.freeTiles.Add(pos); 
            }
        }
    }

    //Remove todas as tiles da lista do módulo da lista de tiles da cena
    void OnDisable()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Vector3 pos = transform.GetChild(i).position;

            // List removal matches exact Vector3 values and takes out one entry per call.
            Level.manager.freeTiles.Remove(pos);
        }
    }

    //Desenha um gizmo na cena para facilitar a construção
    void OnDrawGizmos()
    {
        Gizmos.color = GizmoManager.tile;

        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<Tile>() == null)
            {
                Gizmos.DrawMesh(Resources.Load<Mesh>("TileGizmo"), new Vector3(transform.GetChild(i).position.x,
                    transform.GetChild(i).position.y,
                    transform.GetChild(i).transform.position.z));
            }
        }
    }
}
