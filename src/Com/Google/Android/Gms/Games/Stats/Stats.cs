/*
 * Declares player statistics as metric getters, a result that wraps them, and a loader that takes
 * a client and a flag and returns a pending result.
 */
using Com.Google.Android.Gms.Common.Api;
using uei = UnityEngine.AndroidJavaObject;

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats
    {
        float getAverageSessionLength();
        float getChurnProbability();
        int getDaysSinceLastPlayed();
        int getNumberOfPurchases();
        int getNumberOfSessions();
        float getSessionPercentile();
        float getSpendPercentile();
        float getSpendProbability();
        float getHighSpenderProbability();
        float getTotalSpendNext28Days();
    }

    public interface Stats_LoadPlayerStatsResult : Result
    {
        PlayerStats getPlayerStats();
    }

    public interface Stats
    {
        /// <summary>
        /// The pending result's type argument is Stats_LoadPlayerStatsResultObject, not the
        /// Stats_LoadPlayerStatsResult interface above.
        /// </summary>
        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }
}
