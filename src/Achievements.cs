using UnityEngine;

/// <summary>
/// Reports achievement progress to the platform that PlayGamesPlatform.Activate set up. The
/// progress is a percentage; 100 unlocks the achievement.
/// </summary>
public static class Achievements
{
    public static void Unlock(string achievementId, string description = null, float progress = 100)
    {
        Social.ReportProgress(achievementId, progress, (bool success) =>
        {
            if (success)
            {
                Debug.Log("<color=teal>Achievement: " + (description ?? achievementId) + " (" + progress + "%)</color>");
            }
        });
    }
}
