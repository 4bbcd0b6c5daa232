/*
 * Writes 5 under the PlayerPrefs key "w23" on every start, replacing any stored value.
 */
using UnityEngine;

public class WeaponGiver : MonoBehaviour
{
    void Start()
    {
        PlayerPrefs.SetInt("w23", 5);
    }
}
