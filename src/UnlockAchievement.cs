/*
 * Unlocks the configured achievement when the object is enabled, when it is disabled, or both,
 * depending on the two flags.
 */
using UnityEngine;

public class UnlockAchievement : MonoBehaviour
{
    public string achievementId;
    public string log;
    public bool onDisable;
    public bool onEnable = true;


    // Use this for initialization
    void OnEnable()
    {
        if (onEnable)
        {
            Achievements.Unlock(achievementId, log);
        }
    }

    void OnDisable()
    {
        // The sniper achievement is handled separately: on disable it unlocks only when chosenChar
        // is 2 or 20.
        if (onDisable && achievementId != "ACHIEVEMENT_ID_SNIPER")
        {
            Achievements.Unlock(achievementId, log);
        }
        if (onDisable && achievementId == "ACHIEVEMENT_ID_SNIPER")
        {
            if (Character.controller.chosenChar == 2 || Character.controller.chosenChar == 20) //Somente billy, e cowboy team pode completar o achievement
            {
                Achievements.Unlock(achievementId, log);
            }
        }
    }
}
