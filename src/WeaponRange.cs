/*
 * Shows the player's weapon range in this object's Text once, on start.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponRange : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GetComponent<Text>().text = "Weapon range: " + Character.controller.weaponRange;
    }
}
