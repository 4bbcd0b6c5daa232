/*
 * Shared colors for editor gizmos that mark tile states. Color32 channels run from 0 to 255 and
 * convert to Color's 0 to 1 range, so an alpha of 125 is about 0.49, roughly half transparent.
 */
using UnityEngine;

public static class GizmoManager
{
    public static Color checkGreen = new Color32(113, 217, 89, 255);

    public static Color tile = new Color32(255, 245, 215, 255);
    public static Color darkTile = new Color32(200, 200, 175, 255);

    public static Color firstTile = new Color32(125, 255, 0, 125);
    public static Color lastTile = new Color32(125, 255, 0, 125);
    public static Color doorTile = new Color32(0, 125, 255, 125);

    public static Color busyTile = new Color32(255, 0, 0, 125);
    public static Color blockedTile = new Color32(255, 0, 0, 175);

}
