/*
 * Holds two leaderboard ids and submits a score to one through Unity's Social API, logging a teal
 * line only when the platform reports success, so a failure stays silent.
 */
using UnityEngine;

/// <summary>
/// Leaderboard ids and score submission to the platform.
/// </summary>
public static class Leaderboards
{
    public static string levels = "LEADERBOARD_ID_LEVELS";
    public static string bandits = "LEADERBOARD_ID_BANDITS";

    public static void SubmitScore(string leaderboardId, long score)
    {
        Social.ReportScore(score, leaderboardId, (bool success) =>
        {
            if (success)
            {
                Debug.Log("<color=teal>Score " + score + " submitted</color>");
            }
        });
    }
}
