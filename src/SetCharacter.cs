using UnityEngine;

/// <summary>
/// Marks the selected character as current.
/// </summary>
public class SetCharacter : MonoBehaviour {

    public void SetCurrent()
    {
        // Stores -1 when the random pick is active; Start of SelectCharacter treats any negative
        // value as random.
        PlayerPrefs.SetInt("chosenChar", SelectCharacter.selectedCharacter);
    }

}
