using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TileStatus : MonoBehaviour
{
    [Header("Tile type")]
    /// <summary>
    /// Isto leva o primeiro tile a ter uma posição para guardar o jogador quando
    /// ele morre na anterior
    /// </summary>
    public bool firstTile;

    public bool lastTile;

    public bool blockedTile;

    /// <summary>
    /// Há uma chance de utilizar este tile para
    /// levar um jogador a uma nova cidade aleatória
    /// </summary>
    [Header("Possible Destinations")]
    public bool city;
    public bool mine;
    public bool desert;
    public bool canyon;
    public bool ranch;
    public bool cemetery;

    public static bool hadCemetery;
    private int turnsWithoutCemetery;

    #region CONTROLE DE TILES
    private void OnEnable()
    {
        // The 0.1 s delay gives Level.manager time to exist, because SetTile writes into its tile
        // lists.
        Invoke("SetTile", 0.1f);
    }

    public void SetTile()
    {
        if (!blockedTile)
        {
            // freeTiles is keyed by world position, so a tile that moves after this call leaves a
            // stale entry behind.
            Level.manager.freeTiles.Add(transform.position);
        }
        else
        {
            Level.manager.freeTiles.Remove(transform.position);
        }
        if (lastTile)
        {
            // The last tile is never free. NPCs may not spawn on it or on its shadow one unit
            // toward -z (Vector3.back).
            Level.manager.lastTile.Add(transform);
            Level.manager.freeTiles.Remove(transform.position);
            Vector3 shadowTile = transform.position + Vector3.back;
            //Não é para spawnar inimigos na ultima e em sua sombra
            Level.manager.NPCforbiddenTiles.Add(transform.position);
            Level.manager.NPCforbiddenTiles.Add(shadowTile);
        }
        if (firstTile)
        {
            // Only one first-tile position is kept, so if several tiles are marked firstTile, the
            // last one whose SetTile runs wins.
            Level.manager.firstTilePosition = transform.position;
            Level.manager.NPCforbiddenTiles.Add(transform.position); //Adiciona o outro a lista de blockados.
                                                                     //Não tinha isso antes e dava muito ruim.
        }
    }
    #endregion

    #region DEFINIÇÕES DE TEMA

    /// <summary>
    /// Define se o próximo tema será cemitério, deserto ou cidade, levando isto em conta:
    /// 1 - Caso tenha acontecido o nv cemitério antes, existe uma chance em 15 de acontecendo o nv Cemitério aqui-> será utilizado o cemitério.
    /// 2 - Caso seja o primeiro nv cemitério/ nv cemitério normal, existe uma chance em 3 deste ser um nv Cemitério!
    /// </summary>
    public void SetNewTheme()
    {
        // In the tutorial, hasCemetery stays 0, so the cemetery branch below is always taken.
        int hasCemetery = 0; //Inicializa como zero, para caso seja o tutorial
        if (!Level.manager.tutorial) //Caso NÃO seja o tutorial, terá uma escolha random.
        {
            if (!hadCemetery) //Um em cada 3
            {
                // Random.Range with ints excludes the upper bound, so 0 comes up 1 time in 3 here
                // and 1 time in 15 after a cemetery has occurred.
                hasCemetery = Random.Range(0, 3);
            }
            else //Tendo tido um cemitério antes, o verdadeiro nv cemitério dará as caras.
            {
                hasCemetery = Random.Range(0, 15); //Nv cemitério: 1 em 15
            }
        }
        if (hasCemetery == 0)
        {
            Level.manager.newCity = false;
            Level.manager.newMine = false;
            Level.manager.newDesert = false;
            Level.manager.newCemetery = true;
            Level.manager.newRanch = false;
            Level.manager.newCanyon = false;
            // hadCemetery is static, so it survives across levels and tiles; once set, it is never
            // cleared in this class.
            hadCemetery = true;
        }
        else
        {
            // Outside a cemetery roll, the destination flags configured on this tile are copied as
            // they are.
            Level.manager.newCity = city;
            Level.manager.newMine = mine;
            Level.manager.newDesert = desert;
            Level.manager.newCemetery = cemetery;
            Level.manager.newRanch = ranch;
            Level.manager.newCanyon = canyon;
        }

    }
    #endregion

    #region GIZMOS
    void OnDrawGizmos()
    {
        // When none of the flags is set, the cube uses whatever Gizmos.color was left by the
        // previous draw.
        if (firstTile)
        {
            Gizmos.color = GizmoManager.firstTile;
        }
        else if (lastTile)
        {
            Gizmos.color = GizmoManager.lastTile;
        }
        else if (blockedTile)
        {
            Gizmos.color = GizmoManager.blockedTile;
        }
        Gizmos.DrawCube(transform.position + new Vector3(0, .5f, 0), new Vector3(1, 1, 1));
    }
    #endregion
}
