/*
 * Names the platform events the game counts, each as a public static string id, and passes every
 * count to Google Play Games: Increment hands an id and a step count to the events client of the
 * shared PlayGamesPlatform instance.
 */
using GooglePlayGames;

/// <summary>
/// Platform events the game counts, and the ids it counts them under.
/// </summary>
public static class Events
{
    /// <summary>
    /// These ids are plain static fields, not const or readonly, so any code can reassign one, and
    /// Increment then sends whatever the field holds.
    /// </summary>
    public static string wantedPosters = "EVENT_ID_WANTED_POSTERS";
    public static string wonDuels = "EVENT_ID_WON_DUELS";
    public static string dugNuggets = "EVENT_ID_DUG_NUGGETS";
    public static string currencySource = "EVENT_ID_CURRENCY_SOURCE";
    public static string currencySink = "EVENT_ID_CURRENCY_SINK";
    public static string clearedLevels = "EVENT_ID_CLEARED_LEVELS";
    public static string killedBandits = "EVENT_ID_KILLED_BANDITS";
    public static string killedBanditsRevolver = "EVENT_ID_KILLED_BANDITS_REVOLVER";
    public static string killedBanditsShotgun = "EVENT_ID_KILLED_BANDITS_SHOTGUN";
    public static string killedBanditsMeelee = "EVENT_ID_KILLED_BANDITS_MEELEE";
    public static string destroyedCactus = "EVENT_ID_DESTROYED_CACTUS";
    public static string explodedBarrels = "EVENT_ID_EXPLODED_BARRELS";
    public static string destroyedBoxes = "EVENT_ID_DESTROYED_BOXES";
    public static string killedChicken = "EVENT_ID_KILLED_CHICKEN";
    public static string killedChickenMeelee = "EVENT_ID_KILLED_CHICKEN_MEELEE";
    public static string killedRats = "EVENT_ID_KILLED_RATS";

    /// <summary>
    /// Steps is unsigned, so a call can never lower a count; the default of 1 counts one
    /// occurrence.
    /// </summary>
    public static void Increment(string eventId, uint steps = 1)
    {
        PlayGamesPlatform.Instance.Events.IncrementEvent(eventId, steps);
    }
}
