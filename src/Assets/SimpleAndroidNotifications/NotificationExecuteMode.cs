namespace Assets.SimpleAndroidNotifications
{
    //Mode how notification should works.
    public enum NotificationExecuteMode
    {
        /// <summary>
        /// Uses SetRepeating.
        /// Non exact mode, so system just tries to deliver notification. Notification may launch earlier or later in a random way.
        /// Easiest mode, will launch even if user clicked to notify icon or opened notify window.
        /// Will repeat exactly on every notify period. 
        /// </summary>
        Schedule,

        /// <summary>
        /// Uses Set.
        /// Exact mode, system tries to run notification exactly on time.
        /// Will run only once in app process life time, from start to next device reload.
        /// Will launch MUCH MORE frequent, than ExactAndAllowWhileIdle mode.
        /// </summary>
        Exact,

        /// <summary>
        /// Uses setExactAndAlloWhileIdle.
        /// Exact mode, system tries to run notification exactly on time.
        /// Will run only once in app process life time, from start to next device reload.
        /// Available on Android 6.0+ versions
        /// </summary>
        ExactAndAllowWhileIdle
    }
}
